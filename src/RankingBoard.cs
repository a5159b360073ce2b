/*
 * Fills the rank, name and score columns from one of the two saved rankings, showing names in the
 * system language.
 */
using UnityEngine;
using System.Collections.Generic;

// ランキング掲示板: 順位・ユニット名・記録の列
public class RankingBoard : MonoBehaviour
{
	// 各列の文字列（GameConst.MAX_RANKING_SAVE_NUM行）
	public List<BitmapFont> LIST_BF_RANK;
	public List<BitmapFont> LIST_BF_NAME;
	public List<BitmapFont> LIST_BF_SCORE;

	// アーケードのランキング（スコア）
	public void InitArcadeRankingBoard()
	{
		InitRankingBoard(Global.Instance.GetRankingSD().mArcadeRanking);
	}

	// エンドレスのランキング（ウェーブ数）
	public void InitEndlessRankingBoard()
	{
		InitRankingBoard(Global.Instance.GetRankingSD().mEndlessRanking);
	}

	// Places with no entry keep their rank and leave the name and score empty.
	private void InitRankingBoard(List<RankingSaveData.Entry> ranking)
	{
		bool isEnglish = Global.Instance.IsEnglish();
		// Loops MAX_RANKING_SAVE_NUM times, so each of the three lists needs at least that many
		// entries; ranking entries past that count are not shown.
		for (int i = 0; i < GameConst.MAX_RANKING_SAVE_NUM; i++)
		{
			LIST_BF_RANK[i].UpdateString((i + 1).ToString());
			if (i < ranking.Count)
			{
				// The saved unit id is cast back to UnitId.ID to look up the unit's name.
				UnitParamData param = UnitParamMaster.GetParam((UnitId.ID)ranking[i].mUnitId);
				LIST_BF_NAME[i].UpdateString(isEnglish ? param.mNameEng : param.mNameJpn);
				LIST_BF_SCORE[i].UpdateString(ranking[i].mScore.ToString());
			}
			else
			{
				LIST_BF_NAME[i].UpdateString(string.Empty);
				LIST_BF_SCORE[i].UpdateString(string.Empty);
			}
		}
	}
}
