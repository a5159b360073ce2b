/*
 * Declares id enums for bullets, effects, colors, game modes, fields and sling directions, plus a
 * random field pick. Most of these enums start with ZERO and end with NUM, which serves as the
 * count and as an exclusive bound.
 */
using UnityEngine;
using UnityEngine.UI;

//
// 弾のID付け
//
public class BulletId
{
    public enum ID
    {
        ZERO,

        // 各ユニット固有
        COIN,   // 体力回復のコイン
        ARROW,
        LOVE_ARROW,
        DARK_BALL_S,
        DARK_BALL_M,
        DARK_BALL_L,
        SLIME_BALL,
        BONE,
        SHELL,
        SHOCKWAVE,
        SMOKEBALL,
        GUN,
        AQUA_BALL,
        SHURIKEN,
        SEED,
        FLASH,
        FIRE,
        SUMMON,
        NUM,
    }
}
public class EffectId
{
    public enum ID : int
    {
        ZERO,
        SLASH,
        STING,
        PUNCH,

        NUM,
    }
}
public class ColorId
{
    public enum ID
    {
        ZERO,
        WHITE,
        GRAY,
        BLACK,
        THEME_COLOR_ARCADE,
        THEME_COLOR_ENDLESS,
        THEME_COLOR_1P,
        THEME_COLOR_2P,
        THEME_COLOR_OTHER,
        BUTTON_TEXT,
        LEAF,

        NUM,
    }
}
public class GameModeId
{
    // ゲームモード
    public enum ID : int
    {
        /// <summary>
        /// TUTORIAL is 0 here, so it is the default value of an unset game mode field.
        /// </summary>
        TUTORIAL,
        ARCADE,
        ENDLESS,
        VS,
        TRAINING,
    }
}
public class FieldId
{
    public enum ID : int
    {
        ZERO,

        PLAIN,
        HILL,
        RIVERSIDE,
        BEACH,
        CAVE,
        TUNNEL,
        WATERWAY,
        HAUNTED,
        FACTORY,

        NUM,
    }

    public static FieldId.ID GetRandomField()
    {
        // Starts at PLAIN to skip ZERO; NUM as the exclusive bound keeps it out.
        return (FieldId.ID)RandomManager.Instance.GetIntRand( (int)FieldId.ID.PLAIN, (int)FieldId.ID.NUM );
    }
}
public class SlingDirectionId
{
    /// <summary>
    /// This enum has no NUM entry, so its size cannot be taken from the enum itself.
    /// </summary>
    public enum ID
    {
        ZERO,
        TOP,
        TOP_RIGHT,
        RIGHT,
        BOTTOM_RIGHT,
        BOTTOM,
    }
}
