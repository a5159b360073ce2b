/*
 * Fixes a camera's viewport to a 4:3 design aspect and moves it within bounds that widen as it
 * zooms. Awake sets the viewport rect and full zoom, and callers then use SetZoomRatio and
 * MoveCamera. The zoom margin set by SetZoomRatio is the shared state that MoveCamera uses to size
 * its travel range, so the zoom should be set before moving.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	private const float ASPECT_X = 4f;
	private const float ASPECT_Y = 3f;
	public bool POS_TOP = true;

	//設計時のカメラサイズ
	private const float EDGE_LEFT = -0.05f;
	private const float EDGE_RIGHT = 0.05f;
	private const float EDGE_BOTTOM = 0f;
	private const float EDGE_TOP = 0f;

	private const float ZOOM_RATIO_RATIO = 0.15f;
	private Camera mCamera;
	private float mZoomRatioX = ZOOM_RATIO_RATIO;
	private float mZoomRatioY = ZOOM_RATIO_RATIO;

	private void Awake()
	{
		resetAspect();
		SetZoomRatio(1f);
	}

	private void Update()
	{
	}

	//カメラサイズ調整 ratio = (0f～1f)
	public void SetZoomRatio(float ratio)
	{
		// At ratio 1 the margin is 0.15 and the orthographic size is 0.6 - 0.15 = 0.45; at ratio 0
		// the size is 0.6 and the margin is 0.
		mZoomRatioX = ratio * ZOOM_RATIO_RATIO;
		mZoomRatioY = ratio * ZOOM_RATIO_RATIO;
		if (mCamera == null){
			mCamera = GetComponent<Camera>();
		}
		if (mCamera != null){
			mCamera.orthographicSize = 0.6f - mZoomRatioY;
		}
	}

	//カメラ位置調整 posRatio = (0f～1f)
	public void MoveCamera(float posRatioX, float posRatioY)
	{
		Vector3 pos = transform.localPosition;

		//X座標
		if (posRatioX < 0f){
			posRatioX = 0f;
		}else if (posRatioX > 1f){
			posRatioX = 1f;
		}
		//左中央右の3段階どれか
		if (posRatioX < 0.2f){
			posRatioX = 0f;
		}else if (posRatioX < 0.35f){
			posRatioX = (posRatioX - 0.2f) / ZOOM_RATIO_RATIO * 0.5f;
		}else if (posRatioX > 0.8f){
			posRatioX = 1f;
		}else if (posRatioX > 0.65f){
			posRatioX = 0.5f + (posRatioX - 0.65f) / ZOOM_RATIO_RATIO * 0.5f;
		}else{
			posRatioX = 0.5f;
		}
		// With a 0.15 margin the width is 0.2 - (-0.2) = 0.4, so ratio 0.333 puts x at -0.2 + 0.4
		// * 0.333 = -0.067.
		float edgeWidth = EDGE_RIGHT + mZoomRatioX - (EDGE_LEFT - mZoomRatioX);
		pos.x = EDGE_LEFT - mZoomRatioX + edgeWidth * posRatioX;

		//Y座標
		if (posRatioY > 1f){
			// Y uses only the upper half of the input: below 0.5 sits at the bottom, and 0.75 maps
			// to 0.5, giving -0.15 + 0.3 * 0.5 = 0 at full zoom.
			posRatioY = 1f;
		}else if (posRatioY < 0.5f){
			posRatioY = 0f;
		}else{
			posRatioY = (posRatioY - 0.5f) * 2f;
		}
		float edgeHeight = mZoomRatioY - (EDGE_BOTTOM - mZoomRatioY);
		pos.y = EDGE_BOTTOM - mZoomRatioY + edgeHeight * posRatioY;

		transform.localPosition = pos;
	}

	//--------------------------------
	// カメラ関連の設定メソッド
	//--------------------------------
	//アスペクト比を調整
	private void resetAspect()
	{
		if (mCamera == null){
			mCamera = GetComponent<Camera>();
		}
		if (mCamera != null){
			mCamera.rect = calcAspect(ASPECT_X, ASPECT_Y);
		}
	}

	//アスペクト比から描画位置(0～1)を計算
	private Rect calcAspect(float width, float height)
	{
		float baseAspect = width / height;
		float displayAspect = (float)Screen.width / Screen.height;
		// On a 16:9 screen the ratio is 1.778 / 1.333 = 1.333, which becomes the rect height; the
		// rect starts at y 0.5 when POS_TOP is set, or ends at 0.5 otherwise.
		float baseDisplayRatio = displayAspect / baseAspect;
		//描画位置
		var r = new Rect(0f, 0f, 1f, 1f);
		if (POS_TOP){
			r.x = 0;
			r.y = 0.5f;
			r.width = 1f;
			r.height = baseDisplayRatio;
		}else{
			r.x = 0;
			r.y = 0.5f - baseDisplayRatio;
			r.width = 1f;
			r.height = baseDisplayRatio;
		}
		return r;
	}
}
