using UnityEngine;

// スコア表示掲示板（ゲームモードと経過時間）
public class ScoreBoard : MonoBehaviour
{
	public BitmapFont BF_MODE;
	public BitmapFont BF_TIME;

	private float mTime;

	// 初期化（ツインカメラ時は掲示板ごと非表示なので表示は変えない）
	public void InitScoreBoard(GameModeId.ID mode, bool twinCamera)
	{
		mTime = 0.0f;
		BF_MODE.UpdateString(mode.ToString());
		UpdateScoreBoard(0.0f);
	}

	// 経過時間を進めて表示
	public void UpdateScoreBoard(float deltaTime)
	{
		mTime += deltaTime;
		int sec = Mathf.FloorToInt(mTime);
		BF_TIME.UpdateString(string.Format("TIME {0:00}:{1:00}", sec / 60, sec % 60));
	}
}
