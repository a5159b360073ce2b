/*
 * Defines the ninja unit's behaviour on top of BaseUnit's hooks: SubDoAttack turns a sling
 * direction and power into movement, a pose change and one of four projectile kinds, and falls
 * back to another move whenever the matching pool has no free bullet. Each kind lives in a small
 * pool that its Get method builds on first call and parents to the unit, and a bullet counts as
 * free while IsObjEnable is false. SubUnitUpdate ticks every pooled bullet plus two timers, the
 * airborne downward-shuriken cooldown and the sickle pose switch, and SubDoDeathAction disables
 * every pooled bullet. SubDoCpuAction picks a charge angle from enemy distance and random rolls.
 */
using UnityEngine;
using System.Collections.Generic;
//--------------------------------------------
// ナイン
//--------------------------------------------
public class UnitNinja : BaseUnit {
	private const float JUMP_POWER                  = 1.6f;  // ジャンプ力
	private const float SHURIKEN_INTERVAL           = 0.5f;  // 手裏剣縦投げ間隔
	private const float KAMA_1_TIME                 = 0.06f; // 鎌攻撃1
	/// <summary>
	/// Pool sizes; each caps how many bullets of that kind can be out at once, since the Get
	/// methods return null when every pooled one is enabled.
	/// </summary>
	private const int   MAX_SHURIKEN_NUM            = 2;     // 最大弾数
	private const int   MAX_FIRE_NUM                = 1;     // 最大弾数
	private const int   MAX_AQUA_BALL_NUM           = 2;     // 最大弾数
	private const int   MAX_SMOKE_NUM               = 3;     // 最大弾数
	// 攻撃用
	public GameObject PREFAB_SHURIKEN;
	public GameObject PREFAB_FIRE;
	public GameObject PREFAB_AQUA_BALL;
	public GameObject PREFAB_SMOKE;
	/// <summary>
	/// These lists stay null until the matching Get method first runs, which is why update and
	/// death code null-check them; once built they are never rebuilt.
	/// </summary>
	private List<BulletShuriken> mShurikenList;
	private List<BulletFire> mFireList;
	private List<BulletAquaBall> mAquaBallList;
	private List<BulletSmoke> mSmokeList;
	/// <summary>
	/// Time left before another downward shuriken may be thrown in the air; set to
	/// SHURIKEN_INTERVAL after a throw and counted down in SubUnitUpdate.
	/// </summary>
	private float mShurikenTime;
	/// <summary>
	/// Time left in the first sickle pose; when it runs out SubUnitUpdate swaps PIC_IDX_ATK_R1 for
	/// PIC_IDX_ATK_R2.
	/// </summary>
	private float mKamaTime;
	
	// 画像インデックス
	private const int PIC_IDX_ATK_T        = 10; // 上
	private const int PIC_IDX_ATK_TRL      = 11; // 右上
	private const int PIC_IDX_ATK_TRJ      = 12; // 右上
	private const int PIC_IDX_ATK_R1       = 13; // 右
	private const int PIC_IDX_ATK_R2       = 14;
	private const int PIC_IDX_ATK_BRL      = 15; 
	private const int PIC_IDX_ATK_BRJ      = 16; 
	private const int PIC_IDX_ATK_B        = 17; // 下
	
	//--------------------------------
	// UnitNinja
	//--------------------------------
	public UnitNinja() {
	}
	//--------------------------------
	// 固有のユニットの初期化
	//--------------------------------
	protected override void SubInitUnit() {
	}
	//--------------------------------
	// ユニットIDの取得
	//--------------------------------
	protected override UnitId.ID SubGetUnitId() {
		return UnitId.ID.NINJA;
	}
	//--------------------------------
	// 固有のユニットの更新
	//--------------------------------
	protected override void SubUnitUpdate(float deltaTime) {
		// 手裏剣縦投げインターバル
		if( mShurikenTime > 0f ) mShurikenTime -= deltaTime;
		// 手裏剣の弾
		if( mShurikenList != null ) {
			// Every pooled bullet gets UpdateObj each frame, whether in use or not.
			foreach( BulletShuriken bullet in mShurikenList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 火遁の弾
		if( mFireList != null ) {
			foreach( BulletFire bullet in mFireList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 水遁の弾
		if( mAquaBallList != null ) {
			foreach( BulletAquaBall bullet in mAquaBallList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 煙幕の弾
		if( mSmokeList != null ) {
			foreach( BulletSmoke bullet in mSmokeList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 右攻撃
		switch( GetPicIndex() ) {
			// Sickle pose cycle: R1 lasts KAMA_1_TIME and then becomes R2; at 60 frames per second
			// the 0.06 timer drops to or below zero on the fourth frame (0.06 - 4 × 0.0167 < 0).
			case PIC_IDX_ATK_R1: {
				if( mKamaTime > 0f ) {
					mKamaTime -= deltaTime;
					if( mKamaTime <= 0f ) ChangePic(PIC_IDX_ATK_R2);
				}
				break;
			}
			case PIC_IDX_ATK_R2: {
				// R2 returns to R1 once horizontal walk speed drops under 0.2; mKamaTime is
				// already at or below zero by then, so R1 holds until a new ground slash resets
				// the timer.
				if( Mathf.Abs(GetWalkMoveX()) < 0.2f ) ChangePic(PIC_IDX_ATK_R1);
				break;
			}
		}
	}
	//--------------------------------
	// 死亡時の固有処理
	//--------------------------------
	protected override void SubDoDeathAction() {
		// 手裏剣の弾を消す
		if( mShurikenList != null ) {
			foreach( BulletShuriken bullet in mShurikenList ) {
				bullet.SetObjEnable(false);
			}
		}
		// 火遁の弾を消す
		if( mFireList != null ) {
			foreach( BulletFire bullet in mFireList ) {
				bullet.SetObjEnable(false);
			}
		}
		// 水遁の弾を消す
		if( mAquaBallList != null ) {
			foreach( BulletAquaBall bullet in mAquaBallList ) {
				bullet.SetObjEnable(false);
			}
		}
		// 煙幕の弾を消す
		if( mSmokeList != null ) {
			foreach( BulletSmoke bullet in mSmokeList ) {
				bullet.SetObjEnable(false);
			}
		}
	}
	//--------------------------------
	// 現在の攻め力を取得
	//--------------------------------
	protected override int SubGetNowBodyPower() {
		// Pose index 3 gives no body power; every other pose, attack poses included, uses the
		// parameter's attack power.
		switch( GetPicIndex() ) {
			case 3: {
				return 0;
			}
			default: {
				return GetParam().mAttackPower;
			}
		}
	}
	//--------------------------------
	// 現在の攻撃エフェクトを取得
	//--------------------------------
	protected override EffectId.ID SubGetNowAttackEffect() {
		return EffectId.ID.SLASH;
	}
	//--------------------------------
	// 現在の攻撃サウンドを取得
	//--------------------------------
	protected override SoundId.ID SubGetNowAttackSound() {
		return SoundId.ID.SE_SLASH;
	}
	//--------------------------------
	// 攻撃
	//--------------------------------
	protected override void SubDoAttack(SlingDirectionId.ID dir,float powerX,float powerY) {
		// 向き
		SetLeftFlg((powerX < 0));
		// Played once at the end even when it stays SE_ZERO; the shuriken, fire and smoke helpers
		// play their own sounds separately.
		SoundId.ID se = SoundId.ID.SE_ZERO;
		switch( dir ) {
			case SlingDirectionId.ID.TOP: { // 上方向
				// The walk boost only follows when DoUnitJump reports success; the pose and sound
				// change either way.
				if( DoUnitJump(powerY*JUMP_POWER) ) {
					DoWalk(powerX*2f);
				}
				ChangePic(PIC_IDX_ATK_T);
				se = SoundId.ID.SE_MOVE_SLASH_S;
				break;
			}
			case SlingDirectionId.ID.TOP_RIGHT: { // 右上方向
				// When airborne, or with both shuriken already out, the diagonal becomes a 1.2×
				// jump-slash instead of a throw.
				if( IsJumping() || !IsAbleShootShuriken() ) {
					DoUnitJump(powerY*JUMP_POWER*1.2f);
					DoWalk(powerX*1.5f);
					ChangePic(PIC_IDX_ATK_TRJ);
					se = SoundId.ID.SE_MOVE_SLASH_M;
				} else {
					// The shuriken starts 0.03 ahead of the unit on its facing side and 0.02
					// above; the small hop and drift follow only if a bullet was actually shot.
					if( ShootShuriken(IsLeft(),GetPosX()+(0.03f*(IsLeft()?-1:1)),GetPosY()+0.02f,powerX,powerY) ) {
						DoJump(0.3f);
						DoWalk(powerX*0.2f);
					}
					ChangePic(PIC_IDX_ATK_TRL);
				}
				break;
			}
			case SlingDirectionId.ID.RIGHT: { // 右方向
				if( IsJumping() ) {
					DoWalk(powerX*1.5f);
					ChangePic(PIC_IDX_ATK_TRJ);
					se = SoundId.ID.SE_MOVE_SLASH_L;
				} else {
					// Ground slash lunges with scaled powerX plus a fixed 1.25 toward the facing
					// side: facing right with powerX 1 gives 0.75 + 1.25 = 2.0, facing left with
					// powerX -1 gives -2.0. It also starts the R1 timer read by SubUnitUpdate.
					DoWalk(powerX*0.75f+(IsLeft()?-1:1)*1.25f);
					ChangePic(PIC_IDX_ATK_R1);
					mKamaTime = KAMA_1_TIME;
					se = SoundId.ID.SE_MOVE_SWING;
				}
				break;
			}
			case SlingDirectionId.ID.BOTTOM_RIGHT: { // 右下方向
				if( IsJumping() ) {
					// In the air with the single fire bullet free: hop, drift against powerX as
					// recoil, and shoot from just ahead of the unit.
					if( IsAbleShootFire() ) {
						DoJump(0.5f);
						DoWalk(powerX*-0.5f);
						ShootFire(IsLeft(),GetPosX()+(0.03f*(IsLeft()?-1:1)),GetPosY()+0.02f,powerX,powerY);
						ChangePic(PIC_IDX_ATK_BRJ);
					} else {
						// No fire available in the air: leave smoke, stop sideways motion and call
						// DoJump with -8, the opposite sign of every other jump in this method.
						DoSmoke(IsLeft(),GetPosX(),GetPosY());
						DoWalk(0f);
						DoJump(-8f);
						se = SoundId.ID.SE_ZERO;
						ChangePic(0);
					}
				} else {
					if( IsAbleShootFire() ) {
						// On the ground the fire gets no vertical power and the unit steps 0.5
						// toward its facing side.
						ShootFire(IsLeft(),GetPosX()+(KAMA_1_TIME*(IsLeft()?-1:1)),GetPosY()+0.03f,powerX,0f);
						DoWalk(0.5f*(IsLeft()?-1:1));
						ChangePic(PIC_IDX_ATK_BRL);
					} else {
						// Ground fallback when the fire is out: hop 1.25, move 0.75 away from the
						// facing side and drop a water ball with power (0, -1); its return value
						// is ignored, so the hop still happens when both balls are out.
						DoJump(1.25f);
						DoWalk(0.75f*(IsLeft()?1:-1));
						ChangePic(PIC_IDX_ATK_BRJ);
						ShootAquaBall(GetPosX(),GetPosY(),0f,-1f);
					}
				}
				break;
			}
			case SlingDirectionId.ID.BOTTOM: { // 下方向
				if( IsJumping() ) {
					// The cooldown is checked before ShootShuriken, so no bullet is taken while it
					// runs; a successful throw restarts it at 0.5 and adds a 0.5 hop.
					if( mShurikenTime <= 0f && ShootShuriken(IsLeft(),GetPosX(),GetPosY()-0.005f,powerX,powerY) ) {
						mShurikenTime = SHURIKEN_INTERVAL;
						DoJump(0.5f);
					}
					// Recoil applies whether or not a shuriken was thrown.
					DoWalk(powerX*-0.5f);
					ChangePic(PIC_IDX_ATK_B);
				} else {
					DoSmoke(IsLeft(),GetPosX(),GetPosY());
					// The ground version shifts the unit vertically by 0.1 - 0.2 × powerY: powerY
					// -1 gives +0.3, powerY 0.5 gives 0.
					SetPosY(GetPosY()+0.1f-0.2f*powerY);
					DoJump(0.5f);
					DoWalk(0f);
					ChangePic(PIC_IDX_ATK_B);
					se = SoundId.ID.SE_ZERO;
				}
				break;
			}
		}
		AudioManager.Instance.PlayOneShotSe(se);
	}
	//--------------------------------
	// 地上摩擦の取得
	//--------------------------------
	protected override float SubGetLandFriction() {
		// While charging, and for any pose not listed, the unit uses CHARGING_LAND_FRICTION; only
		// the listed attack poses get their own values.
		if( IsCharging() ) return CHARGING_LAND_FRICTION;
		switch( GetPicIndex() ) {
			case PIC_IDX_ATK_T: return 6f;
			case PIC_IDX_ATK_TRJ: return 6f;
			case PIC_IDX_ATK_R1: return 4f;
			case PIC_IDX_ATK_BRL: return 2f;
		}
		return CHARGING_LAND_FRICTION;
	}
	//--------------------------------
	// CPU行動の実行
	//--------------------------------
	protected override void SubDoCpuAction(BaseUnit enemy) {
		// Default pause before the next CPU decision; only the near, grounded -90 choice shortens
		// it to 0.05.
		float waitTime = RandomManager.Instance.GetFloatRand(0.3f,0.6f);
		if( IsAbleNextCpuCharge() ) {
			// Faces the enemy first, so IsLeft below reflects which side the enemy is on.
			SetLeftFlg((enemy.GetPosX() < GetPosX()));
			float enemyDistance = GetEnemyDistance(enemy);
			float dir = 0f;
			// 離れている
			if( enemyDistance > 0.8f ) {
				// Far (over 0.8): 90 bent by the facing sign, e.g. on the ground facing left gives
				// 100 and facing right 80; in the air the bend is a random 30 to 40.
				if( IsJumping() ) {
					dir = 90f+(RandomManager.Instance.GetFloatRand(30f,40f)*((IsLeft())?1:-1));
				} else {
					dir = 90f+(10f*((IsLeft())?1:-1));
				}
			} else if( enemyDistance < 0.2f ) { // 近い
				if( IsJumping() ) {
					// Near (under 0.2) in the air: the 40 to 60 bend follows which side of x = 0
					// the unit stands on, not where the enemy is.
					dir = 90f+(RandomManager.Instance.GetFloatRand(40f,60f)*((GetPosX()>0f)?1:-1));
				} else {
					// 確率で上にいく
					if( RandomManager.Instance.GetRand() < 0.6f ) {
						// A roll under 0.6 picks -90 and a 0.05 wait; otherwise the angle is 180
						// when the unit's x is positive, else 0.
						dir = -90f;
						waitTime = 0.05f;
					} else {
						dir = ((GetPosX()>0f)?180f:0f);
					}
				}
			} else {
				// Middle range splits one roll: under 0.5 aims straight at the enemy, 0.5 to 0.75
				// takes a fixed diagonal, and the rest repeats the far-range angles with a wider
				// 60 to 90 air bend.
				float rand = RandomManager.Instance.GetRand();
				if( rand < 0.5f ) { // 敵の方向
					dir = GetEnemyPosDeg(enemy);
				} else if( rand < 0.75f ){ // 斜め上
					dir = ((IsLeft())?-135f:-45f);
				} else {
					if( IsJumping() ) {
						dir = 90f+(RandomManager.Instance.GetFloatRand(60f,90f)*((IsLeft())?1:-1));
					} else {
						dir = 90f+(10f*((IsLeft())?1:-1));
					}
				}
			}
			// Charge length varies between 0.24 and 0.26 with strength 1.0.
			ChargeStart(RandomManager.Instance.GetFloatRand(0.24f,0.26f),dir,1.0f);
		}
		// The wait is set on every call, including when no charge could start.
		SetCpuWaitTime(waitTime);
	}
	//--------------------------------
	// 手裏剣の発射可否の取得
	//--------------------------------
	private bool IsAbleShootShuriken() {
		// Calls GetShuriken, so even this check builds the pool on first use.
		return (GetShuriken() != null);
	}
	//--------------------------------
	// 手裏剣の発射
	//--------------------------------
	private bool ShootShuriken(bool leftFlg,float posX,float posY,float powerX,float powerY) {
		// Returns false without any sound when both shuriken are out.
		BulletShuriken bullet = GetShuriken();
		if( bullet != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
			bullet.Shoot(this,leftFlg,posX,posY,powerX,powerY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 手裏剣の取得
	//--------------------------------
	private BulletShuriken GetShuriken() {
		// First call instantiates MAX_SHURIKEN_NUM shuriken under this unit at local XY (0, 0),
		// disabled and tinted gray.
		if( mShurikenList == null ) {
			mShurikenList = new List<BulletShuriken>();
			for( int i = 0; i < MAX_SHURIKEN_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_SHURIKEN, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletShuriken compobj = obj.GetComponent<BulletShuriken>();
				compobj.SetObjEnable(false);
				compobj.SetColor(ColorId.ID.GRAY);
				mShurikenList.Add(compobj);
			}
		}
		// Hands out the first disabled bullet in list order, or null when every one is enabled;
		// the fire, water and smoke getters below follow the same pattern.
		foreach( BulletShuriken bullet in mShurikenList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
	//--------------------------------
	// 火遁の発射可否の取得
	//--------------------------------
	private bool IsAbleShootFire() {
		return (GetFire() != null);
	}
	//--------------------------------
	// 火遁の発射
	//--------------------------------
	private bool ShootFire(bool leftFlg,float posX,float posY,float powerX,float powerY) {
		BulletFire bullet = GetFire();
		if( bullet != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_FIRE);
			bullet.Shoot(this,posX,posY,powerX,powerY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 火遁の取得
	//--------------------------------
	private BulletFire GetFire() {
		// The fire pool holds one bullet, so a single fire still out sends every fire branch of
		// SubDoAttack to its fallback.
		if( mFireList == null ) {
			mFireList = new List<BulletFire>();
			for( int i = 0; i < MAX_FIRE_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_FIRE, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletFire compobj = obj.GetComponent<BulletFire>();
				compobj.SetObjEnable(false);
				mFireList.Add(compobj);
			}
		}
		foreach( BulletFire bullet in mFireList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
	//--------------------------------
	// 水遁の発射可否の取得
	//--------------------------------
	private bool IsAbleShootAquaBall() {
		return (GetAquaBall() != null);
	}
	//--------------------------------
	// 水遁の発射
	//--------------------------------
	private bool ShootAquaBall(float posX,float posY,float powerX,float powerY) {
		BulletAquaBall bullet = GetAquaBall();
		if( bullet != null ) {
			bullet.Shoot(this,posX,posY,powerX,powerY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 水遁の取得
	//--------------------------------
	private BulletAquaBall GetAquaBall() {
		if( mAquaBallList == null ) {
			mAquaBallList = new List<BulletAquaBall>();
			for( int i = 0; i < MAX_AQUA_BALL_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_AQUA_BALL, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletAquaBall compobj = obj.GetComponent<BulletAquaBall>();
				compobj.SetObjEnable(false);
				mAquaBallList.Add(compobj);
			}
		}
		foreach( BulletAquaBall bullet in mAquaBallList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
	//--------------------------------
	// 煙幕の使用可否の取得
	//--------------------------------
	private bool IsAbleUseSmoke() {
		return (GetSmoke() != null);
	}
	//--------------------------------
	// 煙幕の使用
	//--------------------------------
	private bool DoSmoke(bool leftFlg,float posX,float posY) {
		// A failed smoke is silent: both callers ignore the result and carry on with their
		// movement.
		BulletSmoke bullet = GetSmoke();
		if( bullet != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SMOKE);
			bullet.Smoke(this,leftFlg,posX,posY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 煙幕の取得
	//--------------------------------
	private BulletSmoke GetSmoke() {
		if( mSmokeList == null ) {
			mSmokeList = new List<BulletSmoke>();
			for( int i = 0; i < MAX_SMOKE_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_SMOKE, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletSmoke compobj = obj.GetComponent<BulletSmoke>();
				compobj.SetObjEnable(false);
				mSmokeList.Add(compobj);
			}
		}
		foreach( BulletSmoke bullet in mSmokeList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
}
