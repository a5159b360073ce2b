/*
 * Defines the pirate unit on BaseUnit's hooks: SubDoAttack turns a sling direction and power into
 * movement, a pose and, where a pool has a free bullet, a gun shot, shell or water ball. Three
 * one-bullet pools are built by their Get methods on first call, and a bullet is free while
 * IsObjEnable is false, so at most one of each kind is out at a time. SubUnitUpdate ticks all
 * pooled bullets and SubDoDeathAction disables them. The effect and sound queries switch to a
 * punch while the unit is in its gun-less right pose, and SubDoCpuAction aims at the enemy with a
 * random skew.
 */
using UnityEngine;
using System.Collections.Generic;
//--------------------------------------------
// ぱいれぇつ
//--------------------------------------------
public class UnitPirates : BaseUnit {
	private const float JUMP_POWER                  = 1.5f;  // ジャンプ力
	// 攻撃用
	private const int PIC_IDX_ATK_T        = 10; // 上
	private const int PIC_IDX_ATK_TR       = 11; // 右上
	private const int PIC_IDX_ATK_R        = 12; // 右
	private const int PIC_IDX_ATK_BR       = 13; // 右下
	private const int PIC_IDX_ATK_B        = 14; // 下
	private const int PIC_IDX_ATK_RGUN     = 15; // 右(銃)
	/// <summary>
	/// Each pool holds one bullet, so a second shot of a kind fails until the first is disabled.
	/// </summary>
	private const int MAX_SHELL_NUM = 1;         // 貝弾最大数
	private const int MAX_GUN_NUM   = 1;         // 銃弾最大数
	private const int MAX_AQUA_BALL_NUM = 1;     // 最大弾数
	public GameObject PREFAB_SHELL; // 貝弾
	/// <summary>
	/// Pool lists stay null until the matching Get method runs; update and death code skip null
	/// lists.
	/// </summary>
	private List<BulletShell> mShellList;
	public GameObject PREFAB_GUN; // 銃弾
	private List<BulletGun> mGunList;
	public GameObject PREFAB_AQUA_BALL;
	private List<BulletAquaBall> mAquaBallList;
	
	//--------------------------------
	// UnitPirates
	//--------------------------------
	public UnitPirates() {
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
		return UnitId.ID.PIRATES;
	}
	//--------------------------------
	// 固有のユニットの更新
	//--------------------------------
	protected override void SubUnitUpdate(float deltaTime) {
		// 貝弾
		if( mShellList != null ) {
			// Every pooled bullet is updated each frame, in use or not.
			foreach( BulletShell bullet in mShellList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 銃弾
		if( mGunList != null ) {
			foreach( BulletGun bullet in mGunList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
		// 水爆弾
		if( mAquaBallList != null ) {
			foreach( BulletAquaBall bullet in mAquaBallList ) {
				bullet.UpdateObj(deltaTime);
			}
		}
	}
	//--------------------------------
	// 死亡時の固有処理
	//--------------------------------
	protected override void SubDoDeathAction() {
		// 貝弾を消す
		if( mShellList != null ) {
			foreach( BulletShell bullet in mShellList ) {
				bullet.SetObjEnable(false);
			}
		}
		// 銃弾を消す
		if( mGunList != null ) {
			foreach( BulletGun bullet in mGunList ) {
				bullet.SetObjEnable(false);
			}
		}
		// 水爆弾
		if( mAquaBallList != null ) {
			foreach( BulletAquaBall bullet in mAquaBallList ) {
				bullet.SetObjEnable(false);
			}
		}
	}
	//--------------------------------
	// 現在の攻め力を取得
	//--------------------------------
	protected override int SubGetNowBodyPower() {
		// Pose index 3 gives no body power; all other poses use the parameter's attack power.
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
		// The melee right pose, used when the gun bullet is busy, hits as a punch with a blow
		// sound; every other pose counts as a slash.
		if( GetPicIndex() == PIC_IDX_ATK_RGUN ) {
			return EffectId.ID.PUNCH;
		}
		return EffectId.ID.SLASH;
	}
	//--------------------------------
	// 現在の攻撃サウンドを取得
	//--------------------------------
	protected override SoundId.ID SubGetNowAttackSound() {
		if( GetPicIndex() == PIC_IDX_ATK_RGUN ) {
			return SoundId.ID.SE_BLOW;
		}
		return SoundId.ID.SE_SLASH;
	}
	//--------------------------------
	// 攻撃
	//--------------------------------
	protected override void SubDoAttack(SlingDirectionId.ID dir,float powerX,float powerY) {
		// Faces left only for negative powerX; the right, lower-right and downward branches play
		// sound only through ShootGun and ShootShell.
		SetLeftFlg((powerX < 0f));
		switch( dir ) {
			case SlingDirectionId.ID.TOP: { // 上方向
				if( DoUnitJump(powerY*JUMP_POWER) ) {
					DoWalk(powerX*0.5f);
				}
				ChangePic(PIC_IDX_ATK_T);
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_M);
				break;
			}
			case SlingDirectionId.ID.TOP_RIGHT: { // 右上方向
				if( DoUnitJump(powerY*JUMP_POWER*1.1f) ) {
					DoWalk(powerX*1.0f);
				}
				ChangePic(PIC_IDX_ATK_TR);
				AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
				break;
			}
			case SlingDirectionId.ID.RIGHT: { // 右方向
				// With the gun free, the unit hops 0.3, recoils by -0.3 × powerX and shoots from
				// 0.06 ahead and 0.045 up; otherwise it dashes in the melee pose at powerX in the
				// air or 1.2 × powerX on the ground.
				if( IsAbleShootGun() ) {
					ChangePic(PIC_IDX_ATK_R);
					DoJump(0.3f);
					DoWalk(powerX*-0.3f);
					ShootGun(IsLeft(),GetPosX()+(0.06f*(IsLeft()?-1:1)),GetPosY()+0.045f);
				} else {
					ChangePic(PIC_IDX_ATK_RGUN);
					DoWalk(powerX*((IsJumping())?1f:1.2f));
				}
				break;
			}
			case SlingDirectionId.ID.BOTTOM_RIGHT: { // 右下方向
				ChangePic(PIC_IDX_ATK_BR);
				// The pose and step always happen: 0.4 toward the facing side plus a quarter of
				// powerX, e.g. facing right with powerX 1 gives 0.65.
				DoWalk(0.4f*(IsLeft()?-1:1)+powerX*0.25f);
				if( IsAbleShootShell() ) {
					// The shell start is fixed at x 0.95 when facing left or -0.95 when facing
					// right, y 0.1, without using the unit's position; its power is powerX × 1.5
					// and powerY × -1.7.
					ShootShell(IsLeft()?0.95f:-0.95f,0.1f,powerX*JUMP_POWER,powerY*-1.7f);
				}
				break;
			}
			case SlingDirectionId.ID.BOTTOM: { // 下方向
				ChangePic(PIC_IDX_ATK_B);
				DoWalk(0f);
				// Sideways motion stops even when the water ball is still out.
				if( IsAbleShootAquaBall() ){
					ShootAquaBall(GetPosX()+(0.01f*(IsLeft()?1:-1)),GetPosY()-0.02f,0f,powerY);
					// The ball starts 0.01 behind the facing side and 0.02 below with power (0,
					// powerY); the jump is powerY × 1.5 × -0.7, so powerY -1 gives 1.05.
					DoJump(powerY*JUMP_POWER*-0.7f);
				}
				break;
			}
		}
	}
	//--------------------------------
	// 地上摩擦の取得
	//--------------------------------
	protected override float SubGetLandFriction() {
		// Charging and unlisted poses use CHARGING_LAND_FRICTION; among the listed poses the
		// upper-right one has the largest value, 20.
		if( IsCharging() ) return CHARGING_LAND_FRICTION;
		switch( GetPicIndex() ) {
			case PIC_IDX_ATK_T: return 8f;
			case PIC_IDX_ATK_TR: return 20f;
			case PIC_IDX_ATK_R: return 5f;
			case PIC_IDX_ATK_BR: return 2f;
		}
		return CHARGING_LAND_FRICTION;
	}
	//--------------------------------
	// CPU行動の実行
	//--------------------------------
	protected override void SubDoCpuAction(BaseUnit enemy) {
		if( IsAbleNextCpuCharge() ) {
			// Starts from the exact enemy angle; a roll under 0.6 then skews it.
			float dir = GetEnemyPosDeg(enemy);
			// 少し外す
			if( RandomManager.Instance.GetRand() < 0.6f ) {
				// 下寄りの方向
				if(180f >= dir && dir > 120f) {
					// Angles in (120, 180] move back by up to 60 and angles in [0, 60) forward by
					// up to 60, e.g. 150 with a roll of 0.5 becomes 120; a negative angle is
					// replaced by a random one on half the rolls, and angles from 60 to 120 are
					// kept.
					dir -= (60f*RandomManager.Instance.GetRand());
				} else if(0f <= dir && dir < 60f) {
					dir += (60f*RandomManager.Instance.GetRand());
				} else if(dir < 0f && RandomManager.Instance.GetRand() < 0.5f) {
					dir = RandomManager.Instance.GetFloatRand(-180f,180f);
				}
			}
			// Charge length varies between 0.2 and 0.3 with strength 1.0.
			ChargeStart(RandomManager.Instance.GetFloatRand(0.2f,0.3f),dir,1.0f);
		}
		// The wait is set on every call, whether a charge started or not.
		SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f,0.7f));
	}
	//--------------------------------
	// 貝弾の発射可否の取得
	//--------------------------------
	private bool IsAbleShootShell() {
		// Calling GetShell here builds the shell pool on first use.
		return (GetShell() != null);
	}
	//--------------------------------
	// 貝弾の発射
	//--------------------------------
	private bool ShootShell(float posX,float posY,float powerX,float powerY) {
		BulletShell bullet = GetShell();
		if( bullet != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SHELL);
			bullet.Shoot(this,posX,posY,powerX,powerY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 貝弾の取得
	//--------------------------------
	private BulletShell GetShell() {
		// 貝弾の取得
		if( mShellList == null ) {
			// First call instantiates MAX_SHELL_NUM shells under this unit at local XY (0, 0),
			// disabled; GetGun and GetAquaBall do the same for their prefabs.
			mShellList = new List<BulletShell>();
			for( int i = 0; i < MAX_SHELL_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_SHELL, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletShell compobj = obj.GetComponent<BulletShell>();
				compobj.SetObjEnable(false);
				mShellList.Add(compobj);
			}
		}
		// Returns the first disabled bullet, or null when all are enabled.
		foreach( BulletShell bullet in mShellList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
	//--------------------------------
	// 銃弾の発射可否の取得
	//--------------------------------
	private bool IsAbleShootGun() {
		return (GetGun() != null);
	}
	//--------------------------------
	// 銃弾の発射
	//--------------------------------
	private bool ShootGun(bool leftFlg,float posX,float posY) {
		// Returns false, with no sound, while the single gun bullet is still enabled.
		BulletGun bullet = GetGun();
		if( bullet != null ) {
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
			bullet.Shoot(this,leftFlg,posX,posY);
			return true;
		}
		return false;
	}
	//--------------------------------
	// 銃弾の取得
	//--------------------------------
	private BulletGun GetGun() {
		// 銃弾の取得
		if( mGunList == null ) {
			mGunList = new List<BulletGun>();
			for( int i = 0; i < MAX_GUN_NUM; i++ ) {
				GameObject obj = Object.Instantiate(PREFAB_GUN, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent(gameObject.transform);
				MyGameobjectUtil.SetLocalPositionXY(obj,0f,0f);
				BulletGun compobj = obj.GetComponent<BulletGun>();
				compobj.SetObjEnable(false);
				mGunList.Add(compobj);
			}
		}
		foreach( BulletGun bullet in mGunList ) {
			if( bullet.IsObjEnable() == false ) {
				return bullet;
			}
		}
		return null;
	}
	//--------------------------------
	// 水爆弾の発射可否の取得
	//--------------------------------
	private bool IsAbleShootAquaBall() {
		return (GetAquaBall() != null);
	}
	//--------------------------------
	// 水爆弾の発射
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
	// 水爆弾の取得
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
}
