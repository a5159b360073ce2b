/*
 * Runs the play scene. SubAwake reads the saved play mode and chooses a single-camera layout or a
 * split twin-camera layout, then shows, hides and places the HUD pieces to match before it
 * initialises the score board and the world. Each frame SubUpdate advances the world and moves the
 * cameras to the units' position ratios. The touch handlers send input to one of two power rings
 * by screen half and pass the ring's angle and power on to the world. The update and touch
 * handlers all return early while either pause board is open, and DoExit picks its target scene
 * from the adjusted mode.
 */
using UnityEngine;
using UnityEngine.UI;

// テストプレイ用シーンの管理クラス
public class BattleSceneManager : BaseSceneManager
{
	// カーテン
	public SceneChangeCurtain CURTAIN;

	// デバッグ表示パネル
	public DebugPanel DEBUG_PANEL;

	// メインカメラ
	public MainCamera CAMERA1;
	/// <summary>
	/// Active only in twin-camera mode; SubUpdate tests this object's activeInHierarchy rather than
	/// mTwinCamera to pick the camera path.
	/// </summary>
	public MainCamera CAMERA2;

	// ワールドマネージャー
	public WorldManager WORLD_MANAGER;
	// チュートリアル掲示板 
	public TutorialBoard TUTORIAL_BOARD;
	// スコア表示掲示板
	public ScoreBoard SCORE_BOARD;
	// ワールドHUD
	public WorldHud WORLD_HUD1;
	/// <summary>
	/// The second HUD and pause board exist for player 2 and are shown only in twin-camera mode.
	/// </summary>
	public WorldHud WORLD_HUD2;
	// ポーズ用掲示板
	public PauseBoard PAUSE_BOARD1;
	public PauseBoard PAUSE_BOARD2;
	// パワー表示用リング
	public PowerRing POWER_RING1;
	public PowerRing POWER_RING2;
	// 色用マスク
	public Image IMG_TOP_MASK;
	/// <summary>
	/// Only the top and bottom masks get theme colours; the four side masks copy them in SubAwake.
	/// </summary>
	public Image IMG_BOTTOM_MASK;
	public Image IMG_LEFT_TOP_MASK;
	public Image IMG_LEFT_BOTTOM_MASK;
	public Image IMG_RIGHT_TOP_MASK;
	public Image IMG_RIGHT_BOTTOM_MASK;

	// ゲームモード ID
	private GameModeId.ID mGameMode;

	// ツインカメラフラグ
	private bool mTwinCamera;

	// サブ初期化
	protected override void SubAwake()
	{
		base.SubAwake();

		// Because VS is rewritten just below, the theme colours, tutorial board, score board,
		// world and DoExit all treat a VS game as TUTORIAL, so leaving a VS game goes to
		// TitleScene.
		mGameMode = Global.Instance.GetPlaySD().GetGameMode();

		// VSモードはチュートリアルモードで初期化
		if (mGameMode == GameModeId.ID.VS)
		{
			// From here on mGameMode is never VS; only the twin camera check below reads the play
			// data's own mode.
			mGameMode = GameModeId.ID.TUTORIAL;
		}

		// 色設定
		IMG_TOP_MASK.color = ColorMaster.GetThemeColor(mGameMode, true);
		IMG_BOTTOM_MASK.color = ColorMaster.GetThemeColor(mGameMode, false);
		IMG_LEFT_TOP_MASK.color = IMG_TOP_MASK.color;
		IMG_LEFT_BOTTOM_MASK.color = IMG_BOTTOM_MASK.color;
		IMG_RIGHT_TOP_MASK.color = IMG_TOP_MASK.color;
		IMG_RIGHT_BOTTOM_MASK.color = IMG_BOTTOM_MASK.color;

		// ツインカメラフラグを判定
		mTwinCamera = (Global.Instance.GetPlaySD().GetGameMode() == GameModeId.ID.VS && Global.Instance.GetShareData().mUnit2CpuFlg == false);

		// オブジェクトを有効・無効化
		CAMERA2.gameObject.SetActive(mTwinCamera);

		// Twin mode rolls camera 1 by 180 degrees about Z, and single mode resets it to 0.
		MyGameobjectUtil.SetLocalEulerZ(CAMERA1.gameObject, (mTwinCamera ? 180 : 0));

		// Hiding the score board in twin mode also stops its per-frame update, since SubUpdate
		// only updates it while it is active.
		SCORE_BOARD.gameObject.SetActive(!mTwinCamera);
		WORLD_HUD2.gameObject.SetActive(mTwinCamera);
		PAUSE_BOARD2.gameObject.SetActive(mTwinCamera);

		// These are local Y offsets: the HUD and pause board 1 move from 60 to -60, and the bottom
		// mask from 0 to -120, when the screen is split.
		MyGameobjectUtil.SetLocalPositionY(WORLD_HUD1.gameObject, (mTwinCamera ? -60 : 60));
		MyGameobjectUtil.SetLocalPositionY(PAUSE_BOARD1.gameObject, (mTwinCamera ? -60 : 60));
		MyGameobjectUtil.SetLocalPositionY(IMG_BOTTOM_MASK.gameObject, (mTwinCamera ? -120 : 0));

		// Uses the adjusted mode, so the tutorial board also shows for a VS game.
		TUTORIAL_BOARD.gameObject.SetActive(mGameMode == GameModeId.ID.TUTORIAL);

		// クラスを初期化
		SCORE_BOARD.InitScoreBoard(mGameMode, mTwinCamera);
		// ゲームモードとゲームモードによって使用するキャラのIDを渡す
		WORLD_MANAGER.InitWorld(mGameMode, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetShareData().mUnitId2P);

		// デバッグ以外はパネル非表示
		DEBUG_PANEL.gameObject.SetActive(Global.Instance.IsDebug());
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

		// ポーズ中は処理しない
		if (IsPausing() == true)
		{
			return;
		}

		// ワールドを更新
		WORLD_MANAGER.UpdateWorld(deltaTime);

		// カメラ更新
		if (CAMERA2.gameObject.activeInHierarchy == true)
		{
			// ツインカメラの場合は座標を反転
			CAMERA1.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(1), WORLD_MANAGER.GetUnitPosRatioY(1));
			// In twin mode camera 1, which is rolled 180 degrees, follows unit 1 and camera 2
			// follows unit 0.
			CAMERA2.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(0), WORLD_MANAGER.GetUnitPosRatioY(0));
		}
		else
		{
			// A single camera follows only unit 0.
			CAMERA1.MoveCamera(WORLD_MANAGER.GetUnitPosRatioX(0), WORLD_MANAGER.GetUnitPosRatioY(0));
		}

		// スコア掲示板表示中のみ更新
		if (SCORE_BOARD.gameObject.activeInHierarchy == true)
		{
			// Never runs in twin mode, because the board is hidden there.
			SCORE_BOARD.UpdateScoreBoard(deltaTime);
		}
	}

	protected override void SubUpdateBySec()
	{
		// The per-second world step is skipped while paused, the same as the per-frame one.
		base.SubUpdateBySec();

		// ポーズ中は処理しない
		if (IsPausing() == true)
		{
			return;
		}

		// ワールドを更新
		WORLD_MANAGER.UpdateWorldBySec();
	}

	// バックキーのアクション
	protected override void SubBackKeyAction()
	{
		// ポーズボードの開閉
		PAUSE_BOARD1.SwitchPauseBoard();
	}

	// タッチ開始
	public void TouchBegan(Vector2 pos)
	{
		// ポーズ中は処理しない
		if (IsPausing() == true)
		{
			return;
		}

		// 画面下が1P、画面上が2P
		if (mTwinCamera == false || pos.y < 0)
		{
			// In single mode every touch goes to ring 1 and unit 0; in twin mode a touch at y =
			// -30 goes to ring 1, and one at y = 30 goes to ring 2 and unit 1. The choice is made
			// on each event from the current position, not from where the touch began.
			POWER_RING1.InputStart(pos);
		}
		else
		{
			POWER_RING2.InputStart(pos);
		}
	}

	// タッチ中
	public void TouchMove(Vector2 pos)
	{
		// ポーズ中は処理しない
		if (IsPausing() == true)
		{
			return;
		}

		// 画面下が1P、画面上が2P
		if (mTwinCamera == false || pos.y < 0)
		{
			POWER_RING1.InputMove(pos);
			// Unit index 0 pairs with ring 1. The world gets the angle and power the ring has just
			// computed from this move.
			WORLD_MANAGER.InputMoveForUnit(0, POWER_RING1.GetInputDeg(), POWER_RING1.GetInputPower());
		}
		else
		{
			POWER_RING2.InputMove(pos);
			WORLD_MANAGER.InputMoveForUnit(1, POWER_RING2.GetInputDeg(), POWER_RING2.GetInputPower());
		}
	}

	// タッチ終了
	public void TouchEnd(Vector2 pos)
	{
		// ポーズ中は処理しない
		if (IsPausing() == true)
		{
			return;
		}

		// 画面下が1P、画面上が2P
		if (mTwinCamera == false || pos.y < 0)
		{
			POWER_RING1.InputEnd(pos);
			// On release the ring's last angle and power are handed to the world as the finished
			// input for that unit.
			WORLD_MANAGER.InputFinishForUnit(0, POWER_RING1.GetInputDeg(), POWER_RING1.GetInputPower());
		}
		else
		{
			POWER_RING2.InputEnd(pos);
			WORLD_MANAGER.InputFinishForUnit(1, POWER_RING2.GetInputDeg(), POWER_RING2.GetInputPower());
		}
	}

	// コンティニューボタン
	public void DoContinue()
	{
		// ワールドを復活させる
		WORLD_MANAGER.DoContinue();
	}

	// 終了ボタン
	public void DoExit()
	{
		// The BGM stops before the curtain starts to close.
		AudioManager.Instance.StopBgm();

		// チュートリアルは初期のタイトルへ
		if (mGameMode == GameModeId.ID.TUTORIAL)
		{
			// TUTORIAL, which includes a VS game after SubAwake, returns to TitleScene; every
			// other mode goes to SelectScene.
			CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "TitleScene");
		}
		else
		{
			CURTAIN.CloseCurtain(false, Global.Instance.GetShareData().mUnitId1P, Global.Instance.GetSystemSD().mTotalPlayTime, "SelectScene");
		}
	}

	// ポーズ中かどうかを取得する
	private bool IsPausing()
	{
		// Either open board counts as a pause, so the touch and update handlers stop even though
		// board 2 is shown only in twin mode.
		return (PAUSE_BOARD1.IsOpenPauseBoard() == true || PAUSE_BOARD2.IsOpenPauseBoard() == true);
	}
}
