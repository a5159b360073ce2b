/*
 * Places a shadow at x and shrinks and fades it as height y rises.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	public SpriteRenderer SPRITE;

	public void UpdateShadow(float x, float y)
	{
		MyGameobjectUtil.SetLocalPositionX(gameObject, x);
		// Only the upper end is clamped. y at half FIELD_HEIGHT gives scale 0.75 and alpha 0.2,
		// and at or above FIELD_HEIGHT it gives scale 0.5 and alpha 0.
		float ratio = y / GameConst.FIELD_HEIGHT;
		if( ratio > 1f ) {
			ratio = 1f;
		}
		float scale = 0.5f + (1f - ratio) * 0.5f;
		MyGameobjectUtil.SetLocalScaleXY(SPRITE.gameObject, scale, scale);
		Color color = SPRITE.color;
		color.a = (1f - ratio) * 0.4f;
		SPRITE.color = color;
	}
}
