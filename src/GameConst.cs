/*
 * Holds compile-time constants for debug switches, version and link strings, default audio and
 * color settings, playfield and bullet-area bounds, gravity and sling tuning, and score, ranking
 * and continue limits. Because they are const, each value is copied into the code that reads it,
 * so a change takes effect only where that code is rebuilt.
 */
using UnityEngine;

public static class GameConst {
	//デバッグ用フラグ群
	public const bool BELDELOR_DEBUG = false;
	public const bool DEBUG_START = false;
	public const bool ADMOB_MASK = false;
    public const bool FORCE_ENGLISH = false;

    public const string VERSION_CODE = "LITE VER 1.0.1";
	public const string PRIVACY_POLICY_URL = "http://developer.example/privacypolicy.html";
	public const string TWITTER_URL = "https://twitter.com/example_developer";
	public const string DEVELOPER_URL = "https://play.google.com/store/apps/dev?id=0000000000000000000";
	public const string APP_URL = "https://play.google.com/store/apps/details?id=com.example.app.slingfighterlite";
	public const string STORE_URL = "https://play.google.com/store/apps/details?id=com.example.app.slingfighter";
	public const string APP_URL_REDIRECT = "http://developer.example/redirect/redirect_slingfighterlite.html";
	public const string APP_URL_REDIRECT_SHORT = "https://goo.gl/EXAMPLE";
	public const string TWEET_TAG_ENG = "#SlingFighter #SFLITE";
	public const int DEFAULT_BGM_VOLUME = 5;
	public const int DEFAULT_SE_VOLUME = 5;
	public const int SS_WAIT_COUNT = 180;
	public const int DEFAULT_BACKGROUND_COLOR_VALUE =	1060060060;
	public const int DEFAULT_FONT_COLOR_VALUE =			1255255255;
	
	//画面上のキャラクター配置・座標関連
	public const float FIELD_LEFT_X = -0.75f;
	/// <summary>
	/// The left and right bounds are symmetric about zero, so FIELD_WIDTH equals 0.75 - (-0.75) =
	/// 1.5.
	/// </summary>
	public const float FIELD_RIGHT_X = +0.75f;
	public const float FIELD_TOP_Y = +1.0f;
	public const float FIELD_WIDTH = 1.5f;
	public const float FIELD_HEIGHT = 1.0f;
	/// <summary>
	/// The bullet area spans -1.0 to 1.0, which is wider than the character field, and its top
	/// reaches 1.25, above the field's top of 1.0.
	/// </summary>
	public const float BULLET_FIELD_LEFT_X = -1.0f;
	public const float BULLET_FIELD_RIGHT_X = 1.0f;
	public const float BULLET_FIELD_TOP_Y = 1.25f;
	public const float GRAVITY = 4.0f;
	public const float SLING_POWER_THRESHOLD = 0.1f;
    public const int MAX_SCORE_VALUE = 999;
    public const int MAX_RANKING_SAVE_NUM = 9;

    public const int ENDLESS_UNLOCK_THRESHOLD = 1200;//エンドレスモードが解放されるウェーブ数
    public const int MAX_CONTINUE_LIFE = 3;//コンティニューできる回数の上限
    public const int AD_ADD_CONTINUE_LIFE = 2;//一回の広告視聴で上乗せされるコンティニュー回数
}
