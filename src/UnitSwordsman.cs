/*
 * Defines one unit type's attacks and how its poses drive animation, gravity, friction and
 * landing. SubDoAttack turns a sling direction into jumps and dashes and sets a pose index.
 * SubUnitUpdate cycles the four downward poses and switches the rising pose at its peak, while the
 * gravity and friction overrides read the same index. Landing turns airborne slash poses into the
 * ground slash. The CPU routine chooses between a close jump, a distant body attack and aiming
 * straight at the enemy.
 */
using UnityEngine;

public class UnitSwordsman : BaseUnit
{
	private const float JUMP_POWER = 1.5f;
	private const float ROLLING_INTERVAL = 0.025f;
	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR1 = 11;
	private const int PIC_IDX_ATK_TR2 = 12;
	private const int PIC_IDX_ATK_R = 13;
	private const int PIC_IDX_ATK_BR1 = 14;
	private const int PIC_IDX_ATK_BR2 = 15;
	private const int PIC_IDX_ATK_B1 = 16;
	private const int PIC_IDX_ATK_B2 = 17;
	private const int PIC_IDX_ATK_B3 = 18;
	private const int PIC_IDX_ATK_B4 = 19;

	private float mRollingCount = ROLLING_INTERVAL;

	protected override void SubInitUnit()
	{
	}

	protected override UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.SWORDSMAN;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
		int idx = GetPicIndex();
		// The four downward poses B1 to B4 loop every 0.025 s; the timer is not reset when the
		// loop starts, so the first step can come early.
		if (PIC_IDX_ATK_B1 <= idx && idx < PIC_IDX_ATK_B1 + 4){
			//下降
			mRollingCount -= deltaTime;
			if (mRollingCount <= 0f){
				mRollingCount = ROLLING_INTERVAL;
				int diff = idx - PIC_IDX_ATK_B1;
				if (diff == 0){
					ChangePic(PIC_IDX_ATK_B2);
				}else if (diff == 1){
					ChangePic(PIC_IDX_ATK_B3);
				}else if (diff == 2){
					ChangePic(PIC_IDX_ATK_B4);
				}else{
					ChangePic(PIC_IDX_ATK_B1);
				}
			}
		}
		// This checks the pose read before the cycle above; the rising pose switches to its second
		// frame once vertical speed drops below 0.1, near the top of the arc.
		switch (idx){
			case PIC_IDX_ATK_TR1:
				if (GetJumpMoveY() < 0.1f){
					ChangePic(PIC_IDX_ATK_TR2);
				}
				break;
		}
	}

	protected override float SubGetGravityRatio()
	{
		int idx = GetPicIndex();
		// Gravity drops to 0.6 during the downward loop, which slows the fall.
		if (PIC_IDX_ATK_B1 <= idx && idx < PIC_IDX_ATK_B1 + 4){
			return 0.6f;
		}
		return 1f;
	}

	//--------------------------------
	// BaseUnitを継承している独自実装
	//--------------------------------
	protected override int SubGetNowBodyPower()
	{
		switch (GetPicIndex()){
			// Index 3 deals no contact damage.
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
		// Directions that set no other sound play the small slash.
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
				// The diagonal jump is 1.1 times stronger than the upward one (a 1.65 multiplier).
				if (DoUnitJump(powerY * JUMP_POWER * 1.1f)){
					//空中不可
					DoWalk(powerX * 1.25f);
				}
				ChangePic(PIC_IDX_ATK_TR1);
				se_id = SoundId.ID.SE_MOVE_SLASH_M;
				break;
			case SlingDirectionId.ID.RIGHT:
				if (IsJumping()){
					DoWalk(powerX * 1.2f);
					// A sideways slash in the air keeps the second diagonal pose, which landing
					// then turns into the ground slash.
					ChangePic(PIC_IDX_ATK_TR2);
				}else{
					DoWalk(powerX * 1.6f);
					ChangePic(PIC_IDX_ATK_R);
					se_id = SoundId.ID.SE_MOVE_SLASH_M;
				}
				break;
			case SlingDirectionId.ID.BOTTOM_RIGHT:
				if (IsJumping()){
					ChangePic(PIC_IDX_ATK_BR1);
					DoWalk(powerX * 2f);
					DoJump(powerY * 1.2f);
					se_id = SoundId.ID.SE_MOVE_SLASH_M;
				}else{
					DoWalk(powerX * JUMP_POWER);
					// The result of this jump is ignored, so the pose and dash apply even if the
					// jump is refused.
					DoUnitJump(powerY * JUMP_POWER * -1f);
					ChangePic(PIC_IDX_ATK_BR2);
				}
				break;
			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()){
					DoWalk(powerX);
					// Both branches enter the downward loop; in the air powerY is scaled by 1.5,
					// and on the ground by -0.675.
					DoJump(powerY * JUMP_POWER * 1f);
				}else{
					DoWalk(powerX * JUMP_POWER);
					DoJump(powerY * JUMP_POWER * -0.45f);
					se_id = SoundId.ID.SE_MOVE_SLASH_L;
				}
				ChangePic(PIC_IDX_ATK_B1);
				break;
		}
		AudioManager.Instance.PlayOneShotSe(se_id);
	}

	protected override void SubLanding(float jumpMoveY)
	{
		base.SubLanding(jumpMoveY);
		// Landing in TR2, BR1 or BR2 switches to the ATK_R pose, so the slide after landing uses
		// its friction of 3.
		switch (GetPicIndex()){
			case PIC_IDX_ATK_TR2:
			case PIC_IDX_ATK_BR1:
			case PIC_IDX_ATK_BR2:
				ChangePic(PIC_IDX_ATK_R);
				break;
		}
	}

	protected override float SubGetLandFriction()
	{
		if (IsCharging()){
			return CHARGING_LAND_FRICTION;
		}
		int idx = GetPicIndex();
		switch (idx){
			case PIC_IDX_ATK_R:
				return 3f;
		}
		// The downward loop uses friction 1, so the unit slides further than in other poses.
		if (PIC_IDX_ATK_B1 <= idx && idx < PIC_IDX_ATK_B1 + 4){
			return 1f;
		}
		return CHARGING_LAND_FRICTION;
	}

	protected override void SubDoCpuAction(BaseUnit enemy)
	{
		if (IsAbleNextCpuCharge()){
			float dis = GetEnemyDistance(enemy);
			// While already attacking, the unit starts a new charge only half the time.
			if (!IsAttacking() || RandomManager.Instance.GetRand() >= 0.5f){
				//止まると当たらないので殴りに行く
				if (!IsJumping() && dis < 0.3f && RandomManager.Instance.GetRand() < 0.4f){
					//近接時にジャンプ（地面）
					DoLookEnemy(enemy);
					// The close jump aims 20 degrees off straight down, giving -110 when the left
					// flag is set and -70 otherwise.
					ChargeStart(
						0.2f,
						-90f + ((IsLeft())? -20 : 20),
						0.9f
					);
				}else if (dis > 0.5f && RandomManager.Instance.GetRand() < 0.5f){
					//遠い時にボディアタック
					DoLookEnemy(enemy);
					// The far attack aims at 140 degrees when the left flag is set and 40
					// otherwise.
					ChargeStart(
						0.3f,
						90f + ((IsLeft())? 50 : -50),
						1f
					);
				}else{
					ChargeStart(
						RandomManager.Instance.GetFloatRand(0.2f, 0.4f),
						GetEnemyPosDeg(enemy),
						1f
					);
				}
			}
		}
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.2f, 0.5f));
	}
}
