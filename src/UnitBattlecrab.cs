/*
 * A unit whose sling attack maps five directions to jumps, a thrown aqua ball, a dash, a dive and
 * a slam. A TOP attack from the ground with powerY above 0.5 arms mChokinFlg. SubUnitUpdate then
 * switches pose T1 to T2 near the jump's peak, with double body power, and back once falling fast.
 * SubLanding bounces some attack poses on hard landings. Aqua balls come from a two-ball pool,
 * built on first use, updated each frame and disabled on death.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitBattlecrab : BaseUnit {
	private const float JUMP_POWER = 1.7f;

	public GameObject PREFAB_AQUA_BALL;

	private const int PIC_IDX_ATK_T1 = 10;
	private const int PIC_IDX_ATK_T2 = 11;
	private const int PIC_IDX_ATK_TR = 12;
	private const int PIC_IDX_ATK_R = 13;
	private const int PIC_IDX_ATK_BR = 14;
	private const int PIC_IDX_ATK_B = 15;

	private const int MAX_AQUA_NUM = 2;

	private List<BulletAquaBall> mAquaList = null;

	private bool mChokinFlg = false;

	protected override void SubInitUnit()
	{
		
	}

	protected override UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.BATTLECRAB;
	}

	protected override float SubGetGravityRatio ()
	{
		return 1.2f;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
		if( mAquaList != null ) {
			foreach( BulletAquaBall aqua in mAquaList ) {
				aqua.UpdateObj(deltaTime);
			}
		}
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_T1:
			// The switch fires once per armed jump, when vertical speed drops to 0.4 or below, and
			// the flag is cleared so it doesn't repeat.
			if( mChokinFlg && GetJumpMoveY() <= 0.4f ) {
				ChangePic(PIC_IDX_ATK_T2);
				mChokinFlg = false;
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GAIN);
			}
			break;

		case PIC_IDX_ATK_T2:
			// Falling at 0.4 or faster returns to T1, which halves body power again.
			if( GetJumpMoveY() <= -0.4f ) {
				ChangePic(PIC_IDX_ATK_T1);
			}
			break;
		}
	}

	protected override int SubGetNowBodyPower ()
	{
		switch( GetPicIndex() ) {
		case 3:	return 0;
		// Truncated: attack 10 gives 7 in BR. T1 uses integer halving, so 7 gives 3, and T2
		// doubles it.
		case PIC_IDX_ATK_BR:	return (int)(GetParam().mAttackPower * 0.75f);

		case PIC_IDX_ATK_T1:	return GetParam().mAttackPower/2;
		case PIC_IDX_ATK_T2:	return GetParam().mAttackPower*2;
		}
		return GetParam().mAttackPower;
	}

	protected override EffectId.ID SubGetNowAttackEffect ()
	{
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_TR:	return EffectId.ID.PUNCH;
		case PIC_IDX_ATK_B:	return EffectId.ID.PUNCH;
		}
		return EffectId.ID.SLASH;
	}

	protected override SoundId.ID SubGetNowAttackSound ()
	{
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_TR:	return SoundId.ID.SE_BLOW;
		case PIC_IDX_ATK_B:	return SoundId.ID.SE_BLOW;
		}
		return SoundId.ID.SE_SLASH;
	}
	
	protected override void SubDoDeathAction()
	{
		if( mAquaList != null ) {
			foreach( BulletAquaBall aqua in mAquaList ) {
				aqua.SetObjEnable(false);
			}
		}
	}

	protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY)
	{
		SetLeftFlg(powerX < 0f);
		switch( dir ) {
		case SlingDirectionId.ID.TOP:
			mChokinFlg = (powerY > 0.5f && IsJumping() == false);
			DoUnitJump(powerY*JUMP_POWER);
			DoWalk(powerX*0.5f);
			ChangePic(PIC_IDX_ATK_T1);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			break;

		case SlingDirectionId.ID.TOP_RIGHT:
			// The throw needs a free ball, but the small push and the pose change happen either
			// way.
			if( IsAbleShootAquaBall() ) {
				ShootAquaBall(GetPosX()+0.1f*(IsLeft()?-1:1), GetPosY()+0.07f, powerX*0.3f, powerY*0.5f);
			}
			DoWalk(powerX*0.2f);
			DoJump(powerY*JUMP_POWER*0.4f);
			ChangePic(PIC_IDX_ATK_TR);
			break;

		case SlingDirectionId.ID.RIGHT:
			DoWalk(powerX*(IsJumping()?1.5f:2.2f));
			ChangePic(PIC_IDX_ATK_R);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			break;

		case SlingDirectionId.ID.BOTTOM_RIGHT:
			DoWalk(powerX*1.2f);
			DoJump(powerY);
			ChangePic(PIC_IDX_ATK_BR);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_L);
			break;

		case SlingDirectionId.ID.BOTTOM:
			ChangePic(PIC_IDX_ATK_B);
			DoWalk(0f);
			// In the air the full scaled powerY is applied. On the ground it is scaled by -0.5,
			// reversing its sign.
			if( IsJumping() ) {
				DoJump(powerY*JUMP_POWER);
			}
			else {
				DoJump(powerY*JUMP_POWER*-0.5f);
			}
			break;
		}
	}
	
	protected override void SubLanding(float jumpMoveY)
	{
		// The pose is read before the base call so it can be restored after it.
		int landingPic = -1;
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_T1:
		case PIC_IDX_ATK_R:
		case PIC_IDX_ATK_BR:
		case PIC_IDX_ATK_B:
			landingPic = GetPicIndex();
			break;
		}
		base.SubLanding(jumpMoveY);
		if( landingPic > 0 ) {
			// A hard landing, faster than 1.5 downward, keeps half the horizontal speed and
			// bounces with 40% of the impact. jumpMoveY -2 gives a 0.8 jump.
			if( jumpMoveY < -1.5f ) {
				DoWalk(GetWalkMoveX()*0.5f);
				DoJump(jumpMoveY*-0.4f);
				ChangePic(landingPic);
				if( landingPic == PIC_IDX_ATK_B ) {
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_WHACK);
				}
			}
		}
	}

	protected override float SubGetLandFriction ()
	{
		if( IsCharging() ) {
			return CHARGING_LAND_FRICTION;
		}
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_R:	return 4f;
		case PIC_IDX_ATK_BR:	return 1f;
		}
		return CHARGING_LAND_FRICTION;
	}

	protected override void SubDoCpuAction (BaseUnit enemy)
	{
		// While rising in pose T1, there is a 30% chance to skip charging this turn.
		bool skipChargeFlg = GetPicIndex() == PIC_IDX_ATK_T1 && GetJumpMoveY() > 0f && RandomManager.Instance.GetRand() < 0.3f;
		if( IsAbleNextCpuCharge() && !skipChargeFlg ) {
			float deg = GetEnemyPosDeg(enemy);
			// 20% straight up. Otherwise 60% of the time, shallow upward angles are steepened by
			// up to 60 degrees, and a downward angle is replaced half the time by a random one.
			if( RandomManager.Instance.GetRand() < 0.2f ) {
				deg = 90f;
			}
			else if( RandomManager.Instance.GetRand() < 0.6f ) {
				if( 180f >= deg && deg > 120f ) {
					deg -= 60f*RandomManager.Instance.GetRand();
				}
				else if( 0f <= deg && deg < 60f ) {
					deg += 60f*RandomManager.Instance.GetRand();
				}
				else if( deg < 0f && RandomManager.Instance.GetRand() < 0.5f ) {
					deg = RandomManager.Instance.GetFloatRand(-180f, 180f);
				}
			}
			ChargeStart(RandomManager.Instance.GetFloatRand(0.25f, 0.35f), deg, 1f);
		}
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.35f, 0.6f));
	}

	private bool IsAbleShootAquaBall()
	{
		return GetAquaBall() != null;
	}

	private bool ShootAquaBall(float posX, float posY, float powerX, float powerY)
	{
		BulletAquaBall aqua = GetAquaBall();
		if( aqua != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_THROW_LIGHT);
			aqua.Shoot(this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds two balls on first call, then returns the first disabled one, or null if both are
	/// active.
	/// </summary>
	private BulletAquaBall GetAquaBall()
	{
		if( mAquaList == null ) {
			mAquaList = new List<BulletAquaBall>();
			for( int i = 0; i < MAX_AQUA_NUM; i++ ) {
				GameObject obj = Instantiate(PREFAB_AQUA_BALL, Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.SetParent(transform);
				MyGameobjectUtil.SetLocalPositionXY(obj, 0f, 0f);
				BulletAquaBall aqua = obj.GetComponent<BulletAquaBall>();
				aqua.SetObjEnable(false);
				mAquaList.Add(aqua);
			}
		}

		foreach( BulletAquaBall aqua in mAquaList ) {
			if( aqua.IsObjEnable() == false ) {
				return aqua;
			}
		}
		return null;
	}
}
