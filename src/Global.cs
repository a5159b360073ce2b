/*
 * Keeps one instance for the whole run that holds shared data, the current play, and the system
 * and ranking save data. The two save records are read lazily from JSON in
 * Application.persistentDataPath on their first get, or created fresh when the file is missing.
 * They are written back only by SaveSystemSD or SaveRankingSD. The first GetSystemSD also pushes
 * the saved volumes into AudioManager, so the volumes take effect once something first asks for
 * the system data.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Lazy singleton holding the run's ShareData, the current play and the save data; saves are JSON
/// files under Application.persistentDataPath.
/// </summary>
public class Global
{
    //! インスタンス取得
    public static Global Instance
    {
        get
        {
            // Created on the first read of Instance and kept from then on.
            if( null == mInstance )
            {
                mInstance = new Global();
            }
            return mInstance;
        }
    }

    // 共有データ
    public ShareData GetShareData()
    {
        return mShareData;
    }

    // プレイデータ（保存しない）
    public PlaySaveData GetPlaySD()
    {
        return mPlaySD;
    }

    // システムデータ（初回に読み込む）
    public SystemSaveData GetSystemSD()
    {
        if( mSystemSD == null )
        {
            // Load gives null for a missing file, so a first run falls through to fresh defaults.
            mSystemSD = Load<SystemSaveData>( SYSTEM_SAVE_FILE );
            if( mSystemSD == null )
            {
                mSystemSD = new SystemSaveData();
                mSystemSD.InitSystemSaveData();
            }
            // Saved volumes (0 to 10) are heard from the start; AudioManager's scale is 0 to 1.
            AudioManager.Instance.SetBgmVolume( mSystemSD.mVolumeBgm / 10f );
            // Example: a saved mVolumeSe of 7 is applied as 0.7.
            AudioManager.Instance.SetSeVolume( mSystemSD.mVolumeSe / 10f );
        }
        return mSystemSD;
    }
    public void SaveSystemSD()
    {
        // Going through GetSystemSD means that, if nothing was loaded yet, the data is loaded or
        // created first and then written.
        Save( SYSTEM_SAVE_FILE, GetSystemSD() );
    }

    // ランキングデータ（初回に読み込む）
    public RankingSaveData GetRankingSD()
    {
        if( mRankingSD == null )
        {
            mRankingSD = Load<RankingSaveData>( RANKING_SAVE_FILE );
            if( mRankingSD == null ) { mRankingSD = new RankingSaveData(); }
        }
        return mRankingSD;
    }
    public void SaveRankingSD()
    {
        Save( RANKING_SAVE_FILE, GetRankingSD() );
    }

    // 英語表示かどうか
    public bool IsEnglish()
    {
        // Any system language other than Japanese shows English, and FORCE_ENGLISH also switches a
        // Japanese system to English.
        return GameConst.FORCE_ENGLISH || Application.systemLanguage != SystemLanguage.Japanese;
    }

    public bool IsDebug()
    {
        return GameConst.BELDELOR_DEBUG;
    }

    // 背景色: 先頭の1の後に赤・緑・青が3桁ずつ (1060060060 is 60, 60, 60)
    public Color GetBackgroundColor()
    {
        int value = GameConst.DEFAULT_BACKGROUND_COLOR_VALUE;
        // Example: 1255000128 gives 1255 % 1000 = 255, 1255000 % 1000 = 0 and 128, so red 255,
        // green 0 and blue 128, each divided by 255; alpha is left at 1.
        return new Color( ( value / 1000000 % 1000 ) / 255f, ( value / 1000 % 1000 ) / 255f, ( value % 1000 ) / 255f );
    }

    // A missing file gives null, so the caller makes fresh data.
    private static T Load<T>( string fileName ) where T : class
    {
        string path = Path.Combine( Application.persistentDataPath, fileName );
        if( !File.Exists( path ) ) { return null; }
        // Reads the whole file as text and lets JsonUtility build a new T from it.
        return JsonUtility.FromJson<T>( File.ReadAllText( path ) );
    }

    private static void Save( string fileName, object data )
    {
        // Overwrites the whole file each time.
        File.WriteAllText( Path.Combine( Application.persistentDataPath, fileName ), JsonUtility.ToJson( data ) );
    }

    // インスタンス
    private static Global mInstance;

    private const string SYSTEM_SAVE_FILE = "system_save.json";
    private const string RANKING_SAVE_FILE = "ranking_save.json";

    /// <summary>
    /// Created along with the instance and never replaced or read from disk.
    /// </summary>
    private ShareData mShareData = new ShareData();
    private PlaySaveData mPlaySD = new PlaySaveData();
    private SystemSaveData mSystemSD;
    private RankingSaveData mRankingSD;
}
