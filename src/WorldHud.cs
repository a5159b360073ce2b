using UnityEngine;

// ユニット1体分のHUD（名前・体力・コンボ）
public class WorldHud : MonoBehaviour
{
	public BitmapFont BF_NAME;
	public BitmapFont BF_LIFE;
	public BitmapFont BF_COMBO;

	// 表示するユニットを設定
	public void InitWorldHud(UnitId.ID unitId)
	{
		UnitParamData param = UnitParamMaster.GetParam(unitId);
		BF_NAME.UpdateString(Global.Instance.IsEnglish() ? param.mNameEng : param.mNameJpn);
	}

	// 体力とコンボを表示
	public void UpdateWorldHud(int life, int maxLife, int combo)
	{
		BF_LIFE.UpdateString("HP " + life + "/" + maxLife);
		// No combo shows an empty line.
		BF_COMBO.UpdateString(combo > 0 ? combo + " COMBO" : "");
	}
}
