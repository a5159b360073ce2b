/*
 * Maps each sound id to its Resources path and defines the serializable system save record: play
 * time, ad setting, input and sling options, the last unit chosen by each player, and the two
 * volumes. SoundId lists effects first, then BGM tracks, then jingles. SystemSaveData has an empty
 * constructor, so a new record holds zeros and false until InitSystemSaveData fills in the
 * defaults.
 */
using UnityEngine;

public class SoundId
{
    public enum ID : int
    {
        /// <summary>
        /// SE_ZERO is the value AudioManager.PlayOneShotSe rejects, and it maps to no path.
        /// </summary>
        SE_ZERO,
        SE_GAME_START,
        SE_BUTTON,
        SE_CANCEL,
        SE_MISS,
        SE_PI,
        SE_COIN,
        SE_RECOVERY,
        SE_SLASH,
        SE_BLOW,
        SE_WHACK,
        SE_SPARKRUN,
        SE_PUYON,
        SE_ARROW,
        SE_DARK_BALL_M,
        SE_DARK_BALL_L,
        SE_SHELL,
        SE_BOM,
        SE_GUN,
        SE_LOVE,
        SE_SPLASH,
        SE_THROW_LIGHT,
        SE_BA,
        SE_ZA,
        SE_UGUU,
        SE_KATI,
        SE_GAIN,
        SE_NYAN,
        SE_FIRE,
        SE_ICE,
        SE_SMOKE,
        SE_MOVE_SLASH_S,
        SE_MOVE_SLASH_M,
        SE_MOVE_SLASH_L,
        SE_MOVE_BLOW,
        SE_MOVE_SWING,
        SE_MOVE_FIRE,

        BGM_TITLE,
        BGM_SELECT,
        BGM_BATTLE,
        BGM_CLEAR,
        BGM_VS_RESULT,

        JINGLE_WIN,
        JINGLE_LOSE,

        NUM,
    }

    /// <summary>
    /// Paths are relative to a Resources folder and carry no file extension, as Resources.Load
    /// expects.
    /// </summary>
    public static string GetResourcePath( SoundId.ID id )
    {
        switch( id )
        {
            case SoundId.ID.SE_GAME_START: return "Sounds/pp_decide_big_fantasy2";
            case SoundId.ID.SE_BUTTON: return "Sounds/pp_cursor_soft2";
            case SoundId.ID.SE_CANCEL: return "Sounds/se_maoudamashii_system42";
            case SoundId.ID.SE_MISS: return "Sounds/pp_battle_attackmiss";
            case SoundId.ID.SE_PI: return "Sounds/pp_cursor_firm";
            case SoundId.ID.SE_COIN: return "Sounds/pp_decision_small_coin";
            case SoundId.ID.SE_RECOVERY: return "Sounds/pp_item_item2";
            case SoundId.ID.SE_SLASH: return "Sounds/pp_hit_normal2";
            case SoundId.ID.SE_BLOW: return "Sounds/pp_hit_normal5";
            case SoundId.ID.SE_WHACK: return "Sounds/pp_hit_normal";
            case SoundId.ID.SE_SPARKRUN: return "Sounds/pp_elec_sparkrun";
            case SoundId.ID.SE_PUYON: return "Sounds/pp_monster_puyon";
            case SoundId.ID.SE_ARROW: return "Sounds/mm_arrow01";
            case SoundId.ID.SE_DARK_BALL_M: return "Sounds/pp_foot_jump";
            case SoundId.ID.SE_DARK_BALL_L: return "Sounds/pp_earth_rock2";
            case SoundId.ID.SE_SHELL: return "Sounds/pp_hit_strong3";
            case SoundId.ID.SE_BOM: return "Sounds/pp_mono_fall_heavy";
            case SoundId.ID.SE_GUN: return "Sounds/se_maoudamashii_battle_gun01";
            case SoundId.ID.SE_LOVE: return "Sounds/pp_chuushou_surprise";
            case SoundId.ID.SE_SPLASH: return "Sounds/pp_water_splash";
            case SoundId.ID.SE_THROW_LIGHT: return "Sounds/pp_move_hand_throw_light";
            case SoundId.ID.SE_BA: return "Sounds/pp_move_collide3";
            case SoundId.ID.SE_ZA: return "Sounds/pp_weapon_knife";
            case SoundId.ID.SE_UGUU: return "Sounds/pp_voice_uguu";
            case SoundId.ID.SE_KATI: return "Sounds/se_maoudamashii_se_ignition04";
            case SoundId.ID.SE_GAIN: return "Sounds/se_maoudamashii_battle10";
            case SoundId.ID.SE_NYAN: return "Sounds/pp_voice_small2";
            case SoundId.ID.SE_FIRE: return "Sounds/pp_fire_tyakka";
            case SoundId.ID.SE_ICE: return "Sounds/pp_ice_ice";
            case SoundId.ID.SE_SMOKE: return "Sounds/pp_change_doron";
            case SoundId.ID.SE_MOVE_SLASH_S: return "Sounds/mm_swing13";
            case SoundId.ID.SE_MOVE_SLASH_M: return "Sounds/mm_arrow02";
            case SoundId.ID.SE_MOVE_SLASH_L: return "Sounds/mm_swing40_a";
            case SoundId.ID.SE_MOVE_BLOW: return "Sounds/mm_swing25_c";
            case SoundId.ID.SE_MOVE_SWING: return "Sounds/mm_swing37_a";
            case SoundId.ID.SE_MOVE_FIRE: return "Sounds/se_maoudamashii_retro01";
            case SoundId.ID.BGM_TITLE: return "Sounds/8bit-act01_title";
            case SoundId.ID.BGM_SELECT: return "Sounds/8bit-act02_select";
            case SoundId.ID.BGM_BATTLE: return "Sounds/8bit-act08_boss01";
            // BGM_CLEAR and BGM_VS_RESULT load the same clip.
            case SoundId.ID.BGM_CLEAR: return "Sounds/BGM039-070616-tamagokarahyokkori-mp3";
            case SoundId.ID.BGM_VS_RESULT: return "Sounds/BGM039-070616-tamagokarahyokkori-mp3";
            case SoundId.ID.JINGLE_WIN: return "Sounds/8bit-ME_Victory01";
            case SoundId.ID.JINGLE_LOSE: return "Sounds/ME048-151031-gameover07-wav";
            // SE_ZERO, NUM and any unlisted id give an empty path.
            default: return string.Empty;
        }
    }
}
/// <summary>
/// The attribute lets Unity serialize the public fields of this record.
/// </summary>
[System.Serializable]
public class SystemSaveData
{
    public int mTotalPlayTime; // プレイ時間
    /// <summary>
    /// 0 means never set, 1 means ads off and 2 means ads on; see IsEnableAd.
    /// </summary>
    public int mAdEnableValue; // バナー広告フラグ
    public bool mReverseInputFlg; // 入力反転フラグ
    public int mSlingRange;     // スリング射程

    /// <summary>
    /// Unit ids are kept as plain ints and cast back to UnitId.ID when read.
    /// </summary>
    public int mLastSelectUnit1P;
    public int mLastSelectUnit2P;

    public int mVolumeBgm;
    public int mVolumeSe;

    /*
     =============================================
         メソッド
     =============================================
     */
    public SystemSaveData()
    {
    }

    /// <summary>
    /// Resets every field. The last selected unit for both players becomes KNIGHT, and the volumes
    /// come from GameConst.
    /// </summary>
    public void InitSystemSaveData()
    {
        mTotalPlayTime = 0;
        mAdEnableValue = 0;
        mReverseInputFlg = false;
        mSlingRange = 5;
        mLastSelectUnit1P = (int)UnitId.ID.KNIGHT;
        mLastSelectUnit2P = mLastSelectUnit1P;
        mVolumeBgm = GameConst.DEFAULT_BGM_VOLUME;
        mVolumeSe = GameConst.DEFAULT_SE_VOLUME;
    }

    // プレイ時間を足す
    public void AddTotalPlayTime( int sec )
    {
        mTotalPlayTime += sec;
        // The total is capped at 999999999, so it never goes past nine digits.
        if( mTotalPlayTime > 999999999 ) { mTotalPlayTime = 999999999; }
    }

    // バナー広告のセットを取得
    public bool IsEnableAd()
    {
        // Only the value 1 turns ads off: a fresh record holding 0 and a record holding 2 both
        // return true.
        return (mAdEnableValue == 1) ? false : true;
    }

    // バナー広告設定
    public void SetAdEnableFlg( bool flg )
    {
        // Writes 2 for on and 1 for off, so once this is called the value never returns to 0.
        mAdEnableValue = flg ? 2 : 1;
    }

    // 選択ユニットを記録
    public void SetLastSelectUnit( UnitId.ID id, bool is1p )
    {
        if( is1p ) { mLastSelectUnit1P = (int)id; }
        else { mLastSelectUnit2P = (int)id; }
    }

    // 選択ユニットを取得
    public UnitId.ID GetLastSelectUnit( bool is1p )
    {
        if( is1p ) { return (UnitId.ID)mLastSelectUnit1P; }
        else { return (UnitId.ID)mLastSelectUnit2P; }
    }
}
