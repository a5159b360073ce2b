/*
 * Plays a short sprite-sheet hit effect and then deactivates itself. PlayEffect activates the
 * object, sets flip and an optional colour, and shows the first frame. Update advances one frame
 * every 0.08 s. When GetPicIndex returns -1, GetSprite yields null and ChangePic hides the object,
 * which ends playback. The sprite sheet is loaded once into a static array shared by every
 * instance.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	private static Sprite[] mSpriteArray = null;

	private SpriteRenderer mSpriteRenderer;

	private EffectId.ID mEffectId = EffectId.ID.SLASH;
	private int mCount = 0;
	private float mWaitTime = 0f;
	
	/// 更新.
	void Update()
	{
		UpdateEffect(Time.deltaTime);
	}

	public void PlayEffect(EffectId.ID id, ColorId.ID color = ColorId.ID.ZERO, bool leftFlg = false)
	{
		gameObject.SetActive( true );
		mEffectId = id;
		mCount = 0;
		mWaitTime = GetAnimationInterval(id);
		if( mSpriteRenderer == null ) {
			mSpriteRenderer = GetComponent<SpriteRenderer>();
		}
		if( mSpriteRenderer != null ) {
			mSpriteRenderer.flipX = leftFlg;
			// ZERO leaves the renderer's current colour unchanged.
			if( color != ColorId.ID.ZERO ) {
				mSpriteRenderer.color = ColorMaster.GetColor(color);
			}
		}
		ChangePic(GetPicIndex(id, 0));
	}

	private void UpdateEffect(float deltaTime)
	{
		if( gameObject.activeInHierarchy == false ) {
			return;
		}
		// A non-positive wait means nothing is playing.
		if( mWaitTime <= 0f ) {
			return;
		}
		mWaitTime -= deltaTime;
		if( mWaitTime > 0f ) {
			return;
		}
		mCount++;
		ChangePic(GetPicIndex(mEffectId, mCount));
		mWaitTime = GetAnimationInterval(mEffectId);
	}

	private static Sprite GetSprite(int index)
	{
		if( index < 0 ) {
			return null;
		}
		if( mSpriteArray == null ) {
			// Loaded lazily on the first request and kept for all instances.
			mSpriteArray = Resources.LoadAll<Sprite>("Sprites/effect");
		}
		if( index < mSpriteArray.Length ) {
			return mSpriteArray[index];
		}
		return null;
	}

	/// <summary>
	/// Each id uses three consecutive sheet slots: SLASH 0 to 2, STING 3 to 5, PUNCH 6 to 8. The
	/// fourth step (count 3) returns -1 and ends the effect. An id not listed here ends it on the
	/// very first frame.
	/// </summary>
	private int GetPicIndex(EffectId.ID id, int count)
	{
		if( count < 0 ) {
			return -1;
		}
		switch( id ) {
		case EffectId.ID.SLASH:
			if( count < 3 ) {
				return count;
			}
			break;

		case EffectId.ID.STING:
			if( count < 3 ) {
				return 3 + count;
			}
			break;

		case EffectId.ID.PUNCH:
			if( count < 3 ) {
				return 6 + count;
			}
			break;
		}
		return -1;
	}

	private void ChangePic(int index)
	{
		Sprite sprite = GetSprite(index);
		if( sprite == null ) {
			gameObject.SetActive(false);
		}
		else {
			if( mSpriteRenderer == null ) {
				mSpriteRenderer = GetComponent<SpriteRenderer>();
			}
			if( mSpriteRenderer != null ) {
				mSpriteRenderer.sprite = sprite;
			}
		}
	}

	private float GetAnimationInterval(EffectId.ID id)
	{
		return 0.08f;
	}
}
