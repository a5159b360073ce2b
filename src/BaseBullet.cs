/*
 * Provides the common behaviour for bullets, built on BaseObj. The sealed SubUpdate moves
 * BODY_GROUP each frame by the fly speed, mirroring X when the object faces left, and then hands
 * control to SubBulletUpdate. The public getters (hit check, damage, effect, sound, hit reaction,
 * money flag) each forward to a Sub* hook that subclasses override. A subclass sets its speed
 * through SetFlyMove after InitBullet, because InitBullet resets both speeds to zero.
 */
using UnityEngine;

public class BaseBullet : BaseObj
{
	/// <summary>
	/// Loaded lazily on the first GetParam call and then cached for the life of the instance.
	/// InitBullet does not clear it, so a reused bullet keeps the same parameters.
	/// </summary>
	private BulletParamData mParam = null;
	private BaseUnit mUser = null;
	/// <summary>
	/// Speeds in units per second. X is a magnitude along the facing direction, and its sign is
	/// flipped in SubUpdate when the bullet faces left.
	/// </summary>
	private float mFlyMoveX = 0.0f;
	private float mFlyMoveY = 0.0f;
	
	protected virtual BulletId.ID SubGetBulletId()
	{
		return BulletId.ID.ZERO;
	}
	
	protected virtual void SubBulletUpdate(float deltaTime)
	{
	}
	
	protected virtual bool SubIsAbleHit()
	{
		return true;
	}
	
	protected virtual int SubGetDamagePower()
	{
		return 0;
	}
	
	protected virtual EffectId.ID SubGetDamageEffect()
	{
		return EffectId.ID.ZERO;
	}
	
	protected virtual SoundId.ID SubGetDamageSound()
	{
		return SoundId.ID.SE_ZERO;
	}
	
	protected virtual void SubDoHitReaction()
	{
	}
	
	protected virtual bool SubIsMoney()
	{
		return false;
	}
	
	/// <summary>
	/// Sealed, so subclasses add per-frame logic only through SubBulletUpdate. BaseObj.UpdateObj
	/// calls this after its own jump and walk step. Example: fly X of 2, deltaTime of 0.5, facing
	/// left gives x -= 1. Unlike AddPosX, this movement is not clamped to the field bounds.
	/// </summary>
	protected sealed override void SubUpdate(float deltaTime)
	{
		Vector2 pos = BODY_GROUP.transform.localPosition;
		
		pos.x += mFlyMoveX * deltaTime * (IsLeft() == true ? -1 : 1);
		pos.y += mFlyMoveY * deltaTime;
		
		BODY_GROUP.transform.localPosition = pos;
		
		SubBulletUpdate(deltaTime);
	}
	
	/// <summary>
	/// With a ratio of zero, UpdateObj never decays the jump speed, so any vertical jump speed
	/// stays constant.
	/// </summary>
	protected override float SubGetGravityRatio()
	{
		return 0.0f;
	}
	
	/// <summary>
	/// Clears the fly speeds so that a reused bullet does not keep the previous shot's speed.
	/// </summary>
	public void InitBullet(BaseUnit user)
	{
		SetObjEnable(true);
		
		mUser = user;
		mFlyMoveX = 0.0f;
		mFlyMoveY = 0.0f;
	}
	
	public BulletParamData GetParam()
	{
		if (mParam == null)
		{
			mParam = BulletParamMaster.GetParam(SubGetBulletId());
		}
		
		return mParam;
	}
	
	public BaseUnit GetUser()
	{
		return mUser;
	}
	
	public bool IsAbleHit()
	{
		return SubIsAbleHit();
	}
	
	public int GetDamagePower()
	{
		return SubGetDamagePower();
	}
	
	public EffectId.ID GetDamageEffect()
	{
		return SubGetDamageEffect();
	}
	
	public SoundId.ID GetDamageSound()
	{
		return SubGetDamageSound();
	}
	
	public void DoHitReaction()
	{
		SubDoHitReaction();
	}
	
	public bool IsMoney()
	{
		return SubIsMoney();
	}
	
	protected void SetFlyMove(float x, float y)
	{
		mFlyMoveX = x;
		mFlyMoveY = y;
	}
	
	protected float GetFlyMoveX()
	{
		return mFlyMoveX;
	}
	
	protected float GetFlyMoveY()
	{
		return mFlyMoveY;
	}
}
