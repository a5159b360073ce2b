/*
 * Base MonoBehaviour for scenes. Unity's Awake, Start, Update and OnApplicationPause call virtual
 * Sub hooks that each scene overrides. Update also drives a once-per-second hook that adds one
 * second to the saved total play time. It turns the Escape key into a single back action per
 * press.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseSceneManager : MonoBehaviour
{
    private float mTimeMeter;   // ポーズ用の計量器
    private bool mEscapeKeyFlg;

    // awakeとstartではbaseが先に呼ばれる

    // ************************************************
    //
    //      MonoBehaviour
    //
    // ************************************************
    private void Awake()
    {
        SubAwake();
    }
    private void Start()
    {
        mTimeMeter = 0f;
        mEscapeKeyFlg = false;

        SubStart();
        // The per-second hook also runs once at start, before the first full second has passed.
        SubUpdateBySec();
    }

    private void Update()
    {
        mTimeMeter += Time.deltaTime;
        // At most one tick fires per frame. With frames of 0.6 and 0.5 seconds the meter reaches
        // 1.1, fires once and keeps 0.1; a single 2.5-second frame fires once and leaves 1.5 for
        // the next frame.
        if( mTimeMeter >= 1f )
        {
            SubUpdateBySec();
            // The second is taken off, so the leftover fraction of a frame carries over.
            mTimeMeter -= 1f;

            // プレイ時間を記録しておく
            Global.Instance.GetSystemSD().AddTotalPlayTime( 1 );
        }

        SubUpdate( Time.deltaTime );

        // esc検知
        bool escFlg = Input.GetKey( KeyCode.Escape );
        // Fires only on the frame Escape goes from up to down, so holding the key triggers one
        // back action.
        if( !mEscapeKeyFlg && escFlg )
        {
            SubBackKeyAction();
        }
        mEscapeKeyFlg = escFlg;
    }


    // バックキーが押された時の処理
    protected virtual void SubBackKeyAction()
    {
        // 各シーンでBtnBackと連携させること
    }

    // ************************************************
    //
    //      仮想関数
    //
    // ************************************************

    protected virtual void SubAwake() { return; }
    protected virtual void SubStart() { return; }
    protected virtual void SubUpdate( float deltaTime ) { return; }
    protected virtual void SubUpdateBySec() { return; } // 1秒おきの処理
    protected virtual void SubOnPauseAction() { return; }
    protected virtual void SubOnResumeAction() { return; }

    /// <summary>
    /// ポーズ
    /// </summary>
    /// <param name="pauseStatus"></param>
    protected virtual void OnApplicationPause( bool pauseStatus )
    {
        // True when the app goes to the background, false when it returns.
        if( pauseStatus )
        {
            SubOnPauseAction();
        }
        else
        {
            SubOnResumeAction();
        }
    }
}
