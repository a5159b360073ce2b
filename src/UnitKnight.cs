using UnityEngine;

/// <summary>
/// Fighter with five sword attacks, one pose per sling direction; it spawns no projectiles.
/// </summary>
public class UnitKnight : BaseUnit
{
	private const float JUMP_POWER = 1.55f;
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
		return UnitId.ID.KNIGHT;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
	}

	//--------------------------------
	// BaseUnitを継承している独自実装
	//--------------------------------
	protected override int SubGetNowBodyPower()
	{
		switch (GetPicIndex()){
			case 3: return 0;
		}
		return GetParam().mAttackPower;
	}

	protected override EffectId.ID SubGetNowAttackEffect()
	{
		return EffectId.ID.SLASH;
	}
	protected override SoundId.ID SubGetNowAttackSound()
	{
		return SoundId.ID.SE_SLASH;
	}

	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
	{
		SetLeftFlg((powerX < 0f));
		var se_id = SoundId.ID.SE_MOVE_SLASH_S;
		switch (dir){
			case SlingDirectionId.ID.TOP:
				if (DoUnitJump(powerY * JUMP_POWER)){
					//空中不可
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				break;
			case SlingDirectionId.ID.TOP_RIGHT:
				if (DoUnitJump(powerY * JUMP_POWER * 1.1f)){
					DoWalk(powerX * 1.2f);
				}
				ChangePic(PIC_IDX_ATK_TR);
				se_id = SoundId.ID.SE_MOVE_SLASH_M;
				break;
			case SlingDirectionId.ID.RIGHT:
				DoWalk(powerX * ((IsJumping())? 1.2f : 1.8f));
				ChangePic(PIC_IDX_ATK_R);
				se_id = SoundId.ID.SE_MOVE_SLASH_M;
				break;
			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()){
					// A diving thrust in the air.
					DoWalk(powerX * 1.5f);
					DoJump(powerY * 1.5f);
				}else{
					// On the ground it is a low lunge with a small hop.
					DoWalk(powerX * 1.5f);
					DoJump(powerY * -0.6f);
				}
				ChangePic(PIC_IDX_ATK_BR);
				break;
			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()){
					DoWalk(0f);
					DoJump(powerY * 2f);
				}else{
					// On the ground the downward sling turns into a rising slash.
					DoWalk(powerX);
					DoJump(powerY * JUMP_POWER * -0.8f);
				}
				ChangePic(PIC_IDX_ATK_B);
				se_id = SoundId.ID.SE_MOVE_SLASH_L;
				break;
		}
		AudioManager.Instance.PlayOneShotSe(se_id);
	}

	protected override float SubGetLandFriction()
	{
		if (IsCharging()){
			return CHARGING_LAND_FRICTION;
		}
		switch (GetPicIndex()){
			case PIC_IDX_ATK_TR: return 20f;
			case PIC_IDX_ATK_R: return 5f;
			case PIC_IDX_ATK_BR: return 8f;
		}
		return CHARGING_LAND_FRICTION;
	}

	protected override void SubDoCpuAction(BaseUnit enemy)
	{
		if (IsAbleNextCpuCharge()){
			float deg = GetEnemyPosDeg(enemy);
			if (!IsJumping() && GetEnemyDistance(enemy) < 0.25f && RandomManager.Instance.GetRand() < 0.4f){
				//近接時は切り上げ（地面）
				DoLookEnemy(enemy);
				deg = -90f + ((IsLeft())? -20f : 20f);
			}else if (RandomManager.Instance.GetRand() < 0.5f){
				// Half the time a low side aim is bent upward, so the slash comes down on the
				// enemy from above.
				if (deg <= 180f && deg > 120f){
					deg -= 45f * RandomManager.Instance.GetRand();
				}else if (deg >= 0f && deg < 60f){
					deg += 45f * RandomManager.Instance.GetRand();
				}
			}
			ChargeStart(
				RandomManager.Instance.GetFloatRand(0.2f, 0.3f),
				deg,
				1f
			);
		}
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.6f));
	}
}
