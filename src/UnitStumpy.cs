/*
 * Defines one unit type's attacks, the poses they pick and how each pose changes gravity,
 * friction, contact power and landing. SubDoAttack turns a sling direction into a jump, dash,
 * shuriken throw or seed shot and sets a pose index. The update, gravity, friction and damage
 * overrides all read that index back through GetPicIndex. Shurikens and seeds come from small
 * pools that are created lazily under the unit, updated each frame and disabled on death. The CPU
 * routine chooses a charge angle from the enemy's bearing and distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitStumpy : BaseUnit
{
	private const float JUMP_POWER = 1.8f;
	private const float ROLLING_INTERVAL = 0.03f;
	private const float AIR_ROTATE_TIME = 0.2f;
	private const int MAX_SHURIKEN_NUM = 2;
	private const int MAX_SEED_NUM = 3;

	private const int PIC_IDX_ATK_T = 10;
	private const int PIC_IDX_ATK_TR = 11;
	private const int PIC_IDX_ATK_R = 12;
	private const int PIC_IDX_ATK_BR = 13;
	private const int PIC_IDX_ATK_B = 14;

	public List<Sprite> LIST_ROTATE_PIC;
	public SpriteRenderer POSE_ENTRY;
	public SpriteRenderer POSE_ATK_R;
	public GameObject PREFAB_SHURIKEN;
	public GameObject PREFAB_SEED;

	/// <summary>
	/// Index into LIST_ROTATE_PIC for the spinning sprite, wrapped to 0 at the end of the list.
	/// </summary>
	private int mRotateIndex; 
	private float mRollingCount = ROLLING_INTERVAL;
	/// <summary>
	/// Seconds spent airborne in a spinning pose; reset on every landing.
	/// </summary>
	private float mAirRotateTime;
	private List<BulletShuriken> mShurikenList = null;
	private List<BulletSeed> mSeedList = null;
	/// <summary>
	/// Ring position in the seed pool of the seed most recently shot.
	/// </summary>
	private int mCurrentSeedIndex;

	protected override void SubInitUnit()
	{
	}

	protected override UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.STUMPY;
	}

	protected override float SubGetGravityRatio()
	{
		//回転中は弾くため、登り勢いがつかない様に
		if (GetPicIndex() == PIC_IDX_ATK_R && mAirRotateTime < AIR_ROTATE_TIME && IsJumping()){
			return 0f;
		}
		return JUMP_POWER;
	}

	protected override void SubUnitUpdate(float deltaTime)
	{
		// Pooled bullets are updated through their owner, so they only move while this unit is
		// updated.
		if (mShurikenList != null){
			foreach (BulletShuriken d in mShurikenList){
				d.UpdateObj(deltaTime);
			}
		}
		if (mSeedList != null){
			foreach (BulletSeed d in mSeedList){
				d.UpdateObj(deltaTime);
			}
		}

		SpriteRenderer ren = null;
		switch (GetPicIndex()){
			case PIC_IDX_ATK_R: ren = POSE_ATK_R; break;
			case 1: ren = POSE_ENTRY; break;
		}
		// The ATK_R and index-1 poses spin by swapping the sprite every 0.03 s; airborne spin time
		// also counts only in these poses.
		if (ren != null){
			mRollingCount -= deltaTime;
			if (mRollingCount <= 0f){
				mRollingCount = ROLLING_INTERVAL;
				mRotateIndex ++;
				if (mRotateIndex >= LIST_ROTATE_PIC.Count){
					mRotateIndex = 0;
				}
				ren.sprite = LIST_ROTATE_PIC[mRotateIndex];
			}
			if (IsJumping()){
				mAirRotateTime += deltaTime;
			}
		}
	}

	protected override void SubDoDeathAction()
	{
		//全killする
		if (mShurikenList != null){
			foreach (BulletShuriken d in mShurikenList){
				d.SetObjEnable(false);
			}
		}
		if (mSeedList != null){
			foreach (BulletSeed d in mSeedList){
				d.SetObjEnable(false);
			}
		}
	}

	//--------------------------------
	// BaseUnitを継承している独自実装
	//--------------------------------
	protected override int SubGetNowBodyPower()
	{
		switch (GetPicIndex()){
			// Index 3 deals no contact damage; in ATK_T the unit deals none once it starts
			// falling.
			case 3: return 0;
			case PIC_IDX_ATK_T:
				if (GetJumpMoveY() < 0f){
					//ヒザ
					return 0;
				}
				break;
			case PIC_IDX_ATK_B:
				// The downward pose harms only when falling faster than -1.4, and then deals
				// double power truncated to int, so a power of 7 gives 14.
				if (GetJumpMoveY() > -1.4f){
					return 0;
				}else{
					return (int)(GetParam().mAttackPower * 2f);
				}
		}
		return GetParam().mAttackPower;
	}

	protected override EffectId.ID SubGetNowAttackEffect()
	{
		return EffectId.ID.PUNCH;
	}
	protected override SoundId.ID SubGetNowAttackSound()
	{
		switch (GetPicIndex()){
			case PIC_IDX_ATK_B:
				return SoundId.ID.SE_WHACK;
		}
		return SoundId.ID.SE_BLOW;
	}

	protected override void SubLanding(float jumpMoveY)
	{
		// The pose is read before base.SubLanding, so the bounce check uses the pose held when the
		// unit touched down.
		int idx = GetPicIndex();
		base.SubLanding(jumpMoveY);
		mAirRotateTime = 0f;
		switch (idx){
			case PIC_IDX_ATK_B:
				if (GetJumpMoveY() < -1.5f){
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BLOW);
				}
				// A fall faster than -2 bounces: the pose is kept, walk speed drops to 0.2 of its
				// value, and the unit jumps back up, so a jumpMoveY of -2.5 gives 0.5.
				if (GetJumpMoveY() < -2f){
					ChangePic(idx);
					DoWalk(GetWalkMoveX() * AIR_ROTATE_TIME);
					DoJump(jumpMoveY * -0.2f);
				}
				break;
		}
	}

	protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
	{
		SetLeftFlg((powerX < 0f));
		// Directions that set no sound play SE_ZERO; a successful shuriken throw plays its own
		// sound inside ShootShuriken.
		var se_id = SoundId.ID.SE_ZERO;
		switch (dir){
			case SlingDirectionId.ID.TOP:
				if (DoUnitJump(powerY * JUMP_POWER)){
					//空中不可
					DoWalk(powerX * 0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				se_id = SoundId.ID.SE_MOVE_BLOW;
				break;
			case SlingDirectionId.ID.TOP_RIGHT:
				if (IsAbleShootShuriken()){
					// The throw starts 0.03 toward +x when the left flag is set and toward -x
					// otherwise, and 0.08 above the unit.
					ShootShuriken(IsLeft(), GetPosX() - ROLLING_INTERVAL*((IsLeft())? -1 : 1), GetPosY() + 0.08f, powerX, powerY);
				}else{
					se_id = SoundId.ID.SE_MOVE_BLOW;
				}
				// The hop scales with powerY: a powerY of 1 gives (0.5 + 0.5) * 1.8 * 0.4 = 0.72.
				DoJump((powerY * 0.5f + 0.5f) * JUMP_POWER * 0.4f);
				DoWalk(powerX * 0.4f);
				ChangePic(PIC_IDX_ATK_TR);
				break;
			case SlingDirectionId.ID.RIGHT:
				// A grounded dash is scaled by 1.8 and an airborne one by 1.2; in the air the
				// vertical speed is also set to 0, so the spin stays flat.
				DoWalk(powerX * ((IsJumping())? 1.2f : JUMP_POWER));
				if(IsJumping())DoJump(0);
				ChangePic(PIC_IDX_ATK_R);
				se_id = SoundId.ID.SE_MOVE_SWING;
				break;
			// Bottom-right always shoots a seed and recoils against powerX, whether or not the
			// unit is airborne.
			case SlingDirectionId.ID.BOTTOM_RIGHT:
				//空中限定
				se_id = SoundId.ID.SE_MOVE_BLOW;
				ShootSeed(IsLeft(), GetPosX(), GetPosY() + 0.01f, powerX, powerY);
				DoJump(powerY * JUMP_POWER * -0.5f);
				DoWalk(powerX * -0.75f);
				ChangePic(PIC_IDX_ATK_BR);
				break;
			case SlingDirectionId.ID.BOTTOM:
				if (IsJumping()){
					//空中限定
					se_id = SoundId.ID.SE_MOVE_BLOW;
					ShootSeed(IsLeft(), GetPosX(), GetPosY() + 0.01f, powerX, powerY);
					DoJump(powerY * JUMP_POWER * -0.5f);
					DoWalk(powerX * -0.75f);
					ChangePic(PIC_IDX_ATK_BR);
				}else{
					// On the ground, a powerY of -1 gives -(-0.5 - 1) * 1.8 = 2.7.
					DoJump(-1f * (powerY * 0.5f - 1f) * JUMP_POWER);
					DoWalk(powerX * 2f);
					ChangePic(PIC_IDX_ATK_B);
					se_id = SoundId.ID.SE_MOVE_BLOW;
				}
				break;
		}
		AudioManager.Instance.PlayOneShotSe(se_id);
	}

	protected override float SubGetLandFriction()
	{
		// Friction is doubled while charging and in every pose except ATK_R, which uses 5.
		if (IsCharging()){
			return CHARGING_LAND_FRICTION * 2f;
		}
		switch (GetPicIndex()){
			case PIC_IDX_ATK_R:
				return 5f;
		}
		return CHARGING_LAND_FRICTION * 2f;
	}

	protected override void SubDoCpuAction(BaseUnit enemy)
	{
		if (IsAbleNextCpuCharge()){
			float deg = GetEnemyPosDeg(enemy);
			// While in the downward pose with the enemy roughly below (-115 to -65 degrees), the
			// unit charges nothing and only sets a wait time.
			if ((GetPicIndex() == PIC_IDX_ATK_B) && (-115f<deg && deg<-65f)){
				//do nothing
			}else{
				float dis = GetEnemyDistance(enemy);
				// When the enemy is nearly straight above, the aim goes horizontal if it is more
				// than 0.3 higher, or else is tilted 10 degrees off vertical: 100 becomes 110 and
				// 80 becomes 70.
				if (70f < deg && deg < 110f){
					//斜め上を向かない様に
					if (enemy.GetPosY() - GetPosY() > 0.3f){
						deg = (GetPosX() > 0f)? 180f : 0f;
					}else{
						deg += 10f * ((deg > 90f)? 1 : -1);
					}
				}else if (0.1f < dis && dis < 0.3f && !IsJumping()){
					//近接ジャンプ（地面）
					SetLeftFlg((enemy.GetPosX() < GetPosX()));
					// At distance 0.2 the aim is -90 tilted 4 degrees toward the facing side,
					// giving -94 or -86.
					deg = -90f + dis * 20f * (IsLeft()? -1 : 1);
				}else if (!IsJumping() && RandomManager.Instance.GetRand() < 0.4f){
					deg = (RandomManager.Instance.GetRand() < 0.6f)? -90f : 90f;
				}else if (-170f < deg && deg < -10f && IsUsingSeed()){
					deg = (deg < -90f)? 180f : 0f;
				}
				ChargeStart(
					RandomManager.Instance.GetFloatRand(AIR_ROTATE_TIME, 0.3f),
					deg,
					1f
				);
			}
		}
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(AIR_ROTATE_TIME, 0.6f));
	}

	//手裏剣関連
	private bool IsAbleShootShuriken()
	{
		// A throw is possible only while at least one pooled shuriken is disabled.
		return (GetShuriken() != null);
	}
	private bool ShootShuriken(bool leftFlg, float posX, float posY, float powerX, float powerY)
	{
		BulletShuriken shuriken = GetShuriken();
		if (shuriken != null){
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			shuriken.Shoot(this, leftFlg, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}
	private BulletShuriken GetShuriken()
	{
		//初アクセス時点でリスト生成
		if (mShurikenList == null){
			mShurikenList = new List<BulletShuriken>();
			for (int i = 0; i < MAX_SHURIKEN_NUM; i++){
				var g = Instantiate(PREFAB_SHURIKEN, Vector3.zero, Quaternion.identity);
				g.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(g, 0f, 0f);
				var shuriken = g.GetComponent<BulletShuriken>();
				shuriken.SetObjEnable(false);
				shuriken.SetColor(ColorId.ID.LEAF);
				mShurikenList.Add(shuriken);
			}
		}
		//全GameObjectをチェック
		foreach (BulletShuriken shuriken in mShurikenList){
			// The first disabled shuriken is reused; with both in flight the result is null.
			if (!shuriken.IsObjEnable()){
				return shuriken;
			}
		}
		return null;
	}

	//実付関連
	private bool ShootSeed(bool leftFlg, float posX, float posY, float powerX, float powerY)
	{
		// The seeds form a ring of 3: starting at index 0, seed 0 is dried and seed 1 is shot,
		// then 1 is dried and 2 is shot, then 2 is dried and 0 is shot.
		int indexNow = mCurrentSeedIndex;
		mCurrentSeedIndex ++;
		if (mCurrentSeedIndex >= MAX_SEED_NUM){
			mCurrentSeedIndex = 0;
		}
		var seedNow = GetSeed(indexNow);
		if (seedNow != null){
			seedNow.LetDry();
		}

		var seedNext = GetSeed(mCurrentSeedIndex);
		if (seedNext != null){
			seedNext.Shoot(this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}
	private bool IsUsingSeed()
	{
		// Calling GetSeed here creates the seed pool if it does not exist yet.
		for (int i = 0; i < MAX_SEED_NUM; i++){
			var s = GetSeed(i);
			if (s != null){
				if (s.IsObjEnable()){
					return true;
				}
			}
		}
		return false;
	}
	private BulletSeed GetSeed(int index)
	{
		//初アクセス時点でリスト生成
		if (mSeedList == null){
			mSeedList = new List<BulletSeed>();
			for (int i = 0; i < MAX_SEED_NUM; i++){
				var g = Instantiate(PREFAB_SEED, Vector3.zero, Quaternion.identity);
				g.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(g, 0f, 0f);
				var seed = g.GetComponent<BulletSeed>();
				seed.SetObjEnable(false);
				mSeedList.Add(seed);
			}
		}
		// Out-of-range indices return null instead of throwing.
		if (index >= 0 && index < mSeedList.Count){
			return mSeedList[index];
		}
		return null;
	}
}
