/*
 * Shows where a drag started and where the finger is now, and turns the drag into a direction and
 * a power from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

// ドラッグの向きと強さを示すリング（座標は入力パネル上、中央が0,0）
public class PowerRing : MonoBehaviour
{
	// Drag length that gives full power, in canvas units.
	private const float RING_LENGTH = 40.0f;

	// リング（ドラッグ開始位置）
	public Image IMG_RING;
	// つまみ（指の位置）
	public Image IMG_KNOB;

	private Vector2 mStartPos;
	private Vector2 mNowPos;

	// 入力開始
	public void InputStart(Vector2 pos)
	{
		mStartPos = pos;
		mNowPos = pos;
		IMG_RING.transform.localPosition = pos;
		IMG_KNOB.transform.localPosition = pos;
		IMG_RING.gameObject.SetActive(true);
		IMG_KNOB.gameObject.SetActive(true);
	}

	// 入力中
	public void InputMove(Vector2 pos)
	{
		mNowPos = pos;
		IMG_KNOB.transform.localPosition = pos;
	}

	// 入力終了
	public void InputEnd(Vector2 pos)
	{
		mNowPos = pos;
		IMG_RING.gameObject.SetActive(false);
		IMG_KNOB.gameObject.SetActive(false);
	}

	// 開始位置から見たドラッグの向き（度、0が右、90が上）
	public float GetInputDeg()
	{
		Vector2 diff = mNowPos - mStartPos;
		// Example: a drag of (20, 20) gives 45 degrees, and a drag with no movement gives Atan2(0,
		// 0) = 0.
		return Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
	}

	// ドラッグの強さ（0～1）
	public float GetInputPower()
	{
		// Example: that (20, 20) drag is about 28.3 long, giving 28.3 / 40 ≈ 0.71; any drag of 40
		// or more gives 1.
		return Mathf.Min(1.0f, (mNowPos - mStartPos).magnitude / RING_LENGTH);
	}
}
