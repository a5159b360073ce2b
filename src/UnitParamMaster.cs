using UnityEngine;

/// <summary>
/// Ids below KNIGHT are special entries; NUM equals 28 and is the end of the playable range.
/// </summary>
public class UnitId
{
    public enum ID : int
    {
        ZERO,
        DOLL,
        RANDOM,

        KNIGHT,
        DRAGOON,
        MONK,
        HUNTER,
        LUCIFER,
        SLIMEKING,
        WARRIOR,
        SKULLKNIGHT,
        MACHINIST,
        PIRATES,
        ANGEL,
        CATWOMAN,
        PRINCESS,
        SWORDSMAN,
        BIRDMAN,
        BATTLECRAB,
        CACTUSBALL,
        DEATH,
        GUNMAN,
        GOBLIN,
        STUMPY,
        NINJA,
        PRIEST,
        GENTLEMAN,
        NECROMANCER,

        NUM,
    }

    public static UnitId.ID GetRandomUnit()
    {
        // Upper bound 28 is exclusive, giving KNIGHT..NECROMANCER; it must be moved if units are
        // added after NECROMANCER.
        return (UnitId.ID)( RandomManager.Instance.GetIntRand( 3, 28 ) );
    }
}
/// <summary>
/// Immutable-style parameter row for one unit; mFaceIndex indexes the unit_pose sprite sheet.
/// </summary>
public class UnitParamData
{
    public UnitId.ID mUnitId;       // ユニットID
    public string mNameFile;      // ファイル名
    public string mNameEng;       // 英語の表記（画面表示用）
    public string mNameJpn;       // 日本語の表記（画面表示用）
    public UnitId.ID mRivalId;      // ライバルID
    public int mFaceIndex;          // 顔のグラフィックのインデックス
    public int mMaxLife;            // 体力
    public int mAttackPower;        // 攻撃力
    public int mMaxJumpNum;     // 最大ジャンプ数
    public int mStatusPower;    // ステータス・攻撃
    public int mStatusGuard;    // ステータス・防御
    public int mStatusRange;    // ステータス・射程
    public int mStatusTrick;    // ステータス・変化球
    public int mStatusSpeed;    // ステータス・速さ
    public int mStatusJump;     // ステータス・跳躍
    public FieldId.ID mHomeField;    // 得意フィールド

    public UnitParamData( 
        UnitId.ID unitId,       // ユニットID
        string nameFile,        // ファイル名
        string nameEng,         // 英語の表記（画面表示用）
        string nameJpn,         // 日本語の表記（画面表示用）
        UnitId.ID rivalId,      // ライバルID
        int faceIndex, // 顔のグラフィックのインデックス
        int maxLife,      // 体力
        int attackPower,      // 攻撃力
        int maxJumpNum,   // 最大ジャンプ数
        int statusPower,  // ステータス・攻撃
        int statusGuard,  // ステータス・防御
        int statusRange,  // ステータス・射程
        int statusTrick,  // ステータス・変化球
        int statusSpeed,  // ステータス・速さ
        int statusJump,   // ステータス・跳躍
        FieldId.ID homeField // 得意フィールド
        )
    {
        mUnitId = unitId;
        mNameFile = nameFile;
        mNameEng = nameEng;
        mNameJpn = nameJpn;
        mRivalId = rivalId;
        mFaceIndex = faceIndex;
        mMaxLife = maxLife;
        mAttackPower = attackPower;
        mMaxJumpNum = maxJumpNum;
        mStatusPower = statusPower;
        mStatusGuard = statusGuard;
        mStatusRange = statusRange;
        mStatusTrick = statusTrick;
        mStatusSpeed = statusSpeed;
        mStatusJump = statusJump;
        mHomeField = homeField;
    }
}
