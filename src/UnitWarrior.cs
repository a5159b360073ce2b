/*
 * Defines one unit type's attacks: a swing sound and a sling direction are turned into a jump or
 * dash and a pose index. The pose index then sets landing friction, and gravity is a constant 1.1.
 * The CPU routine aims at the enemy but often bends the angle away from steep high angles and
 * randomizes it when the enemy is below.
 */
using UnityEngine;

public class UnitWarrior : BaseUnit
{
	private const float JUMP_POWER = 1.6f;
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
		return UnitId.ID.WARRIOR;
	}

	protected override float SubGetGravityRatio()
	{
		return 1.1f;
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
		// The swing sound plays for every direction, before the move is chosen.
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SWING);
		switch (dir){
			case SlingDirectionId.ID.TOP:
				if (DoUnitJump(powerY * JUMP_POWER)){
					//空中不可
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				break;
			case SlingDirectionId.ID.TOP_RIGHT:
				// When the jump is refused the sideways dash and its pose are used instead.
				if (DoUnitJump(powerY * JUMP_POWER * 1.2f)){
					//空中不可
					DoWalk(powerX * 1f);
					ChangePic(PIC_IDX_ATK_TR);
				}else{
					// A grounded dash is scaled by 1.6, and an airborne one is not scaled.
					DoWalk(powerX * ((IsJumping())? 1f : JUMP_POWER));
					ChangePic(PIC_IDX_ATK_R);
				}
				break;
			case SlingDirectionId.ID.RIGHT:
				DoWalk(powerX * ((IsJumping())? 1f : JUMP_POWER));
				ChangePic(PIC_IDX_ATK_R);
				break;
			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()){
					ChangePic(PIC_IDX_ATK_BR);
					DoWalk(powerX * 2f);
					DoJump(powerY * 1.2f);
				}else{
					ChangePic(PIC_IDX_ATK_BR);
					// On the ground both components are reversed, so the unit springs back against
					// the input.
					DoWalk(powerX * -1.2f);
					DoJump(powerY * -1.4f);
				}
				break;
			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()){
					ChangePic(PIC_IDX_ATK_B);
					// In the air, horizontal motion stops and the unit is pushed along powerY
					// scaled by 2.
					DoWalk(0);
					DoJump(powerY * 2f);
				}else{
					ChangePic(PIC_IDX_ATK_B);
					DoWalk(powerX);
					DoJump(powerY * -1.5f);
				}
				break;
		}
	}

	protected override float SubGetLandFriction()
	{
		if (IsCharging()){
			return CHARGING_LAND_FRICTION;
		}
		switch (GetPicIndex()){
			// The diagonal and bottom-right poses stop quickly at friction 20, while the sideways
			// dash slides at 5.
			case PIC_IDX_ATK_TR: return 20f;
			case PIC_IDX_ATK_R: return 5f;
			case PIC_IDX_ATK_BR: return 20f;
		}
		return CHARGING_LAND_FRICTION;
	}

	protected override void SubDoCpuAction(BaseUnit enemy)
	{
		if (IsAbleNextCpuCharge()){
			float deg = GetEnemyPosDeg(enemy);
			// In 60% of decisions the aim is adjusted; otherwise the unit charges straight along
			// the enemy bearing.
			if (RandomManager.Instance.GetRand() < 0.6f){
				//とれだけ上でも避けて攻撃する為
				if (deg <= 180f && deg > 120f){
					deg -= 60f * RandomManager.Instance.GetRand();
				}else if (deg >= 0f && deg < 60f){
					deg += 60f * RandomManager.Instance.GetRand();
				}else if (deg < 0f){
					// When the enemy is below, half of these adjusted decisions pick a random
					// angle between -180 and 180.
					if (RandomManager.Instance.GetRand() < 0.5f){
						deg = RandomManager.Instance.GetFloatRand(-180f, 180f);
					}
				}
			}
			ChargeStart(
				RandomManager.Instance.GetFloatRand(0.2f, 0.3f),
				deg,
				1f
			);
		}
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
	}
}
