using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every fighter: poses, charging and the sling attack, jumps, hits and life, the CPU's
/// timing. WorldManager drives it with InitUnit, UpdateCpu, UpdateObj and the Input calls.
/// </summary>
public class BaseUnit : BaseObj
{
	protected const float CHARGING_LAND_FRICTION = 3f;
	/// <summary>
	/// A CPU charge held this long reaches full power, as a full drag of the ring does.
	/// </summary>
	private const float CHARGE_FULL_TIME = 0.3f;
	private const float MUTEKI_TIME = 0.5f;
	private const float EFFECT_OFFSET_Y = 0.06f;
	private const int PIC_IDX_STAND = 0;
	private const int PIC_IDX_CHARGE = 1;
	private const int PIC_IDX_DOWN = 2;
	private const int PIC_IDX_DAMAGE = 3;
	private const int PIC_IDX_ATTACK = 10;

	public List<GameObject> LIST_POSE;	//ポーズ（BODY_GROUP の子、番号順）
	public Shadow SHADOW;				//影
	public Effect EFFECT;				//被弾エフェクト

	private int mPicIndex;
	private bool mCpuFlg;
	private float mStartPosX;
	private int mLife;
	private int mCombo;
	private int mCoin;
	private int mJumpCount;
	private float mMutekiTime;
	private float mCpuWaitTime;
	private bool mChargeFlg;
	private float mChargeDeg;
	private float mChargePower;
	/// <summary>
	/// Seconds left of a CPU charge; 0 for a player's drag, which waits for the release.
	/// </summary>
	private float mCpuChargeTime;

	protected virtual void SubInitUnit()
	{
	}

	protected virtual UnitId.ID SubGetUnitId()
	{
		return UnitId.ID.ZERO;
	}

	protected virtual void SubUnitUpdate(float deltaTime)
	{
	}

	protected virtual int SubGetNowBodyPower()
	{
		return 0;
	}

	protected virtual EffectId.ID SubGetNowAttackEffect()
	{
		return EffectId.ID.ZERO;
	}

	protected virtual SoundId.ID SubGetNowAttackSound()
	{
		return SoundId.ID.SE_ZERO;
	}

	protected virtual void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
	{
	}

	protected virtual void SubDoCpuAction(BaseUnit enemy)
	{
	}

	protected virtual void SubDoDeathAction()
	{
	}

	/// <summary>
	/// Order: an action that has come to rest ends, then a CPU charge may release, so a new
	/// attack shows its pose for at least one frame.
	/// </summary>
	protected override void SubUpdate(float deltaTime)
	{
		if (mMutekiTime > 0f)
		{
			mMutekiTime -= deltaTime;
		}
		CheckActionEnd();
		if (mChargeFlg && mCpuChargeTime > 0f)
		{
			mCpuChargeTime -= deltaTime;
			if (mCpuChargeTime <= 0f)
			{
				ReleaseCharge(mChargeDeg, mChargePower);
			}
		}
		SHADOW.UpdateShadow(GetPosX(), GetPosY());
		SubUnitUpdate(deltaTime);
	}

	/// <summary>
	/// Landing gives back the jumps, and stands the fighter up if it has no sideways speed.
	/// </summary>
	protected override void SubLanding(float jumpMoveY)
	{
		mJumpCount = 0;
		CheckActionEnd();
	}

	//--------------------------------
	// WorldManager向け
	//--------------------------------
	public void InitUnit(float posX, bool leftFlg, bool cpuFlg)
	{
		mStartPosX = posX;
		mCpuFlg = cpuFlg;
		SetLeftFlg(leftFlg);
		DoRevive();
		SubInitUnit();
	}

	public UnitId.ID GetUnitId()
	{
		return SubGetUnitId();
	}

	public bool IsCpu()
	{
		return mCpuFlg;
	}

	public void UpdateCpu(BaseUnit enemy, float deltaTime)
	{
		mCpuWaitTime -= deltaTime;
		if (mCpuWaitTime <= 0f && !IsDead() && !enemy.IsDead())
		{
			SubDoCpuAction(enemy);
		}
	}

	/// <summary>
	/// A player's drag: deg is the launch direction, power 0 to 1.
	/// </summary>
	public void InputMove(float deg, float power)
	{
		if (IsCharging() || IsAbleNextCpuCharge())
		{
			mChargeFlg = true;
			mCpuChargeTime = 0f;
			mChargeDeg = deg;
			mChargePower = power;
			ChangePic(PIC_IDX_CHARGE);
		}
	}

	public void InputFinish(float deg, float power)
	{
		if (IsCharging())
		{
			ReleaseCharge(deg, power);
		}
	}

	public int GetLife()
	{
		return mLife;
	}

	public int GetMaxLife()
	{
		return GetParam().mMaxLife;
	}

	public int GetCombo()
	{
		return mCombo;
	}

	public bool IsDead()
	{
		return mLife <= 0;
	}

	public void DoRevive()
	{
		mLife = GetMaxLife();
		mJumpCount = 0;
		SetPosX(mStartPosX);
		DoWalk(0f);
		DoJump(0f);
		SetPosY(0f);
		ChangePic(PIC_IDX_STAND);
	}

	//--------------------------------
	// ユニット向け
	//--------------------------------
	public UnitParamData GetParam()
	{
		return UnitParamMaster.GetParam(GetUnitId());
	}

	public int GetPicIndex()
	{
		return mPicIndex;
	}

	/// <summary>
	/// Shows pose index under BODY_GROUP and hides the others, with their attack colliders.
	/// </summary>
	protected void ChangePic(int index)
	{
		mPicIndex = index;
		for (int i = 0; i < LIST_POSE.Count; i++)
		{
			LIST_POSE[i].SetActive(i == index);
		}
	}

	public bool IsCharging()
	{
		return mChargeFlg;
	}

	public bool IsAttacking()
	{
		return mPicIndex >= PIC_IDX_ATTACK;
	}

	protected bool IsAbleNextCpuCharge()
	{
		return !IsCharging() && !IsDead() && mPicIndex != PIC_IDX_DAMAGE;
	}

	/// <summary>
	/// A CPU charge: held for time seconds, its power growing with the time (scaled by power),
	/// then released as an attack in deg.
	/// </summary>
	protected void ChargeStart(float time, float deg, float power = 1f)
	{
		mChargeFlg = true;
		mCpuChargeTime = time;
		mChargeDeg = deg;
		mChargePower = Mathf.Min(1f, time / CHARGE_FULL_TIME) * power;
		ChangePic(PIC_IDX_CHARGE);
	}

	protected void SetCpuWaitTime(float time)
	{
		mCpuWaitTime = time;
	}

	/// <summary>
	/// Jumps while jumps are left for this stay in the air (GetParam().mMaxJumpNum).
	/// </summary>
	protected bool DoUnitJump(float jumpPower)
	{
		if (mJumpCount >= GetParam().mMaxJumpNum)
		{
			return false;
		}
		mJumpCount++;
		DoJump(jumpPower);
		return true;
	}

	protected float GetEnemyPosDeg(BaseUnit enemy)
	{
		return Mathf.Atan2(enemy.GetPosY() - GetPosY(), enemy.GetPosX() - GetPosX()) * Mathf.Rad2Deg;
	}

	protected float GetEnemyDistance(BaseUnit enemy)
	{
		float x = enemy.GetPosX() - GetPosX();
		float y = enemy.GetPosY() - GetPosY();
		return Mathf.Sqrt(x * x + y * y);
	}

	protected void DoLookEnemy(BaseUnit enemy)
	{
		SetLeftFlg(enemy.GetPosX() < GetPosX());
	}

	//--------------------------------
	// コライダー向け
	//--------------------------------
	public bool IsMuteki()
	{
		return mMutekiTime > 0f || IsDead();
	}

	/// <summary>
	/// leftFlg is the attacker's facing: the fighter turns toward it and is knocked that way.
	/// </summary>
	public void AddDamage(int power, bool leftFlg, EffectId.ID effect, SoundId.ID sound)
	{
		mLife = Mathf.Max(0, mLife - power);
		AudioManager.Instance.PlayOneShotSe(sound);
		ShowEffect(effect, leftFlg);
		DoBlow(!leftFlg);
		mChargeFlg = false;
		mCombo = 0;
		mMutekiTime = MUTEKI_TIME;
		ChangePic(PIC_IDX_DAMAGE);
		if (IsDead())
		{
			ChangePic(PIC_IDX_DOWN);
			SubDoDeathAction();
		}
	}

	public void AddCombo()
	{
		mCombo++;
	}

	public void AddCoin(int num)
	{
		mCoin += num;
	}

	public void RecoveryLife(float ratio, EffectId.ID effect, SoundId.ID sound)
	{
		mLife = Mathf.Min(GetMaxLife(), mLife + (int)(GetMaxLife() * ratio));
		AudioManager.Instance.PlayOneShotSe(sound);
		ShowEffect(effect, IsLeft());
	}

	public int GetNowBodyPower()
	{
		return SubGetNowBodyPower();
	}

	public EffectId.ID GetNowAttackEffect()
	{
		return SubGetNowAttackEffect();
	}

	public SoundId.ID GetNowAttackSound()
	{
		return SubGetNowAttackSound();
	}

	public void SetOrderInLayerValue(int value)
	{
		foreach (SpriteRenderer sprite in BODY_GROUP.GetComponentsInChildren<SpriteRenderer>(true))
		{
			sprite.sortingOrder = value;
		}
	}

	//--------------------------------
	// private
	//--------------------------------
	/// <summary>
	/// Under the threshold the charge is dropped; else the attack goes in deg with the power split
	/// into x and y, and its direction from the angle above the horizontal on the side it goes.
	/// </summary>
	private void ReleaseCharge(float deg, float power)
	{
		mChargeFlg = false;
		if (power < GameConst.SLING_POWER_THRESHOLD)
		{
			ChangePic(PIC_IDX_STAND);
			return;
		}
		// straight up or down has no x (in float, cos of 90 degrees is not 0)
		float powerX = Mathf.Abs(deg % 180f) == 90f ? 0f : Mathf.Cos(deg * Mathf.Deg2Rad) * power;
		float powerY = Mathf.Sin(deg * Mathf.Deg2Rad) * power;
		float upDeg = Mathf.Atan2(powerY, Mathf.Abs(powerX)) * Mathf.Rad2Deg;
		SlingDirectionId.ID dir = SlingDirectionId.ID.BOTTOM;
		if (upDeg > 67.5f)
		{
			dir = SlingDirectionId.ID.TOP;
		}
		else if (upDeg > 22.5f)
		{
			dir = SlingDirectionId.ID.TOP_RIGHT;
		}
		else if (upDeg >= -22.5f)
		{
			dir = SlingDirectionId.ID.RIGHT;
		}
		else if (upDeg >= -67.5f)
		{
			dir = SlingDirectionId.ID.BOTTOM_RIGHT;
		}
		SubDoAttack(dir, powerX, powerY);
	}

	/// <summary>
	/// An attack or a hit lasts until the fighter is on the ground and has stopped; then it stands.
	/// </summary>
	private void CheckActionEnd()
	{
		if (mPicIndex != PIC_IDX_STAND && !IsDead() && !IsCharging() && !IsJumping() && !IsWalking())
		{
			ChangePic(PIC_IDX_STAND);
		}
	}

	private void ShowEffect(EffectId.ID effect, bool leftFlg)
	{
		MyGameobjectUtil.SetLocalPositionXY(EFFECT.gameObject, GetPosX(), GetPosY() + EFFECT_OFFSET_Y);
		EFFECT.PlayEffect(effect, ColorId.ID.ZERO, leftFlg);
	}
}
