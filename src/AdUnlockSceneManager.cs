/*
 * Shows a unit that can be unlocked by watching a video ad, using the unit id stored in shared
 * data as mUnlockTargetUnitId. On load the unit's pose sprite is drawn black and its name is
 * hidden. When the player watches an ad to the end, the unlock is written to ranking save data,
 * the sprite and real name are revealed, and the unit becomes the 1P selection. Both the back key
 * and the back button close the curtain toward the select scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdUnlockSceneManager : BaseSceneManager
{
    // 位置調整インスペクタ
    public SceneChangeCurtain CURTAIN;          // カーテン
    public Image IMG_BACKGROUND;                // 背景
    public Image IMG_UNIT;                      // ユニット絵
    public BitmapFont BF_NAME;                  // 名前
    public BitmapFont BF_MSG1;                  // メッセージ
    public BitmapFont BF_MSG2;                  // メッセージ
    public Button BTN_UNLOCK;                   // 広告視聴ボタン

    protected override void SubAwake()
    {
        base.SubAwake();

        // 英語か日本語かフラグ取得
        bool englishFlg = Global.Instance.IsEnglish();

        // 背景
        IMG_BACKGROUND.color = ColorMaster.GetThemeColor( Global.Instance.GetShareData().mGameMode, true );

        // パラメータ取得
        UnitParamData param = UnitParamMaster.GetParam( Global.Instance.GetShareData().mUnlockTargetUnitId );

        // 立ち絵を差し替え
        Sprite[] spArray = Resources.LoadAll<Sprite>( "Sprites/unit_pose" );
        IMG_UNIT.sprite = spArray[param.mFaceIndex];
        // 真っ黒にしておく
        IMG_UNIT.color = ColorMaster.GetColor( ColorId.ID.BLACK );

        // テキスト
        BF_NAME.UpdateString( "???" );
        // Each first-line message is padded with trailing spaces to 20 characters, the same length
        // as its matching second line.
        BF_MSG1.UpdateString( englishFlg ? "WATCH AN AD         " : "ｲｿｶﾞｼｲ ｱﾅﾀﾉ ﾀﾒﾆ     " );
        BF_MSG2.UpdateString( englishFlg ? "TO UNLOCK THIS UNIT." : "ｺｳｺｸｦ ﾐﾃ ｱﾝﾛｯｸ ﾃﾞｷﾏｽ" );
    }

    protected override void SubStart()
    {
        base.SubStart();

        // カーテンを開ける
        CURTAIN.OpenCurtain();
    }

    protected override void SubUpdate( float deltaTime )
    {
        base.SubUpdate( deltaTime );
    }

    protected override void SubBackKeyAction()
    {
        BtnBack();
    }

    //***********************************************
    //
    //　　　　遷移
    //
    //***********************************************
    public void BtnBack()
    {
        AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );
        // Returns to the select scene outside arcade mode, passing the 1P unit and the total play
        // time to the curtain.
        CURTAIN.CloseCurtain( isArcade: false,
                              unitId: Global.Instance.GetShareData().mUnitId1P,
                              time: Global.Instance.GetSystemSD().mTotalPlayTime,
                              toSceneName: "SelectScene" );
    }

    public void BtnLookAd()
    {
        // The ad is shown only when Unity Ads reports it ready; the BGM is stopped first and
        // restarted in the callback.
        if( Advertisement.IsReady() )
        {
            AudioManager.Instance.StopBgm();
            Advertisement.Show( new ShowOptions()
            {
                resultCallback = AdsCallbackSuccess
            } );
        }
        else
        {
            // Plays the miss sound when no ad is ready.
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MISS );
        }
    }

    // ver　Unity 5.3.4p2 の場合
    public void AdsCallbackSuccess( ShowResult res )
    {
        // 止めたBGMを再開
        AudioManager.Instance.PlayBgm();

        // A skipped or failed view leaves the unit locked and the button active.
        if( res == ShowResult.Finished )
        {
            // ジングルを再生して
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.JINGLE_WIN );

            // ボタンを押せないようにして
            BTN_UNLOCK.gameObject.SetActive( false );

            // 英語か日本語かフラグ取得
            bool englishFlg = Global.Instance.IsEnglish();

            // データ上の解放処理に必要な要素
            UnitId.ID keyUnit = UnitLockMaster.GetKeyUnit( Global.Instance.GetShareData().mUnlockTargetUnitId );
            // The unlock is recorded as an arcade best score of 1 for the unit's key unit and
            // saved at once.
            Global.Instance.GetRankingSD().UpdateArcadeBestScore( keyUnit, 1 );
            Global.Instance.SaveRankingSD();
            // Dropping the cached list makes the next random pick rebuild it from the saved unlock
            // state.
            Global.Instance.GetShareData().ResetPlayableUnitList();

            // 立ち絵を普通の色にして
            IMG_UNIT.color = ColorMaster.GetColor( ColorId.ID.WHITE );

            // パラメータ取得
            UnitParamData param = UnitParamMaster.GetParam( Global.Instance.GetShareData().mUnlockTargetUnitId );

            // テキスト
            BF_NAME.UpdateString( englishFlg ? param.mNameEng : param.mNameJpn );
            BF_MSG1.UpdateString( englishFlg ? "UNLOCK !" : "ｱﾝﾛｯｸ ｻﾚﾏｼﾀ !" );
            BF_MSG2.UpdateString( string.Empty );

            // ShareDataも上書きして
            Global.Instance.GetShareData().mUnitId1P = Global.Instance.GetShareData().mUnlockTargetUnitId;
        }
    }
}
