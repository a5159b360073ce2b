using System.Collections.Generic;

/// <summary>
/// Persisted records: each unit's arcade best score and the two rankings, as plain fields so they
/// serialize directly.
/// </summary>
[System.Serializable]
public class RankingSaveData
{
    /// <summary>
    /// One ranking row; mUnitId is stored as int like SystemSaveData's units.
    /// </summary>
    [System.Serializable]
    public class Entry
    {
        public int mUnitId;
        public int mScore;  // アーケードはスコア、エンドレスはウェーブ数
    }

    public int[] mArcadeBestScore = new int[(int)UnitId.ID.NUM]; // ユニットIDごとのベストスコア
    // Up to GameConst.MAX_RANKING_SAVE_NUM rows each, best first.
    public List<Entry> mArcadeRanking = new List<Entry>();
    public List<Entry> mEndlessRanking = new List<Entry>();

    /*
     =============================================
         メソッド
     =============================================
     */
    // 高い方のスコアを残す
    public void UpdateArcadeBestScore( UnitId.ID id, int score )
    {
        if( score > mArcadeBestScore[(int)id] ) { mArcadeBestScore[(int)id] = score; }
    }

    // A unit is unlocked when it has no key unit or its key unit has an arcade score.
    public bool CheckUnlock( UnitId.ID id )
    {
        UnitId.ID keyUnit = UnitLockMaster.GetKeyUnit( id );
        return keyUnit == UnitId.ID.ZERO || mArcadeBestScore[(int)keyUnit] > 0;
    }
}
