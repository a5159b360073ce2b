/*
 * Wraps the Google Mobile Ads banner and interstitial behind one lazily created shared instance.
 * Each Load call discards the previous ad object and starts a fresh request tagged with the test
 * device id, so Show and Hide act on whatever the latest Load built. ShowInterstitial works with
 * the count given to LoadInterstitial: calls made while the ad is loaded use up that count before
 * one of them actually shows the ad. The first construction leaves behind a named GameObject that
 * survives scene loads.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager
{
    //! インスタンス取得
    public static AdMobManager Instance
    {
        get
        {
            // The instance is created on first access and reused for the rest of the run.
            if( null == mInstance )
            {
                mInstance = new AdMobManager();
            }
            return mInstance;
        }
    }

    // バナー表示
    public void LoadBanner( bool smartBanner )
    {
        // A second call replaces the banner currently held, so Show and Hide then act on the new
        // one.
        RequestBanner( smartBanner );
    }
    public void ShowBanner()
    {
        // Before any LoadBanner call there is no view, so both Show and Hide do nothing.
        if( mBannerView != null ) { mBannerView.Show(); }
    }
    public void HideBanner()
    {
        if( mBannerView != null ) { mBannerView.Hide(); }
    }

    // インタースティシャル
    public void LoadInterstitial( int throughCnt )
    {
        RequestInterstitial();
        // The count is set on every load, so reloading also resets how many show calls are
        // skipped.
        mInterstitialThroughCnt = throughCnt;
    }
    public bool IsLoadedInterstitial()
    {
        // Returns false until LoadInterstitial has created an ad, and while that ad is still
        // loading.
        if( mInterstitial != null )
        {
            return mInterstitial.IsLoaded();
        }
        return false;
    }
    public bool ShowInterstitial()
    {
        if( IsLoadedInterstitial() )
        {
            // Only calls made while the ad is loaded use up the count. After LoadInterstitial(2),
            // the first two such calls drop it 2 → 1 → 0 and return false, and the third shows the
            // ad and returns true.
            if( mInterstitialThroughCnt <= 0 )
            {
                mInterstitial.Show();
                return true;
            }
            else
            {
                mInterstitialThroughCnt--;
            }
        }

        // Also reached when no ad is loaded, and then the count is left untouched.
        return false;
    }


    public AdMobManager()
    {
        // The holder object is created only when no object named "AdMobManager" is found, and
        // DontDestroyOnLoad keeps it across scene loads.
        if( !GameObject.Find( "AdMobManager" ) )
        {
            // AdMobManager用のオブジェクト作成
            mAdMobManager = new GameObject();
            mAdMobManager.name = "AdMobManager";

            // AdMobManagerオブジェクトはシーン遷移時に破棄しないようにする
            Object.DontDestroyOnLoad( mAdMobManager );
        }
    }
    private void RequestBanner( bool smartBanner )
    {
        string id = ANDROID_BANNER_ID;
        string device_id = ANDROID_TEST_DEVICE_ID;

        // Each call creates a new BannerView in place of the last, which is destroyed.
        if( mBannerView != null ) { mBannerView.Destroy(); }
        // A smart banner uses AdSize.SmartBanner and otherwise the standard AdSize.Banner; both
        // are placed at the bottom of the screen.
        this.mBannerView = new BannerView( id, smartBanner ? AdSize.SmartBanner : AdSize.Banner, AdPosition.Bottom );

        // The request carries the Android test device id.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice( device_id )
            .Build();
        this.mBannerView.LoadAd( request );
    }

    private void RequestInterstitial()
    {
        string id = ANDROID_INTER_ID;
        string device_id = ANDROID_TEST_DEVICE_ID;

        // 表示済みでも未表示でも前の広告は開放する
        if( mInterstitial != null )
        {
            mInterstitial.Destroy();
        }

        this.mInterstitial = new InterstitialAd( id );

        // Create an empty ad request.
        mInterstitialRequest = new AdRequest.Builder()
            .AddTestDevice( device_id )
            .Build();

        // The request is kept in a field as well as being passed to LoadAd.
        this.mInterstitial.LoadAd( mInterstitialRequest );

        // Called when the ad is closed.
        this.mInterstitial.OnAdClosed += HandleInterstitialClosed;

        // The new ad has not been shown and closed yet.
        mInterstitialCloseFlg = false;
    }

    // 閉じたタイミングでフラグをセットする
    void HandleInterstitialClosed( object sender, System.EventArgs e )
    {
        // Set when the ad is closed and cleared again by the next RequestInterstitial.
        mInterstitialCloseFlg = true;
    }


    // インスタンス
    private static AdMobManager mInstance;

    // AdMobManager用のオブジェクト
    private GameObject mAdMobManager;

    // ID
    private const string ANDROID_BANNER_ID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    private const string ANDROID_INTER_ID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    private const string IOS_BANNER_ID = "YOUR_IOS_BANNER_AD_UNIT_ID";
    private const string IOS_INTER_ID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    private const string ANDROID_TEST_DEVICE_ID = "YOUR_ANDROID_TEST_DEVICE_ID";
    private const string IOS_TEST_DEVICE_ID = "YOUR_IOS_TEST_DEVICE_ID";

    // バナー広告管理
    private BannerView mBannerView; // 広告用View

    // インタースティシャル管理
    private InterstitialAd mInterstitial;
    private AdRequest mInterstitialRequest;
    private bool mInterstitialCloseFlg;
    private int mInterstitialThroughCnt;    // すり抜け回数
}
