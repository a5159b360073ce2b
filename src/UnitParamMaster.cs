/*
 * Defines unit ids and a read-only table of fixed parameters for each unit, looked up by id.
 * UnitId places ZERO, DOLL and RANDOM before KNIGHT, so the range from KNIGHT up to but not
 * including NUM covers the 25 units used for random picks. UnitParamData is a plain holder whose
 * constructor copies its sixteen arguments into fields in the same order. GetParam returns the
 * table row for an id and falls back to the ZERO row for any id without one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitId
{
    public enum ID : int
    {
        /// <summary>
        /// The enum order matters: each unit's face index in the table equals its ordinal, and both
        /// GetRandomUnit and ShareData's playable list iterate from KNIGHT to NUM.
        /// </summary>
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

        /// <summary>
        /// NUM is a bound, not a unit, and has no row in PARAM_MAP.
        /// </summary>
        NUM,
    }

    public static UnitId.ID GetRandomUnit()
    {
        // The upper bound NUM is exclusive, giving KNIGHT..NECROMANCER.
        return (UnitId.ID)( RandomManager.Instance.GetIntRand( (int)UnitId.ID.KNIGHT, (int)UnitId.ID.NUM ) );
    }
}
/// <summary>
/// One row of the unit table, filled entirely by the constructor.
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

/// <summary>
/// Rival links are not always mutual. KNIGHT and LUCIFER point at each other, as do GOBLIN and
/// NINJA, and STUMPY and PRIEST. DRAGOON instead points at SKULLKNIGHT, which points at
/// NECROMANCER, and the chain runs through CATWOMAN, PRINCESS, HUNTER, MACHINIST, GENTLEMAN,
/// BIRDMAN and BATTLECRAB back to DRAGOON. Display names can differ from the id: DOLL shows as
/// "KING" and PIRATES as "PIRATE".
/// </summary>
public class UnitParamMaster
{
	/// <summary>
	/// Each row is keyed by the same id it stores in mUnitId. Reading KNIGHT's row in constructor
	/// order gives file name "Knight", display "KNIGHT", rival LUCIFER, face index 3, life 130,
	/// attack 13 and max jumps 2. It then has power 3, guard 3, range 2, trick 1, speed 3, jump 2
	/// and home field PLAIN. Stats are not limited to positive values, as DOLL's power of -3 shows,
	/// and RANDOM has every status at 0.
	/// </summary>
	private static readonly Dictionary<UnitId.ID, UnitParamData> PARAM_MAP = new Dictionary<UnitId.ID, UnitParamData>
	{
		{ UnitId.ID.ZERO, new UnitParamData(UnitId.ID.ZERO, "Zero", "ZERO", "ｰ", UnitId.ID.ZERO, 0, 100, 8, 1, 1, 2, 1, 1, 1, 1, FieldId.ID.PLAIN) },
		{ UnitId.ID.DOLL, new UnitParamData(UnitId.ID.DOLL, "Doll", "KING", "ｷﾝｸﾞ", UnitId.ID.ZERO, 1, 160, 0, 1, -3, 5, 1, 1, 1, 1, FieldId.ID.PLAIN) },
		{ UnitId.ID.RANDOM, new UnitParamData(UnitId.ID.RANDOM, "Random", "RANDOM", "ﾗﾝﾀﾞﾑ", UnitId.ID.ZERO, 2, 60, 6, 0, 0, 0, 0, 0, 0, 0, FieldId.ID.PLAIN) },
		{ UnitId.ID.KNIGHT, new UnitParamData(UnitId.ID.KNIGHT, "Knight", "KNIGHT", "ﾅｲﾄ", UnitId.ID.LUCIFER, 3, 130, 13, 2, 3, 3, 2, 1, 3, 2, FieldId.ID.PLAIN) },
		{ UnitId.ID.DRAGOON, new UnitParamData(UnitId.ID.DRAGOON, "Dragoon", "DRAGOON", "ﾄﾞﾗｸﾞｰﾝ", UnitId.ID.SKULLKNIGHT, 4, 100, 12, 4, 3, 2, 2, 2, 3, 4, FieldId.ID.PLAIN) },
		{ UnitId.ID.MONK, new UnitParamData(UnitId.ID.MONK, "Monk", "MONK", "ﾓﾝｸ", UnitId.ID.SLIMEKING, 5, 160, 12, 3, 3, 5, 1, 1, 3, 3, FieldId.ID.HAUNTED) },
		{ UnitId.ID.HUNTER, new UnitParamData(UnitId.ID.HUNTER, "Hunter", "HUNTER", "ﾊﾝﾀｰ", UnitId.ID.MACHINIST, 6, 100, 10, 3, 2, 2, 5, 4, 1, 3, FieldId.ID.RIVERSIDE) },
		{ UnitId.ID.LUCIFER, new UnitParamData(UnitId.ID.LUCIFER, "Lucifer", "LUCIFER", "ﾙｼﾌｧｰ", UnitId.ID.KNIGHT, 7, 100, 8, 3, 2, 2, 4, 5, 1, 3, FieldId.ID.TUNNEL) },
		{ UnitId.ID.SLIMEKING, new UnitParamData(UnitId.ID.SLIMEKING, "Slimeking", "SLIMEKING", "ｽﾗｲﾑｷﾝｸﾞ", UnitId.ID.PIRATES, 8, 140, 12, 2, 3, 4, 1, 2, 2, 2, FieldId.ID.WATERWAY) },
		{ UnitId.ID.WARRIOR, new UnitParamData(UnitId.ID.WARRIOR, "Warrior", "WARRIOR", "ｳｫｰﾘｱｰ", UnitId.ID.GUNMAN, 9, 140, 14, 1, 4, 4, 2, 1, 2, 1, FieldId.ID.CAVE) },
		{ UnitId.ID.SKULLKNIGHT, new UnitParamData(UnitId.ID.SKULLKNIGHT, "Skullknight", "SKULLKNIGHT", "ｽｶﾙﾅｲﾄ", UnitId.ID.NECROMANCER, 10, 140, 12, 1, 3, 4, 3, 3, 1, 1, FieldId.ID.TUNNEL) },
		{ UnitId.ID.MACHINIST, new UnitParamData(UnitId.ID.MACHINIST, "Machinist", "MACHINIST", "ﾏｼｰﾅﾘｰ", UnitId.ID.GENTLEMAN, 11, 80, 10, 1, 2, 1, 4, 3, 4, 1, FieldId.ID.FACTORY) },
		{ UnitId.ID.PIRATES, new UnitParamData(UnitId.ID.PIRATES, "Pirates", "PIRATE", "ﾊﾟｲﾚｰﾂ", UnitId.ID.CACTUSBALL, 12, 100, 10, 2, 2, 2, 4, 4, 1, 2, FieldId.ID.BEACH) },
		{ UnitId.ID.ANGEL, new UnitParamData(UnitId.ID.ANGEL, "Angel", "ANGEL", "ｴﾝｼﾞｪﾙ", UnitId.ID.DEATH, 13, 100, 10, 4, 2, 2, 5, 3, 2, 4, FieldId.ID.HILL) },
		{ UnitId.ID.CATWOMAN, new UnitParamData(UnitId.ID.CATWOMAN, "Catwoman", "CATWOMAN", "ﾆｬﾝｺ", UnitId.ID.PRINCESS, 14, 100, 12, 3, 3, 2, 2, 1, 5, 3, FieldId.ID.RIVERSIDE) },
		{ UnitId.ID.PRINCESS, new UnitParamData(UnitId.ID.PRINCESS, "Princess", "PRINCESS", "ﾌﾟﾘﾝｾｽ", UnitId.ID.HUNTER, 15, 100, 8, 3, 1, 2, 2, 5, 2, 3, FieldId.ID.HILL) },
		{ UnitId.ID.SWORDSMAN, new UnitParamData(UnitId.ID.SWORDSMAN, "Swordsman", "SWORDSMAN", "ｹﾝｺﾞｳ", UnitId.ID.ANGEL, 16, 100, 12, 2, 3, 2, 2, 3, 3, 2, FieldId.ID.HAUNTED) },
		{ UnitId.ID.BIRDMAN, new UnitParamData(UnitId.ID.BIRDMAN, "Birdman", "BIRDMAN", "ﾊﾞｰﾄﾞﾏﾝ", UnitId.ID.BATTLECRAB, 17, 120, 10, 5, 2, 3, 1, 2, 4, 5, FieldId.ID.HILL) },
		{ UnitId.ID.BATTLECRAB, new UnitParamData(UnitId.ID.BATTLECRAB, "Battlecrab", "BATTLECRAB", "ﾊﾞﾄﾙｸﾗﾌﾞ", UnitId.ID.DRAGOON, 18, 160, 12, 1, 3, 5, 3, 4, 1, 1, FieldId.ID.BEACH) },
		{ UnitId.ID.CACTUSBALL, new UnitParamData(UnitId.ID.CACTUSBALL, "Cactusball", "CACTUSBALL", "ｻﾎﾞﾃﾝﾎﾞｰﾙ", UnitId.ID.MONK, 19, 120, 12, 1, 3, 3, 1, 3, 4, 1, FieldId.ID.BEACH) },
		{ UnitId.ID.DEATH, new UnitParamData(UnitId.ID.DEATH, "Death", "DEATH", "ﾃﾞｽ", UnitId.ID.WARRIOR, 20, 80, 16, 2, 5, 1, 2, 4, 5, 2, FieldId.ID.TUNNEL) },
		{ UnitId.ID.GUNMAN, new UnitParamData(UnitId.ID.GUNMAN, "Gunman", "GUNMAN", "ｶﾞﾝﾏﾝ", UnitId.ID.SWORDSMAN, 21, 100, 10, 1, 2, 2, 4, 3, 3, 1, FieldId.ID.PLAIN) },
		{ UnitId.ID.GOBLIN, new UnitParamData(UnitId.ID.GOBLIN, "Goblin", "GOBLIN", "ｺﾞﾌﾞﾘﾝ", UnitId.ID.NINJA, 22, 100, 10, 2, 2, 2, 2, 2, 2, 2, FieldId.ID.CAVE) },
		{ UnitId.ID.STUMPY, new UnitParamData(UnitId.ID.STUMPY, "Stumpy", "STUMPY", "ｶﾌﾞ", UnitId.ID.PRIEST, 23, 120, 12, 1, 3, 3, 2, 4, 1, 1, FieldId.ID.CAVE) },
		{ UnitId.ID.NINJA, new UnitParamData(UnitId.ID.NINJA, "Ninja", "NINJA", "ﾆﾝｼﾞｬ", UnitId.ID.GOBLIN, 24, 80, 10, 2, 2, 1, 4, 5, 5, 2, FieldId.ID.TUNNEL) },
		{ UnitId.ID.PRIEST, new UnitParamData(UnitId.ID.PRIEST, "Priest", "PRIEST", "ﾌﾟﾘｰｽﾄ", UnitId.ID.STUMPY, 25, 100, 10, 2, 2, 2, 3, 3, 1, 2, FieldId.ID.HAUNTED) },
		{ UnitId.ID.GENTLEMAN, new UnitParamData(UnitId.ID.GENTLEMAN, "Gentleman", "GENTLEMAN", "ｼﾞｪﾝﾄﾙﾏﾝ", UnitId.ID.BIRDMAN, 26, 100, 10, 2, 2, 2, 3, 3, 3, 2, FieldId.ID.HAUNTED) },
		{ UnitId.ID.NECROMANCER, new UnitParamData(UnitId.ID.NECROMANCER, "Necromancer", "NECROMANCER", "ﾈｸﾛﾏﾝｻｰ", UnitId.ID.CATWOMAN, 27, 80, 8, 2, 1, 1, 3, 4, 1, 2, FieldId.ID.CAVE) },
	};
	
	public static UnitParamData GetParam(UnitId.ID id)
	{
		// Any id without a row, such as NUM or a value cast from an out-of-range int, gets the
		// ZERO row, so callers always receive a non-null result.
		if (PARAM_MAP.ContainsKey(id) == true)
		{
			return PARAM_MAP[id];
		}
		else
		{
			return PARAM_MAP[UnitId.ID.ZERO];
		}
	}
}
