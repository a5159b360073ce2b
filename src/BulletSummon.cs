/*
 * Runs a pooled summoned creature as a bullet. DoSummon sets the TYPE and starting motion, and
 * SubBulletUpdate then drives that type's behaviour every frame. The types share mPicIndex and
 * mPicTime for animation through ChangeNextPic and SetPic, mLifeTime for lifespan and fade-out,
 * and mOption as a per-type countdown. The SKELETON, FLAME and ZOMBIE types fade POSE alpha during
 * their last SUMMON_ERASE_TIME seconds, and SubGetDamagePower stops dealing damage once that alpha
 * falls low. DoErase cuts the remaining life down to that fade window. Any summon is disabled when
 * it leaves the bullet field.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletSummon : BaseBullet {
	private const float ACTION_INTERVAL = 0.2f;
	private const float START_ACT_INTERVAL = 0.1f;
	private const float SKELETON_JUMP_INTERVAL = 0.5f;
	/// <summary>
	/// Length of the closing fade: alpha is set to mLifeTime / 0.5, so it falls linearly from 1 to
	/// 0.
	/// </summary>
	private const float SUMMON_ERASE_TIME = 0.5f;

	public enum TYPE {
		ZERO, PIGEON, SKELETON, FLAME, ZOMBIE,
	}

	public SpriteRenderer POSE;
	public GameObject ATK_PIGEON;

	public List<Sprite> PIGEON_PIC_LIST;

	public GameObject ATK_SKELETON;

	public List<Sprite> SKELETON_PIC_LIST;

	public GameObject ATK_FLAME;

	public List<Sprite> FLAME_PIC_LIST;

	public GameObject ATK_ZOMBIE;

	public List<Sprite> ZOMBIE_PIC_LIST;

	private TYPE mType = TYPE.ZERO;

	private int mPicIndex = 0;
	private float mPicTime = 0f;
	private float mLifeTime = 0f;
	private float mOption = 0f;

	protected override BulletId.ID SubGetBulletId ()
	{
		return BulletId.ID.SUMMON;
	}
	
	protected override bool IsAbleGoOutside ()
	{
		return true;
	}

	protected override int SubGetDamagePower ()
	{
		// Damage needs alpha above 0.8. With a 0.5 s fade that means mLifeTime above 0.4, so a
		// fading summon stops hurting 0.1 s into its fade.
		return POSE.color.a > 0.8f ? GetParam().mDamage : 0;
	}

	protected override EffectId.ID SubGetDamageEffect ()
	{
		return EffectId.ID.PUNCH;
	}

	protected override SoundId.ID SubGetDamageSound ()
	{
		return SoundId.ID.SE_BLOW;
	}

	protected override float SubGetGravityRatio ()
	{
		// SKELETON falls at full gravity and FLAME drifts down slightly. PIGEON and ZOMBIE get 0
		// and keep their height.
		switch( mType ) {
		case TYPE.SKELETON:	return 1f;
		case TYPE.FLAME:	return 0.02f;
		}
		return 0f;
	}

	protected override float SubGetLandFriction ()
	{
		switch( mType ) {
		case TYPE.SKELETON:	return 5f;
		}
		return base.SubGetLandFriction();
	}

	protected override void SubLanding(float jumpMoveY)
	{
		base.SubLanding(jumpMoveY);
		switch( mType ) {
		case TYPE.SKELETON:
			// Landing in the hop pose (4) drops back to pose 3 and rearms the 0.5 s countdown, so
			// the skeleton keeps hopping until its life ends.
			if( mPicIndex == 4 ) {
				SetPic(3);
				mOption = SKELETON_JUMP_INTERVAL;
			}
			break;
		}
	}

	protected override void SubBulletUpdate(float deltaTime)
	{
		switch( mType ) {
		case TYPE.PIGEON:
			// The pigeon loops its whole sprite list, one frame every 0.2 s.
			mPicTime -= deltaTime;
			if( mPicTime <= 0f ) {
				mPicTime = ACTION_INTERVAL;
				ChangeNextPic();
			}
			// mOption starts at 0.5 in DoSummon. When it runs out, the initial flight set there is
			// replaced by a level flight of (0.8, 0).
			if( mOption > 0f ) {
				mOption -= deltaTime;
				if( mOption <= 0f ) {
					SetFlyMove(0.8f, 0f);
				}
			}
			// After its 5 s life the pigeon switches to a (1, 1) flight instead of fading. This
			// case has no alpha fade and no self-disable, so only the bounds check below removes
			// it.
			if( mLifeTime > 0f ) {
				mLifeTime -= deltaTime;
				if( mLifeTime <= 0f ) {
					SetFlyMove(1f, 1f);
				}
			}
			// Past either field edge the facing flag is set toward the field interior.
			if( GetPosX() < GameConst.FIELD_LEFT_X ) {
				SetLeftFlg(false);
			}
			else if( GetPosX() > GameConst.FIELD_RIGHT_X ) {
				SetLeftFlg(true);
			}
			break;

		case TYPE.SKELETON:
			// The skeleton only animates and acts while grounded. Frames 0 to 3 step at 0.1 s, and
			// no further, until the hop starts.
			if( IsJumping() == false ) {
				mPicTime -= deltaTime;
				if( mPicTime <= 0f && mPicIndex < 3 ) {
					ChangeNextPic();
					mPicTime = START_ACT_INTERVAL;
				}
				if( mOption > 0f ) {
					mOption -= deltaTime;
					if( mOption <= 0f ) {
						SetPic(4);
						// The flag is true when the skeleton is left of its user, so the 0.2 walk
						// below is then in the negative direction.
						SetLeftFlg(GetPosX() < GetUser().GetPosX());
						DoWalk(ACTION_INTERVAL*(IsLeft()?-1:1));
						DoJump(1f);
						// The hitbox stays off from summon until this first hop.
						ATK_SKELETON.SetActive(true);
					}
				}
			}
			if( mLifeTime > 0f ) {
				mLifeTime -= deltaTime;
				// Example: mLifeTime 0.25 gives alpha 0.5. The object is disabled once mLifeTime
				// reaches 0 or below.
				if( mLifeTime < SUMMON_ERASE_TIME ) {
					Color color = POSE.color;
					color.a = mLifeTime / SUMMON_ERASE_TIME;
					POSE.color = color;
					if( mLifeTime <= 0f ) {
						SetObjEnable(false);
					}
				}
			}
			break;

		case TYPE.FLAME:
			mPicTime -= deltaTime;
			if( mPicTime <= 0f ) {
				// Plays frames 0 to 3 once at 0.1 s each, then alternates 3 and 4 every 0.2 s.
				if( mPicIndex < 3 ) {
					ChangeNextPic();
					mPicTime = START_ACT_INTERVAL;
				}
				else {
					SetPic( mPicIndex == 3 ? 4 : 3 );
					mPicTime = ACTION_INTERVAL;
				}
			}
			if( mLifeTime > 0f ) {
				mLifeTime -= deltaTime;
				if( mLifeTime < SUMMON_ERASE_TIME ) {
					Color color = POSE.color;
					color.a = mLifeTime / SUMMON_ERASE_TIME;
					POSE.color = color;
					if( mLifeTime <= 0f ) {
						SetObjEnable(false);
					}
				}
			}
			break;

		case TYPE.ZOMBIE:
			mPicTime -= deltaTime;
			if( mPicTime <= 0f ) {
				if( mPicIndex < 3 ) {
					ChangeNextPic();
					mPicTime = START_ACT_INTERVAL;
				}
				else {
					SetPic( mPicIndex == 3 ? 4 : 3 );
					mPicTime = ACTION_INTERVAL;
					// Each alternation step of the zombie also walks 0.2 in its facing direction.
					DoWalk(ACTION_INTERVAL*(IsLeft()?-1:1));
				}
			}
			if( mLifeTime > 0f ) {
				mLifeTime -= deltaTime;
				if( mLifeTime < SUMMON_ERASE_TIME ) {
					Color color = POSE.color;
					color.a = mLifeTime / SUMMON_ERASE_TIME;
					POSE.color = color;
					if( mLifeTime <= 0f ) {
						SetObjEnable(false);
					}
				}
			}
			break;
		}

		// Disabled outside the bullet field, including below y = 0.
		if( GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() < 0f || GetPosY() > GameConst.BULLET_FIELD_TOP_Y ) {
			SetObjEnable(false);
		}
	}

	/// <summary>
	/// mType must be set before ChangeNextPic, since that method picks the sprite list by type.
	/// mPicIndex = -1 makes the first call show frame 0. The hitbox flags follow the type, and
	/// SKELETON's hitbox waits for its first hop.
	/// </summary>
	public void DoSummon(BaseUnit user, TYPE type, bool leftFlg, float posX, float posY, float powerX, float powerY)
	{
		InitBullet(user);
		mType = type;
		SetPosX(posX);
		SetPosY(posY);
		SetLeftFlg(leftFlg);
		mOption = 0f;
		DoWalk(0f);
		DoJump(0f);
		SetFlyMove(0f, 0f);
		ATK_PIGEON.SetActive( type == TYPE.PIGEON );
		ATK_SKELETON.SetActive( false );
		ATK_FLAME.SetActive( type == TYPE.FLAME );
		ATK_ZOMBIE.SetActive( type == TYPE.ZOMBIE );
		mPicIndex = -1;
		ChangeNextPic();
		mPicTime = ACTION_INTERVAL;
		Color color = POSE.color;
		color.a = 1f;
		POSE.color = color;
		switch( type ) {
		case TYPE.PIGEON:
			mLifeTime = 5f;
			mOption = 0.5f;
			// The horizontal speed uses only the magnitude of powerX. The vertical speed keeps
			// powerY's sign at 80%.
			SetFlyMove(2f*Mathf.Abs(powerX), 0.8f*(powerY));
			break;

		case TYPE.SKELETON:
			mLifeTime = 3f;
			DoWalk(powerX*0.5f);
			DoJump(powerY*0.5f);
			mOption = 0.5f;
			break;

		case TYPE.FLAME:
			mLifeTime = 3f;
			// FLAME reuses the 0.1 constant as a small upward jump, and starts its frame timer at
			// the short interval.
			DoJump(START_ACT_INTERVAL);
			mPicTime = START_ACT_INTERVAL;
			break;

		case TYPE.ZOMBIE:
			mLifeTime = 3f;
			mPicTime = START_ACT_INTERVAL;
			break;
		}
	}

	/// <summary>
	/// This only shortens life. A summon already inside the fade window, or dead, is left alone. A
	/// pigeon with more than 0.5 s left starts its fly-off 0.5 s later.
	/// </summary>
	public void DoErase()
	{
		if( mLifeTime > SUMMON_ERASE_TIME ) {
			mLifeTime = SUMMON_ERASE_TIME;
		}
	}

	/// <summary>
	/// PIGEON wraps to frame 0. The other types wrap to Count - 2, so the last two frames
	/// alternate. With 5 sprites, index 5 becomes 3, then 4, 3 and so on.
	/// </summary>
	private void ChangeNextPic()
	{
		switch( mType ) {
		case TYPE.PIGEON:
			mPicIndex++;
			if( mPicIndex >= PIGEON_PIC_LIST.Count ) {
				mPicIndex = 0;
			}
			POSE.sprite = PIGEON_PIC_LIST[mPicIndex];
			break;

		case TYPE.SKELETON:
			mPicIndex++;
			if( mPicIndex >= SKELETON_PIC_LIST.Count ) {
				mPicIndex = SKELETON_PIC_LIST.Count - 2;
			}
			POSE.sprite = SKELETON_PIC_LIST[mPicIndex];
			break;

		case TYPE.FLAME:
			mPicIndex++;
			if( mPicIndex >= FLAME_PIC_LIST.Count ) {
				mPicIndex = FLAME_PIC_LIST.Count - 2;
			}
			POSE.sprite = FLAME_PIC_LIST[mPicIndex];
			break;

		case TYPE.ZOMBIE:
			mPicIndex++;
			if( mPicIndex >= ZOMBIE_PIC_LIST.Count ) {
				mPicIndex = ZOMBIE_PIC_LIST.Count - 2;
			}
			POSE.sprite = ZOMBIE_PIC_LIST[mPicIndex];
			break;
		}
	}

	/// <summary>
	/// Indexes past the end are clamped to the last sprite. There is no lower clamp.
	/// </summary>
	private void SetPic(int index)
	{
		mPicIndex = index;
		switch( mType ) {
		case TYPE.PIGEON:
			if( mPicIndex >= PIGEON_PIC_LIST.Count ) {
				mPicIndex = PIGEON_PIC_LIST.Count - 1;
			}
			POSE.sprite = PIGEON_PIC_LIST[mPicIndex];
			break;

		case TYPE.SKELETON:
			if( mPicIndex >= SKELETON_PIC_LIST.Count ) {
				mPicIndex = SKELETON_PIC_LIST.Count - 1;
			}
			POSE.sprite = SKELETON_PIC_LIST[mPicIndex];
			break;

		case TYPE.FLAME:
			if( mPicIndex >= FLAME_PIC_LIST.Count ) {
				mPicIndex = FLAME_PIC_LIST.Count - 1;
			}
			POSE.sprite = FLAME_PIC_LIST[mPicIndex];
			break;

		case TYPE.ZOMBIE:
			if( mPicIndex >= ZOMBIE_PIC_LIST.Count ) {
				mPicIndex = ZOMBIE_PIC_LIST.Count - 1;
			}
			POSE.sprite = ZOMBIE_PIC_LIST[mPicIndex];
			break;
		}
	}
}
