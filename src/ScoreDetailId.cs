/*
 * Names the score components shown on a result, giving each a fixed label string and an integer
 * point ratio; any id outside the five named ones gets an empty label and a ratio of 0.
 */
using UnityEngine;

// スコアの種類を示すID
public class ScoreDetailId
{
    // スコアに加算する種類
    public enum ID
    {
        MAX_COMBO,
        LIFE_BONUS,
        TIME_BONUS,
        COIN,
        CONTINUE,
        NUM,
    }

    public static string GetLabelStr( ScoreDetailId.ID id )
    {
        switch( id )
        {
            case ScoreDetailId.ID.MAX_COMBO: return "MAXCOMBO";
            case ScoreDetailId.ID.LIFE_BONUS: return "LIFEBONUS";
            case ScoreDetailId.ID.TIME_BONUS: return "TIMEBONUS";
            case ScoreDetailId.ID.COIN: return "COIN";
            case ScoreDetailId.ID.CONTINUE: return "CONTINUE";
        }
        return string.Empty;
    }

    public static int GetPointRatio( ScoreDetailId.ID id )
    {
        switch( id )
        {
            case ScoreDetailId.ID.MAX_COMBO: return 5;
            case ScoreDetailId.ID.LIFE_BONUS: return 1;
            case ScoreDetailId.ID.TIME_BONUS: return 1;
            case ScoreDetailId.ID.COIN: return 2;
            // CONTINUE is the only negative ratio.
            case ScoreDetailId.ID.CONTINUE: return - 20;
        }
        return 0;
    }
}
