/*
 * Loops a demonstration of the sling control on first launch and lets the player pick the input
 * direction before a tutorial battle starts. Start fills in the localised labels and begins a
 * power ring drag at the unit's position. Update then runs a 1.5-second cycle: in the first half
 * the hand pulls away and the ring input grows, and in the second half the unit swings out and
 * back while the ring input returns to zero. The direction choice is kept in shared data, copied
 * into system save data and shown through button opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// 初回起動時に操作説明するシーンの管理クラス
public class FirstPlaySceneManager : MonoBehaviour
{
	// 入力間隔
	const float INPUT_MOVE_INTERVAL = 1.5f;

	// 文字列
	public BitmapFont BF_SLING_DIRECTION;
	// ユニット画像
	public Image IMG_UNIT;
	/// <summary>
	/// The charge and move sprites alternate on the unit in the two halves of the cycle, as do the
	/// two hand sprites.
	/// </summary>
	public Sprite SP_PIC_CHARGE;
	public Sprite SP_PIC_MOVE;
	// 手の画像
	public Image IMG_HAND;
	public Sprite SP_PIC_GUU;
	public Sprite SP_PIC_PAA;
	// 反転ボタン
	public Button BTN_DIRECTION_NORMAL;
	public Button BTN_DIRECTION_REVERSE;
	// 文字列
	public BitmapFont BF_GAME_START;
	// パワーリング
	public PowerRing POWER_RING;

	// 入力用
	private Vector2 mInputPos = new Vector2(0, 0);

	// 入力カウント
	private float mInputMoveCount;

	void Start()
	{
		bool isEnglish = Global.Instance.IsEnglish();

		BF_SLING_DIRECTION.UpdateString(isEnglish ? "SLING DIRECTION" : "ﾋｯﾊﾟﾙ ﾎｳｺｳｦ ｷﾒﾃﾈ");
		BF_GAME_START.UpdateString(isEnglish ? "GAME START" : "ｹﾞｰﾑｽﾀｰﾄ");

		BF_GAME_START.SetColor(ColorMaster.GetColor(ColorId.ID.BUTTON_TEXT));

		// The demo drag starts at the unit's local position; Update changes only x afterwards, so
		// y stays fixed.
		mInputPos = IMG_UNIT.transform.localPosition;
		POWER_RING.InputStart(mInputPos);

		// 反転ボタンの状態を更新
		UpdateDirectionButtons();
	}

	void Update()
	{
		// The counter counts down and wraps to the interval. It starts at 0, so the first frame
		// already wraps it to 1.5.
		mInputMoveCount -= Time.deltaTime;
		if (mInputMoveCount < 0)
		{
			mInputMoveCount = INPUT_MOVE_INTERVAL;
		}

		// 0.0f-0.5fで「ぐー」、0.5-1.0fで「ぱー」
		float ratio = 1.0f - mInputMoveCount / INPUT_MOVE_INTERVAL;
		// ratio rises from 0 to 1 over one cycle. For example, a count of 1.2 gives 0.2, the first
		// half, and a count of 0.3 gives 0.8, the second half.
		if (ratio < 0.5f)
		{
			// ユニットと手は固定
			IMG_UNIT.sprite = SP_PIC_CHARGE;
			IMG_HAND.sprite = SP_PIC_GUU;

			// sign is +1 for reversed input and -1 for normal; the ring's x below uses the same
			// rule, so the hand and the ring move to the same side.
			int sign = (Global.Instance.GetShareData().mReverseInput1P == true ? 1 : -1);

			// 手はゆっくり位置を調整
			MyGameobjectUtil.SetLocalPositionX(IMG_HAND.gameObject, (10.0f + 40.0f * (ratio * 2.0f)) * sign);

			// ユニットは半周を0.0～1.0に正規化
			ratio *= 2.0f;
		}
		else
		{
			// 手は固定
			IMG_UNIT.sprite = SP_PIC_MOVE;
			IMG_HAND.sprite = SP_PIC_PAA;

			// ユニットは半周を0.0～1.0に正規化
			ratio = (ratio - 0.5f) / 0.5f;
			// ユニットは直線移動
			MyGameobjectUtil.SetLocalPositionX(IMG_UNIT.gameObject, 30.0f * Mathf.Sin(Mathf.PI * ratio));

			// The swing peaks at 30 when ratio is 0.75, since (0.75 - 0.5) / 0.5 = 0.5 and sin(pi
			// × 0.5) = 1. Setting ratio to 0 then puts the ring drag back at its start for this
			// whole half.
			ratio = 0.0f;
		}

		// パワーリングの位置を更新
		mInputPos.x = 40.0f * ratio * (Global.Instance.GetShareData().mReverseInput1P == true ? 1 : -1);
		// In the first half ratio has been doubled, so the ring x runs out to ±40 just before the
		// pose changes.
		POWER_RING.InputMove(mInputPos);
	}

	// ゲームスタートボタン
	public void BtnGameStart()
	{
		// Player 1 is set as human and player 2 as CPU, and the play data is initialised as a
		// tutorial; BattleScene then loads straight away, with no curtain.
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GAME_START);
		
		// チュートリアルモード
		Global.Instance.GetShareData().mUnit1CpuFlg = false;
		Global.Instance.GetShareData().mUnit2CpuFlg = true;
		Global.Instance.GetPlaySD().InitPlaySaveData(GameModeId.ID.TUTORIAL);

		SceneManager.LoadScene("BattleScene");
	}

	// 方向ボタン
	public void SetDirectionFlg(bool reverseFlg)
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

		// 反転フラグを設定して保存
		Global.Instance.GetShareData().mReverseInput1P = reverseFlg;
		// Copied into system save data, which PreTitleSceneManager reads back into both players'
		// flags at the next launch.
		Global.Instance.GetSystemSD().mReverseInputFlg = Global.Instance.GetShareData().mReverseInput1P;

		UpdateDirectionButtons();
	}

	// 反転ボタンの更新
	private void UpdateDirectionButtons()
	{
		bool reverseFlg = Global.Instance.GetShareData().mReverseInput1P;
		// The selected direction button is fully opaque and the other is at half opacity.
		MyImageUtil.SetOpacity(BTN_DIRECTION_NORMAL.image, (reverseFlg ? 0.5f : 1.0f));
		MyImageUtil.SetOpacity(BTN_DIRECTION_REVERSE.image, (reverseFlg ? 1.0f : 0.5f));
	}
}
