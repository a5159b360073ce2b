/*
 * Holds state passed between scenes: game mode, chosen units, per-player options, ranking results,
 * versus win counts and the unit to unlock. It also caches the list of units eligible for a random
 * pick. The list is built on first use and cleared by ResetPlayableUnitList, so the next pick
 * rebuilds it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShareData
{
    public GameModeId.ID mGameMode; // ゲームモード
    public UnitId.ID mUnitId1P; // 1Pユニット
    public UnitId.ID mUnitId2P; // 2Pユニット
    public bool mUnit1CpuFlg; // 1Pが操作するユニットがCPUかどうか
    public bool mUnit2CpuFlg; // 2Pが操作するユニットがCPUかどうか
    public bool mReverseInput1P;// 1P入力反転フラグ
    public bool mReverseInput2P;// 2P入力反転フラグ
    public int mSlingRange1P; // 1Pスリングの射程
    public int mSlingRange2P; // 2Pスリングの射程

    // ランキング
    public int mRankingInsertIndex; // ゲームオーバー時のランキングの挿入箇所

    public UnitId.ID mUnrankedUnitId;     // ランキングに乗らなかった時の記録の種類
    public int mUnrankedScore;        // ランキングに乗らなかった時の記録

    public int mVsWinNum1P;     // 対人戦で1Pが勝った回数
    public int mVsWinNum2P;     // 対人戦で2Pが勝った回数

    public UnitId.ID mUnlockTargetUnitId; // 動画を見てアンロックするUnitId

    public List<UnitId.ID> mPlayableUnitList;

    /*
     =============================================
         メソッド
     =============================================
     */
    public ShareData()
    {
        InitShareData();
    }

    // 初期化
    public void InitShareData()
    {
        mGameMode = GameModeId.ID.TUTORIAL;
        mUnitId1P = UnitId.ID.KNIGHT;
        mUnitId2P = UnitId.ID.KNIGHT;
        mUnit1CpuFlg = false;
        mUnit2CpuFlg = false;
        mReverseInput1P = false;
        mReverseInput2P = false;
        mSlingRange1P = 5;
        mSlingRange2P = 5;
        // -1 marks that there is no ranking insert position.
        mRankingInsertIndex = -1;
        mUnrankedUnitId = UnitId.ID.ZERO;
        mUnrankedScore = 0;
        mVsWinNum1P = 0;
        mVsWinNum2P = 0;
        mUnlockTargetUnitId = UnitId.ID.KNIGHT;
        // null means the playable list has not been built yet.
        mPlayableUnitList = null;
    }

    // プレイ可能リストをリセット
    public void ResetPlayableUnitList()
    {
        mPlayableUnitList = null;
    }


    // ランダムでプレイアブルなキャラクターを決める
    public UnitId.ID GetPlayableRandomUnit( UnitId.ID currentUnit )
    {
        // プレイアブルリストを作る
        if( mPlayableUnitList == null )
        {
            mPlayableUnitList = new List<UnitId.ID>();
            // KNIGHT to NECROMANCER are the real units; ZERO, DOLL and RANDOM below KNIGHT are never
            // offered.
            for( int i = (int)UnitId.ID.KNIGHT; i < (int)UnitId.ID.NUM; i++ )
            {
                UnitId.ID id = (UnitId.ID)i;
                // A unit qualifies when the ranking save data reports it unlocked and
                // UnitLockMaster does not mark it with the lite lock.
                if( Global.Instance.GetRankingSD().CheckUnlock(id) &&
                    !UnitLockMaster.IsLiteLock(id) )
                {
                    mPlayableUnitList.Add( id );
                }
            }
        }

        UnitId.ID answerId = currentUnit;
        // Up to three draws try to land on a unit other than currentUnit; if all three hit it,
        // currentUnit is returned. With a list holding only KNIGHT and currentUnit KNIGHT, the
        // result is KNIGHT.
        for( int i = 0; i < 3; i++ )
        {
            answerId = mPlayableUnitList[RandomManager.Instance.GetIntRand( 0, mPlayableUnitList.Count )];
            if( answerId != currentUnit ) { return answerId; }
        }

        return answerId;
    }
}
