/*
 * Shows the ranking screen for the mode stored in shared data. It colours the background and
 * initialises the board as an arcade or endless ranking. The back button and the back key both
 * play a sound and close the curtain toward the select scene.
 */
using UnityEngine;
using UnityEngine.UI;

// ランキングシーンの管理クラス
public class RankingSceneManager : BaseSceneManager
{
	// カーテン
	public SceneChangeCurtain CURTAIN;

	// 背景画像
	public Image IMG_BACKGROUND;
	// ランキング掲示板
	public RankingBoard RANKING_BOARD;

	// サブ初期化
	protected override void SubAwake()
	{
		base.SubAwake();

		IMG_BACKGROUND.color = ColorMaster.GetThemeColor(Global.Instance.GetShareData().mGameMode, true);

		// Only ARCADE and ENDLESS initialise the board; any other mode leaves it as placed in the
		// scene.
		switch (Global.Instance.GetShareData().mGameMode)
		{
			case GameModeId.ID.ARCADE:
				RANKING_BOARD.InitArcadeRankingBoard();
				break;
			case GameModeId.ID.ENDLESS:
				RANKING_BOARD.InitEndlessRankingBoard();
				break;
		}
	}

	// サブスタート
	protected override void SubStart()
	{
		base.SubStart();
		
		// カーテンを開く
		CURTAIN.OpenCurtain();
	}

	// サブ更新
	protected override void SubUpdate(float deltaTime)
	{
		base.SubUpdate(deltaTime);
	}

	// バックキーのアクション
	protected override void SubBackKeyAction()
	{
		BtnBack();
	}

	// 戻るボタン
	public void BtnBack()
	{
		// The back key reaches here through SubBackKeyAction, so both routes play the button
		// sound.
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

		// ゲーム選択シーンへ
		CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene");
	}
}
