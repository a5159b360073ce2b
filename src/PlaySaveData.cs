/// <summary>
/// The current play; Global holds it in memory and nothing saves it.
/// </summary>
public class PlaySaveData
{
    public GameModeId.ID mGameMode; // ゲームモード

    /*
     =============================================
         メソッド
     =============================================
     */
    // プレイ開始時の初期化
    public void InitPlaySaveData( GameModeId.ID mode )
    {
        mGameMode = mode;
    }

    public GameModeId.ID GetGameMode()
    {
        return mGameMode;
    }
}
