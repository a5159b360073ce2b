/*
 * Forms the base for field objects whose position is BODY_GROUP's local position, with y 0 treated
 * as the ground. UpdateObj, called from outside each frame, does several things in order: applies
 * gravity to the jump speed while the object is above ground, applies friction to the walk speed
 * while it is on the ground, moves the object, and then calls SubUpdate. Subclasses tune this
 * through the virtual Sub* hooks. Facing is kept in mLeftFlg and shown by setting BODY_GROUP's X
 * scale to ±1.
 */
using UnityEngine;

public class BaseObj : MonoBehaviour
{
	public GameObject BODY_GROUP;
	
	private bool mLeftFlg = false;
	/// <summary>
	/// Signed horizontal speed; its sign gives the direction of motion.
	/// </summary>
	private float mWalkMoveX = 0.0f;
	private float mJumpMoveY = 0.0f;
	
	protected virtual void SubAwake()
	{
	}
	
	protected virtual void SubStart()
	{
	}
	
	protected virtual void SubUpdate(float deltaTime)
	{
	}
	
	protected virtual void SubUpdateBySec()
	{
	}
	
	protected virtual bool IsAbleGoOutside()
	{
		return false;
	}
	
	protected virtual void SubLanding(float jumpMoveY)
	{
	}
	
	protected virtual void SubWalkStop()
	{
	}
	
	protected virtual float SubGetGravityRatio()
	{
		return 1.0f;
	}
	
	protected virtual float SubGetLandFriction()
	{
		return 1.0f;
	}
	
	void Awake()
	{
		SubAwake();
	}
	
	void Start()
	{
		SubStart();
	}
	
	public void SetObjEnable(bool flg)
	{
		gameObject.SetActive(flg);
	}
	
	/// <summary>
	/// Uses activeInHierarchy, so an inactive parent also makes UpdateObj skip this object.
	/// </summary>
	public bool IsObjEnable()
	{
		return gameObject.activeInHierarchy;
	}
	
	public void UpdateObj(float deltaTime)
	{
		if (IsObjEnable() == false)
		{
			return;
		}
		
		// The object counts as airborne only while y > 0. AddPosY clamps y at 0, so landing is
		// detected by an exact 0. Example: y of 0.1, speed of -1 after gravity, deltaTime of 0.2
		// gives -0.1, which clamps to 0, and SubLanding then receives -1.
		if (GetPosY() > 0.0f)
		{
			mJumpMoveY -= GameConst.GRAVITY * SubGetGravityRatio() * deltaTime;
			
			AddPosY(mJumpMoveY * deltaTime, true);
			
			// The jump speed is not reset here on landing; it stays at its last value.
			if (GetPosY() == 0.0f)
			{
				SubLanding(mJumpMoveY);
			}
		}
		
		if (mWalkMoveX > 0.0f)
		{
			// Friction applies only on the ground, so the object keeps its walk speed in the air.
			if (GetPosY() <= 0.0f)
			{
				mWalkMoveX -= SubGetLandFriction() * deltaTime;
			}
			
			// When friction would cross zero, the speed clamps to 0 and SubWalkStop fires once.
			// The move below then adds 0.
			if (mWalkMoveX <= 0.0f)
			{
				mWalkMoveX = 0.0f;
				
				SubWalkStop();
			}
			
			// The position is clamped to the field bounds unless the subclass allows going
			// outside.
			AddPosX(deltaTime * mWalkMoveX, !IsAbleGoOutside());
		}
		else if (mWalkMoveX < 0.0f)
		{
			if (GetPosY() <= 0.0f)
			{
				mWalkMoveX += SubGetLandFriction() * deltaTime;
			}
			
			if (mWalkMoveX >= 0.0f)
			{
				mWalkMoveX = 0.0f;
				
				SubWalkStop();
			}
			
			AddPosX(deltaTime * mWalkMoveX, !IsAbleGoOutside());
		}
		
		SubUpdate(deltaTime);
	}
	
	public void UpdateObjBySec()
	{
		if (IsObjEnable() == false)
		{
			return;
		}
		
		SubUpdateBySec();
	}
	
	public void SetLeftFlg(bool flg)
	{
		mLeftFlg = flg;
		
		Vector2 scale = BODY_GROUP.transform.localScale;
		
		// Sets the X scale to exactly -1 or 1, which replaces any other X scale magnitude.
		scale.x = flg ? -1 : 1;
		
		BODY_GROUP.transform.localScale = scale;
	}
	
	public bool IsLeft()
	{
		return mLeftFlg;
	}
	
	public float GetPosX()
	{
		return BODY_GROUP.transform.localPosition.x;
	}
	
	public float GetPosY()
	{
		return BODY_GROUP.transform.localPosition.y;
	}
	
	public void SetPosX(float posX)
	{
		Vector2 pos = BODY_GROUP.transform.localPosition;
		
		pos.x = posX;
		
		BODY_GROUP.transform.localPosition = pos;
	}
	
	public void SetPosY(float posY)
	{
		Vector2 pos = BODY_GROUP.transform.localPosition;
		
		pos.y = posY;
		
		BODY_GROUP.transform.localPosition = pos;
	}
	
	public void AddPosX(float addValue, bool limitStop)
	{
		Vector2 pos = BODY_GROUP.transform.localPosition;
		
		pos.x += addValue;
		
		if (limitStop == true)
		{
			if (pos.x < GameConst.FIELD_LEFT_X)
			{
				pos.x = GameConst.FIELD_LEFT_X;
			}
			else if (pos.x > GameConst.FIELD_RIGHT_X)
			{
				pos.x = GameConst.FIELD_RIGHT_X;
			}
		}
		
		BODY_GROUP.transform.localPosition = pos;
	}
	
	public void AddPosY(float addValue, bool limitStop)
	{
		Vector2 pos = BODY_GROUP.transform.localPosition;
		
		pos.y += addValue;
		
		if (limitStop == true)
		{
			if (pos.y < 0.0f)
			{
				pos.y = 0.0f;
			}
		}
		
		BODY_GROUP.transform.localPosition = pos;
	}
	
	public float GetJumpMoveY()
	{
		return mJumpMoveY;
	}
	
	public void DoJump(float jumpPower)
	{
		mJumpMoveY = jumpPower;
		
		// Lifting the object to 0.001 makes y > 0, so UpdateObj enters the airborne branch. A jump
		// started at y 0 would otherwise never apply.
		if (GetPosY() <= 0.0f)
		{
			SetPosY(0.001f);
		}
	}
	
	public bool IsJumping()
	{
		return GetPosY() > 0.0f;
	}
	
	public float GetWalkMoveX()
	{
		return mWalkMoveX;
	}
	
	public void DoWalk(float walkPower)
	{
		mWalkMoveX = walkPower;
	}
	
	public bool IsWalking()
	{
		return mWalkMoveX != 0.0f;
	}
	
	public void DoBlow(bool leftFlg)
	{
		SetLeftFlg(leftFlg);
		
		// Clears both speeds first so that earlier motion does not add to the knockback.
		mWalkMoveX = 0.0f;
		mJumpMoveY = 0.0f;
		
		// Pushes the object against its facing: when it faces left, +0.2 moves it right, and when
		// it faces right, -0.2 moves it left.
		DoWalk(0.2f * (IsLeft() ? 1 : -1));
		DoJump(0.5f);
	}
	
	public void DoCollision()
	{
	}
}
