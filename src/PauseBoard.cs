/*
 * Opens and closes the pause panel and passes its continue and exit buttons on to
 * BattleSceneManager; whether the panel is active is the pause state.
 */
using UnityEngine;

// ポーズ用掲示板（開いている間はバトルが止まる）
public class PauseBoard : MonoBehaviour
{
	public BattleSceneManager BATTLE_SCENE_MANAGER;
	// 開いた時に表示するパネル（再開・コンティニュー・終了ボタン）
	public GameObject BOARD;

	// 開閉（再開ボタンもこれを呼ぶ）
	public void SwitchPauseBoard()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		BOARD.SetActive(!BOARD.activeSelf);
	}

	public bool IsOpenPauseBoard()
	{
		return BOARD.activeSelf;
	}

	// コンティニューボタン：倒れたユニットを復活させて再開
	public void BtnContinue()
	{
		BATTLE_SCENE_MANAGER.DoContinue();
		// Closing comes after DoContinue, and its toggle plays the button sound for this press.
		SwitchPauseBoard();
	}

	// 終了ボタン：掲示板は開いたまま（バトルは止まったまま）シーンを閉じる
	public void BtnExit()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		BATTLE_SCENE_MANAGER.DoExit();
	}
}
