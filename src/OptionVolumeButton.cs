/*
 * A volume button on the option screen; each copy knows whether it sets BGM or sound effects and
 * which value it sets. A press plays the button sound, stores the value in the system save data,
 * applies value / 10 to AudioManager and asks the scene to redraw that row.
 */
using UnityEngine;
using UnityEngine.UI;

// オプション画面のボリュームボタン（シーンが各列の先頭を複製する）
public class OptionVolumeButton : MonoBehaviour
{
	// 列の再描画をするシーン（複製にもコピーされる）
	public OptionSceneManager SCENE_MANAGER;

	private bool mBgmFlg;
	private int mValue;

	// Runtime listeners are not copied to clones, so each button wires its own press.
	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	// 初期化
	public void InitOptionVolumeButton(bool isBgm, int value)
	{
		mBgmFlg = isBgm;
		mValue = value;
	}

	public int GetValue()
	{
		return mValue;
	}

	// ボタン画像の不透明度
	public void SetButtonOpacity(float opacity)
	{
		MyImageUtil.SetOpacity(GetComponent<Button>().image, opacity);
	}

	// 押した時: 保存データとAudioManagerに音量を設定して列を再描画
	private void OnClick()
	{
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		if (mBgmFlg)
		{
			// Only the in-memory data changes here; Global.SaveSystemSD is what writes the file.
			Global.Instance.GetSystemSD().mVolumeBgm = mValue;
			AudioManager.Instance.SetBgmVolume(mValue / 10f);
			SCENE_MANAGER.UpdateBgmVolumeButtons();
		}
		else
		{
			Global.Instance.GetSystemSD().mVolumeSe = mValue;
			AudioManager.Instance.SetSeVolume(mValue / 10f);
			SCENE_MANAGER.UpdateSeVolumeButtons();
		}
	}
}
