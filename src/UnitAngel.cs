/*
 * A unit whose sling attack maps five directions to moves. The two upward directions jump, the
 * horizontal one dashes, and the two downward ones fire an arrow and recoil. The arrow pool holds
 * one arrow, built on first use by GetArrow and parented to the unit. SubUnitUpdate updates it and
 * SubDoDeathAction disables it. The pose set in SubDoAttack later selects landing friction.
 * SubDoCpuAction chooses charge angles for computer control.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitAngel : BaseUnit {
	private const int MAX_ARROW_NUM = 1;
	private const float JUMP_POWER = 1.1f;


	public GameObject PREFAB_LOVE_ARROW;

	private List<BulletLoveArrow> mArrowList = null;


	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR = 11;
	private const int PIC_IDX_ATK_R = 12;
	private const int PIC_IDX_ATK_BR = 13;
	private const int PIC_IDX_ATK_B = 14;

	protected override void SubInitUnit()
	{
		
	}

	protected override UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.ANGEL;
	}

	protected override float SubGetGravityRatio ()
	{
		return 0.5f;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
		if( mArrowList != null ) {
			foreach( BulletLoveArrow arrow in mArrowList ) {
				arrow.UpdateObj(deltaTime);
			}
		}
	}

	protected override int SubGetNowBodyPower ()
	{
		// Pose index 3 carries no body damage.
		switch( GetPicIndex() ) {
		case 3:	return 0;
		}
		return GetParam().mAttackPower;
	}

	protected override EffectId.ID SubGetNowAttackEffect ()
	{
		return EffectId.ID.SLASH;
	}

	protected override SoundId.ID SubGetNowAttackSound ()
	{
		return SoundId.ID.SE_SLASH;
	}

	protected override void SubDoDeathAction()
	{
		if( mArrowList != null ) {
			foreach( BulletLoveArrow arrow in mArrowList ) {
				arrow.SetObjEnable(false);
			}
		}
	}

	protected override void SubDoAttack (SlingDirectionId.ID dir, float powerX, float powerY)
	{
		// The sign of powerX sets facing before any move.
		SetLeftFlg(powerX < 0f);
		switch( dir ) {
		case SlingDirectionId.ID.TOP:
			// The forward push is only applied when DoUnitJump reports that the jump happened.
			if( DoUnitJump(powerY*JUMP_POWER) ) {
				DoWalk(powerX*0.5f);
			}
			ChangePic(PIC_IDX_ATK_T);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			break;

		case SlingDirectionId.ID.TOP_RIGHT:
			if( DoUnitJump(powerY*JUMP_POWER*1f) ) {
				DoWalk(powerX*0.8f);
			}
			ChangePic(PIC_IDX_ATK_TR);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			break;

		case SlingDirectionId.ID.RIGHT:
			DoWalk(powerX*(IsJumping()?1f:1.6f));
			ChangePic(PIC_IDX_ATK_R);
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			break;

		case SlingDirectionId.ID.BOTTOM_RIGHT:
			// Recoil, opposite to the shot power, happens only if a free arrow exists. With one
			// pooled arrow, a second shot while the first is enabled only changes the pose.
			if( ShootArrow(GetPosX()+0.035f*(IsLeft()?-1:1), GetPosY()+0.01f, powerX, powerY) ) {
				DoJump(powerY*JUMP_POWER*-0.6f);
				DoWalk(powerX*-0.6f);
			}
			ChangePic(PIC_IDX_ATK_BR);
			break;

		case SlingDirectionId.ID.BOTTOM:
			if( ShootArrow(GetPosX()+0.01f*(IsLeft()?-1:1), GetPosY(), powerX, powerY) ) {
				DoJump(powerY*JUMP_POWER*-0.3f);
				DoWalk(powerX*-0.6f);
			}
			ChangePic(PIC_IDX_ATK_B);
			break;
		}
	}

	protected override float SubGetLandFriction ()
	{
		if( IsCharging() ) {
			return CHARGING_LAND_FRICTION;
		}
		// The upward attack poses brake hard on landing (20), the dash pose less (4), and
		// everything else uses the charging value.
		switch( GetPicIndex() ) {
		case PIC_IDX_ATK_T:	return 20f;
		case PIC_IDX_ATK_TR:	return 20f;
		case PIC_IDX_ATK_R:	return 4f;
		}
		return CHARGING_LAND_FRICTION;
	}

	protected override void SubDoCpuAction (BaseUnit enemy)
	{
		if( IsAbleNextCpuCharge() ) {
			// True when the enemy is more than 0.2 below this unit.
			bool isUnder = (GetPosY() - 0.20) > enemy.GetPosY();
			if( isUnder == false && RandomManager.Instance.GetRand() < 0.75f ) {
				// 75% of the time when the enemy is not below: an upward charge angled 90 to 120
				// when facing left, or 60 to 90 otherwise.
				ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), 90f+RandomManager.Instance.GetFloatRand(0f,30f)*(IsLeft()?1:-1), 1f);
			}
			else if( GetEnemyDistance(enemy) > 0.5f ) {
				SetLeftFlg(enemy.GetPosX() < GetPosX());
				// A far enemy gets a flat charge toward it, at 180 or 0 degrees.
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.4f), IsLeft()?180f:0f, 1f);
			}
			else {
				ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.4f), GetEnemyPosDeg(enemy), 1f);
			}
		}
		// The wait is set whether or not a charge began.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.8f));
	}

	private bool IsAbleShootArrow()
	{
		return GetArrow() != null;
	}

	private bool ShootArrow(float posX, float posY, float powerX, float powerY)
	{
		BulletLoveArrow arrow = GetArrow();
		if( arrow != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_ARROW);
			arrow.Shoot(this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the pool on first call, then returns the first disabled arrow, or null when all are
	/// in flight.
	/// </summary>
	private BulletLoveArrow GetArrow()
	{
		if( mArrowList == null ) {
			mArrowList = new List<BulletLoveArrow>();
			for( int i = 0; i < MAX_ARROW_NUM; i++ ) {
				GameObject obj = Instantiate(PREFAB_LOVE_ARROW, Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.SetParent(transform);
				MyGameobjectUtil.SetLocalPositionXY(obj, 0f, 0f);
				BulletLoveArrow arrow = obj.GetComponent<BulletLoveArrow>();
				arrow.SetObjEnable(false);
				mArrowList.Add(arrow);
			}
		}

		foreach( BulletLoveArrow arrow in mArrowList ) {
			if( arrow.IsObjEnable() == false ) {
				return arrow;
			}
		}
		return null;
	}
}
