/*
 * Controls a melee unit whose sling attacks map each direction to a jump and walk impulse and a
 * pose. Some directions branch on whether the unit is airborne. A downward or lower-right attack
 * on the ground enters a four-pose rolling loop, which SubUnitUpdate advances on a fixed timer for
 * as long as the pose stays in that range. The CPU aims at the enemy's angle with a random skew.
 */
using UnityEngine;

public class UnitMonk : BaseUnit {

	const float JUMP_POWER = 1.4f;

	const int PIC_IDX_ATK_T = 10;
	const int PIC_IDX_ATK_TR = 11;
	const int PIC_IDX_ATK_R = 12;
	const int PIC_IDX_ATK_BR = 13;
	const int PIC_IDX_ATK_B1 = 14;
	const int PIC_IDX_ATK_JB = 18;

	const float ROLLING_INTERVAL = 0.025f;

	/// <summary>
	/// Seconds left until the next rolling pose. It is kept between updates, so the first frame
	/// change after entering the roll can come early.
	/// </summary>
	float mRollingCount = ROLLING_INTERVAL;

	protected override void SubInitUnit()
	{
	}
	protected override UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.MONK;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
		int picIdx = GetPicIndex ();
		// The rolling poses are indices 14 to 17; 18, the airborne downward pose, is excluded.
		// Every 0.025 s, 14 goes to 15, 15 to 16, 16 to 17, and 17 back to 14.
		if (PIC_IDX_ATK_B1 <= picIdx && picIdx < PIC_IDX_ATK_JB) {
			mRollingCount -= deltaTime;
			if (mRollingCount <= 0.0f) {
				mRollingCount = ROLLING_INTERVAL;
				int restIdx = picIdx - PIC_IDX_ATK_B1;
				if (restIdx == 0) {
					ChangePic (PIC_IDX_ATK_B1 + 1);
				} else if( restIdx == 1 ) {
					ChangePic (PIC_IDX_ATK_B1 + 2);
				} else if( restIdx == 2 ) {
					ChangePic (PIC_IDX_ATK_B1 + 3);
				} else{
					ChangePic (PIC_IDX_ATK_B1);
				}
			}
		}
	}

	protected override int SubGetNowBodyPower()
	{
		switch (GetPicIndex ()) {
		case 3:
			return 0;
		}
		return GetParam ().mAttackPower;
	}

	protected override EffectId.ID SubGetNowAttackEffect()
	{
		return EffectId.ID.PUNCH;
	}

	protected override SoundId.ID SubGetNowAttackSound()
	{
		return SoundId.ID.SE_BLOW;
	}

	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
	{
		SetLeftFlg (powerX < 0);
		AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_BLOW);
		switch (dir) {
		case SlingDirectionId.ID.TOP:
			// Horizontal motion is added only when DoUnitJump returns true. Otherwise only the
			// pose changes.
			if (DoUnitJump ( powerY * JUMP_POWER)) {
				DoWalk (powerX * 0.5f);
			}
			ChangePic (PIC_IDX_ATK_T);
			break;
		case SlingDirectionId.ID.TOP_RIGHT:
			if (DoUnitJump ( powerY * JUMP_POWER * 1.2f)) {
				DoWalk (powerX * 1.2f);
			}
			ChangePic (PIC_IDX_ATK_TR);
			break;
		case SlingDirectionId.ID.RIGHT:
			if (IsJumping ()) {
				DoWalk (powerX * 1.3f);
				ChangePic (PIC_IDX_ATK_TR);
			} else {
				DoWalk (powerX * 2.6f);
				ChangePic (PIC_IDX_ATK_R);
			}
			break;
		case SlingDirectionId.ID.BOTTOM_RIGHT:
			if (IsJumping ()) {
				ChangePic (PIC_IDX_ATK_BR);
				DoWalk (powerX * 2.2f);
				DoJump (powerY * JUMP_POWER);
			} else {
				// On the ground, the vertical power is negated and the unit starts the rolling
				// loop.
				DoJump(powerY * JUMP_POWER * -1);
				DoWalk (powerX );
				ChangePic (PIC_IDX_ATK_B1);
			}

			break;
		case SlingDirectionId.ID.BOTTOM:
			if (IsJumping ()) {
				ChangePic (PIC_IDX_ATK_JB);
				DoWalk ( 0);
				DoJump(powerY * 2);
			} else {
				DoJump(powerY * JUMP_POWER * -1);
				DoWalk (powerX );
				ChangePic (PIC_IDX_ATK_B1);
			}

			break;
		}
	}

	protected override float SubGetLandFriction()
	{
		if (IsCharging ()) {
			// Friction is twice the charging friction both while charging and in any unlisted
			// pose.
			return CHARGING_LAND_FRICTION*2.0f;
		}
		switch (GetPicIndex ()) {
		case PIC_IDX_ATK_TR:
			return 20.0f; 
		case PIC_IDX_ATK_R:
			return 10.0f;
		case PIC_IDX_ATK_BR:
			return 20.0f;
		}
		return CHARGING_LAND_FRICTION*2.0f;
	}

	protected override void SubDoCpuAction(BaseUnit enemy) {
        if (IsAbleNextCpuCharge())
        {
            float deg = GetEnemyPosDeg(enemy);
			// 60% of the time the aim is skewed: angles from 120 to 180 drop by up to 60, angles
			// from 0 to 60 rise by up to 60, and negative angles are randomized half the time.
			if (RandomManager.Instance.GetRand () < 0.6f) {
				if (180 >= deg && deg > 120) {
					deg -= 60f * RandomManager.Instance.GetRand ();
				} else if (0 <= deg && deg < 60) {
					deg += 60f * RandomManager.Instance.GetRand ();
				} else if (deg<0 && RandomManager.Instance.GetRand () < 0.5f) {
					deg = RandomManager.Instance.GetFloatRand (-180f, 180f);
				}
			}
			ChargeStart( RandomManager.Instance.GetFloatRand(0.2f, 0.3f),deg, 1.0f);
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }
}
