/*
 * Runs once at launch. It turns on fullscreen and a 60 fps target, then copies the saved sling
 * range, input direction and last selected units into shared data for both players. After starting
 * a banner ad load, it goes to the first-play tutorial if total play time is under 60 seconds, and
 * otherwise to the title.
 */
using UnityEngine;

// 起動時のシーンの管理クラス
public class PreTitleSceneManager : MonoBehaviour
{
	void Start()
	{
		// フルスクリーン
		Screen.fullScreen = true;

		// フレーム数制限
		Application.targetFrameRate = 60;

		// 最後に設定していたプレイヤーの選択ユニットを取得
		Global.Instance.GetShareData().mSlingRange1P = Global.Instance.GetSystemSD().mSlingRange;
		// Both players start with the same saved sling range and input direction.
		Global.Instance.GetShareData().mSlingRange2P = Global.Instance.GetSystemSD().mSlingRange;
		Global.Instance.GetShareData().mReverseInput1P = Global.Instance.GetSystemSD().mReverseInputFlg;
		Global.Instance.GetShareData().mReverseInput2P = Global.Instance.GetSystemSD().mReverseInputFlg;
		// true asks for player 1's last unit and false for player 2's.
		Global.Instance.GetShareData().mUnitId1P = Global.Instance.GetSystemSD().GetLastSelectUnit(true);
		Global.Instance.GetShareData().mUnitId2P = Global.Instance.GetSystemSD().GetLastSelectUnit(false);

		// 広告を読み込む
		AdMobManager.Instance.LoadBanner(true);

		// プレイ時間が1分未満の場合は操作説明用シーンへ
		if (Global.Instance.GetSystemSD().mTotalPlayTime < 60 * 1)
		{
			// Total play time is kept in seconds, the same value the options screen formats, so
			// this branch covers the first minute of play.
			UnityEngine.SceneManagement.SceneManager.LoadScene("FirstPlayScene");
		}
		else
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
		}
	}

}
