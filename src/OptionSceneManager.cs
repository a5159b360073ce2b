/*
 * Builds the options screen. SubAwake sets the background colour and localised labels, clones the
 * first BGM and SE volume buttons into rows valued 1 to 10, fills in the credits and play time,
 * then dims every button above the saved volumes. SubUpdateBySec refreshes the play time each
 * second. The public volume refresh methods reread the volumes from system save data, and the back
 * button saves that data before the curtain returns to the title. The remaining buttons each open
 * a fixed external page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// オプションシーンの管理クラス
public class OptionSceneManager : BaseSceneManager
{
	// ボタン座標の間隔
	const float BTN_POS_X_INTERVAL = 7.0f;
	// ボタンの非有効時の不透明度
	const float BTN_DISABLE_OPACITY = 0.25f;

	// カーテン
	public SceneChangeCurtain CURTAIN;

	// 背景画像
	public Image IMG_BACKGROUND;
	// スクロールビュー
	public ScrollRect SCROLL_VIEW;

	// 文字列
	public BitmapFont BF_LABEL_VOLUME;
	public BitmapFont BF_LABEL_BGM;
	public BitmapFont BF_LABEL_SE;
	/// <summary>
	/// Only the first element of each list needs to be set up; SubAwake reads index 0 and appends
	/// nine clones, so an empty list throws.
	/// </summary>
	public List<OptionVolumeButton> LIST_BGM_BTN;
	public List<OptionVolumeButton> LIST_SE_BTN;

	// 文字列
	public BitmapFont BF_LABEL_STORE;
	// ストアボタン
	public Button BTN_GO_STORE;
	public BitmapFont BF_BTN_LBL_STORE;
	public BitmapFont BF_STORE_INFO;

	// 文字列
	public BitmapFont BF_LABEL_FEEDBACK;
	public BitmapFont BF_BTN_LBL_FB_REVIEW;
	public BitmapFont BF_BTN_LBL_FB_TWITTER;
	public BitmapFont BF_FEEDBACK_MESSAGE;

	// 文字列
	public BitmapFont BF_LABEL_TIME;
	// プレイ時間
	public BitmapFont BF_PLAY_TIME;

	// 文字列
	public BitmapFont BF_LABEL_CREDIT;
	// もっと遊ぶボタン
	public BitmapFont BF_BTN_LBL_MORE_GAMES;
	// プライバシーポリシーボタン
	public BitmapFont BF_BTN_LBL_PRIVACY_POLICY;
	// クレジット
	public Text TXT_CREDIT;

	// サブ初期化
	protected override void SubAwake()
	{
		base.SubAwake();

		// The background always takes the arcade theme colour, whatever the current mode.
		IMG_BACKGROUND.color = ColorMaster.GetThemeColor(GameModeId.ID.ARCADE, true);

		// ローカライズ
		bool isEnglish = Global.Instance.IsEnglish();

		BF_LABEL_VOLUME.UpdateString(isEnglish ? "VOLUME" : "ﾎﾞﾘｭｰﾑ");
		BF_LABEL_BGM.UpdateString("BGM");
		BF_LABEL_SE.UpdateString("SE");

		BF_LABEL_STORE.UpdateString(isEnglish ? "CHECK FULL VERSION" : "ｶﾝｾﾞﾝﾊﾞﾝｦ ﾁｪｯｸ");
		BF_BTN_LBL_STORE.UpdateString(isEnglish ? "STORE" : "ｽﾄｱ ﾍ GO");
		BF_STORE_INFO.UpdateString(isEnglish ? "ADD 2P BATTLE. ADD UNIT. ETC" : "ｺｳｺｸ ﾅｼ. 2Pﾀｲｾﾝﾔ ｷｬﾗｶﾞ ﾌｴﾏｽ");

		BF_BTN_LBL_STORE.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));

		BF_LABEL_FEEDBACK.UpdateString(isEnglish ? "FEEDBACK TO DEVELOPER" : "ｻｸｼｬｦ ｵｳｴﾝｽﾙ");
		BF_BTN_LBL_FB_REVIEW.UpdateString(isEnglish ? "REVIEW" : "ﾚﾋﾞｭｰ");
		BF_BTN_LBL_FB_TWITTER.UpdateString("TWITTER");
		BF_FEEDBACK_MESSAGE.UpdateString(isEnglish ? "TELL ME WHAT YOU THINK" : "ﾜﾀｼ ﾎﾒﾗﾚﾃ ﾉﾋﾞﾙﾀｲﾌﾟ ﾃﾞｽ");

		BF_BTN_LBL_FB_REVIEW.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));
		BF_BTN_LBL_FB_TWITTER.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));

		BF_LABEL_TIME.UpdateString(isEnglish ? "TOTAL PLAY TIME" : "ﾌﾟﾚｰ ｼﾞｶﾝ");

		BF_LABEL_CREDIT.UpdateString(isEnglish ? "CREDITS" : "ｸﾚｼﾞｯﾄ");
		BF_BTN_LBL_MORE_GAMES.UpdateString(isEnglish ? "SAMPLEDEV'S GAMES" : "ｻｸｼｬﾉ ﾎｶﾉ ｹﾞｰﾑ");
		BF_BTN_LBL_PRIVACY_POLICY.UpdateString(isEnglish ? "PRIVACY POLICY" : "ﾌﾟﾗｲﾊﾞｼｰﾎﾟﾘｼｰ");

		BF_BTN_LBL_MORE_GAMES.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));
		BF_BTN_LBL_PRIVACY_POLICY.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));

		// ボリュームボタンを複製
		OptionVolumeButton bgmButton = LIST_BGM_BTN[0];
		// Clones take the values 2 to 10 and sit BTN_POS_X_INTERVAL × (i - 1) to the right of the
		// template, so value 10 sits 63 units right. The template is initialised as value 1 only
		// after the loop.
		for (int i = 2; i <= 10; i++)
		{
			GameObject btnBgm = Instantiate(bgmButton.gameObject, Vector3.zero, Quaternion.identity);
			// SetParent keeps the world transform by default, so the local position and scale are
			// set again afterwards.
			btnBgm.transform.SetParent(bgmButton.transform.parent);
			MyGameobjectUtil.SetLocalPositionXY(btnBgm, bgmButton.transform.localPosition.x + BTN_POS_X_INTERVAL * (i - 1), bgmButton.transform.localPosition.y);
			MyGameobjectUtil.SetLocalScaleXY(btnBgm, 1.0f, 1.0f);

			OptionVolumeButton bgmInst = btnBgm.GetComponent<OptionVolumeButton>();
			// BGM buttons are initialised with true and SE buttons with false.
			bgmInst.InitOptionVolumeButton(true, i);
			LIST_BGM_BTN.Add(bgmInst);
		}
		bgmButton.InitOptionVolumeButton(true, 1);

		OptionVolumeButton seButton = LIST_SE_BTN[0];
		for (int i = 2; i <= 10; i++)
		{
			GameObject btnSe = Instantiate(seButton.gameObject, Vector3.zero, Quaternion.identity);
			btnSe.transform.SetParent(seButton.transform.parent);
			MyGameobjectUtil.SetLocalPositionXY(btnSe, seButton.transform.localPosition.x + BTN_POS_X_INTERVAL * (i - 1), seButton.transform.localPosition.y);
			MyGameobjectUtil.SetLocalScaleXY(btnSe, 1.0f, 1.0f);

			OptionVolumeButton seInst = btnSe.GetComponent<OptionVolumeButton>();
			seInst.InitOptionVolumeButton(false, i);
			LIST_SE_BTN.Add(seInst);
		}
		seButton.InitOptionVolumeButton(false, 1);

		// Fills in the play time at once instead of waiting for the first per-second tick.
		UpdatePlayTime();
		UpdateCreditText();

		// ボリュームの状態を反映
		UpdateBgmVolumeButtons();
		UpdateSeVolumeButtons();
	}

	// サブスタート
	protected override void SubStart()
	{
		base.SubStart();

		// A normalised vertical position of 1 scrolls the view to the top.
		SCROLL_VIEW.verticalNormalizedPosition = 1.0f;

		// カーテンを開く
		CURTAIN.OpenCurtain();
	}

	// サブ更新
	protected override void SubUpdate(float deltaTime)
	{
		base.SubUpdate(deltaTime);
	}

	protected override void SubUpdateBySec()
	{
		base.SubUpdateBySec();
		// Play time is redrawn once a second from system save data.
		UpdatePlayTime();
	}

	// バックキーのアクション
	protected override void SubBackKeyAction()
	{
		BtnBack();
	}

	/// <summary>
	/// Buttons whose value is at or below the saved BGM volume are opaque and the rest are at 0.25.
	/// For example, volume 3 lights buttons 1 to 3 and dims 4 to 10, and volume 0 dims them all.
	/// </summary>
	public void UpdateBgmVolumeButtons()
	{
		for (int i = 0; i < LIST_BGM_BTN.Count; i++)
		{
			LIST_BGM_BTN[i].SetButtonOpacity(LIST_BGM_BTN[i].GetValue() <= Global.Instance.GetSystemSD().mVolumeBgm ? 1.0f : BTN_DISABLE_OPACITY);
		}
	}

	/// <summary>
	/// Uses the same rule as the BGM row, against the saved SE volume.
	/// </summary>
	public void UpdateSeVolumeButtons()
	{
		for (int i = 0; i < LIST_SE_BTN.Count; i++)
		{
			LIST_SE_BTN[i].SetButtonOpacity(LIST_SE_BTN[i].GetValue() <= Global.Instance.GetSystemSD().mVolumeSe ? 1.0f : BTN_DISABLE_OPACITY);
		}
	}

	// 戻るボタン
	public void BtnBack()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		// System save data is written before the scene is left.
		Global.Instance.SaveSystemSD();

		// 初期シーンへ
		CURTAIN.CloseCurtain(true, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "TitleScene");
	}

	// ストアボタン
	public void BtnStore()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		// Each link button plays the button sound and then passes a fixed address to
		// Application.OpenURL; none of them changes any saved state.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.slingfighter");
	}

	// もっと遊ぶボタン
	public void BtnMoreGame()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void BtnPrivacyPolicy()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		Application.OpenURL("http://sampledev.example/privacypolicy.html");
	}

	// レビューワンクリックボタン
	public void BtnReview()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.slingfighterlite");
	}

	// Twitterボタン
	public void BtnTwitter()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		Application.OpenURL("https://twitter.com/sampledev");
	}

	// プレイ時間の更新
	private void UpdatePlayTime()
	{
		int playTime = Global.Instance.GetSystemSD().mTotalPlayTime;

		// The total is in seconds. For example, 3725 shows as 01:02:05; hours are not capped, so
		// 100 hours or more prints three digits.
		string txt = string.Format("{0:D2}:{1:D2}:{2:D2}", (playTime / 60 / 60), (playTime / 60) % 60, playTime % 60);

		BF_PLAY_TIME.UpdateString(txt);
	}

	// クレジットテキストの更新
	private void UpdateCreditText()
	{
		// The credits are fixed English or Japanese text with CRLF line breaks, chosen once in
		// SubAwake.
		bool isEnglish = Global.Instance.IsEnglish();
		if (isEnglish == true)
		{
			TXT_CREDIT.text = "SE,BGM : Composer One\r\n" +
							"sound-one.example/\r\n" +
			                  "\r\n" +
			                  "BGM : Composer Two\r\n" +
			                  "sound-two.example/\r\n" +
			                  "\r\n" +
			                  "SE : Composer Three\r\n" +
			                  "sound-three.example/\r\n" +
			                  "\r\n" +
			                  "Translation：sampletranslator\r\n" +
			                  "twitter.com/sampletranslator\r\n" +
			                  "\r\n" +
			                  "Development：sampledev\r\n" +
			                  "twitter.com/sampledev\r\n";
		}
		else
		{
			TXT_CREDIT.text = "効果音、BGM：Composer One様\r\n" +
							  "sound-one.example/\r\n" +
			                  "\r\n" +
			                  "BGM：Composer Two様\r\n" +
			                  "sound-two.example/\r\n" +
			                  "\r\n" +
			                  "効果音：Composer Three様\r\n" +
			                  "sound-three.example/\r\n" +
			                  "\r\n" +
			                  "英訳：sampletranslator様\r\n" +
			                  "twitter.com/sampletranslator\r\n" +
			                  "\r\n" +
			                  "開発：sampledev\r\n" +
			                  "twitter.com/sampledev\r\n";
		}
	}
}
