using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// シーン切り替え時のカーテン
public class SceneChangeCurtain : MonoBehaviour
{
	// 開閉にかかる時間
	const float CURTAIN_TIME = 0.5f;

	// 幕
	public Image IMG_CURTAIN;
	// ユニット絵
	public Image IMG_UNIT;
	// プレイ時間
	public BitmapFont BF_TIME;

	private bool mOpenFlg;
	private bool mCloseFlg;
	private float mTime;
	private string mToSceneName;

	// 開く（シーン開始時）
	public void OpenCurtain()
	{
		IMG_UNIT.gameObject.SetActive(false);
		BF_TIME.gameObject.SetActive(false);
		mOpenFlg = true;
		mCloseFlg = false;
		mTime = 0f;
		MyImageUtil.SetOpacity(IMG_CURTAIN, 1.0f);
	}

	// 閉じて、閉じ終わったらシーンを読み込む
	public void CloseCurtain(bool isArcade, UnitId.ID unitId, int time, string toSceneName)
	{
		gameObject.SetActive(true);
		mOpenFlg = false;
		mCloseFlg = true;
		mTime = 0f;
		mToSceneName = toSceneName;

		// テーマ色の幕
		IMG_CURTAIN.color = ColorMaster.GetColor(isArcade ? ColorId.ID.THEME_COLOR_ARCADE : ColorId.ID.THEME_COLOR_OTHER);
		MyImageUtil.SetOpacity(IMG_CURTAIN, 0.0f);

		// ユニット絵
		IMG_UNIT.sprite = Resources.LoadAll<Sprite>("Sprites/unit_pose")[UnitParamMaster.GetParam(unitId).mFaceIndex];
		IMG_UNIT.gameObject.SetActive(true);

		// プレイ時間（オプション画面と同じ書式）
		BF_TIME.UpdateString(string.Format("{0:D2}:{1:D2}:{2:D2}", (time / 60 / 60), (time / 60) % 60, time % 60));
		BF_TIME.gameObject.SetActive(true);
	}

	void Update()
	{
		if (!mOpenFlg && !mCloseFlg) { return; }

		mTime += Time.deltaTime;
		float ratio = Mathf.Clamp01(mTime / CURTAIN_TIME);
		MyImageUtil.SetOpacity(IMG_CURTAIN, mOpenFlg ? 1.0f - ratio : ratio);
		if (ratio < 1.0f) { return; }

		if (mOpenFlg)
		{
			// 開き終わったら隠す
			mOpenFlg = false;
			gameObject.SetActive(false);
		}
		else
		{
			mCloseFlg = false;
			SceneManager.LoadScene(mToSceneName);
		}
	}
}
