/*
 * Wave launched with a forward push and a slight downward bias, which loops one sprite list while
 * airborne and another while grounded. Shoot sets the velocity and zeroes the animation timer.
 * SubBulletUpdate picks the list from IsJumping on each tick and removes the bullet once it leaves
 * the field.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ［衝撃］ショックウェーブ
/// </summary>
public class BulletShockWave : BaseBullet
{
    /// <summary>
    /// This is added to the scaled powerX in the facing direction, so even zero power moves the
    /// wave forward at 1.0.
    /// </summary>
    private const float FLY_SPEED_OFFSET_X = 1.0f;
    /// <summary>
    /// Added to the scaled powerY, so a flat shot starts moving slightly downward.
    /// </summary>
    private const float FLY_SPEED_OFFSET_Y = -0.25f;
    private const float FLY_SPEED_RATIO = 0.75f;
    private const float PIC_CHANGE_INTERVAL = 0.05f;

    public SpriteRenderer SPRITE_POSE;          //飛び中モーション
    public List<Sprite> LIST_PIC_JUMP;          //飛び中画像リスト

    public List<Sprite> LIST_PIC_LAND;          //接地時画像リスト

    private float mPicChangeCount;
    /// <summary>
    /// One index is shared by both lists and checked against whichever list is in use on each tick.
    /// </summary>
    private int mPicChangeIndex;
    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.SHOCKWAVE;
    }
    //============================================================
    // +場外に出られるかどうか
    //============================================================
    protected override bool IsAbleGoOutside()
    {
        return true;
    }
    //============================================================
    // +攻撃力を得る
    //============================================================
    protected override int SubGetDamagePower()
    {
        return GetParam().mDamage;
    }
    //============================================================
    // +攻撃時エフェクト
    //============================================================
    protected override EffectId.ID SubGetDamageEffect()
    {
        return EffectId.ID.PUNCH;
    }
    //============================================================
    // +攻撃時効果音ＩＤ
    //============================================================
    protected override SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_BLOW;
    }
    //============================================================
    // +地面接地時の摩擦力
    //============================================================
    protected override float SubGetLandFriction()
    {
        return 0.0f;
    }

    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        mPicChangeCount -= deltaTime;
        if (mPicChangeCount <= 0.0f)
        {
            mPicChangeCount = PIC_CHANGE_INTERVAL;
            mPicChangeIndex++;
            // The index keeps counting across a switch between air and ground, and wraps to 0 only
            // when it overruns the list now in use.
            if (IsJumping())
            {
                if (mPicChangeIndex >= LIST_PIC_JUMP.Count)
                {
                    mPicChangeIndex = 0;
                }
                SPRITE_POSE.sprite = LIST_PIC_JUMP[mPicChangeIndex];
            }
            else
            {
                if (mPicChangeIndex >= LIST_PIC_LAND.Count)
                {
                    mPicChangeIndex = 0;
                }
                SPRITE_POSE.sprite = LIST_PIC_LAND[mPicChangeIndex];
            }
        }

        //向きに関わらず場外に出た場合は弾を消す
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() < 0.0f || GetPosY() > GameConst.BULLET_FIELD_TOP_Y)
        {
            SetObjEnable(false);
        }
    }

    //============================================================
    // 撃つ
    //============================================================
    public void Shoot(BaseUnit user , float posX , float posY , float powerX , float powerY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0);

        // A zero count makes the first update pick a sprite at once. Because the index increments
        // first, the first frame shown is index 1, or 0 if that list has a single sprite.
        mPicChangeCount = 0.0f;
        mPicChangeIndex = 0;

        // Example: power (2, 0) gives walk 2 × 0.75 + 1.0 = 2.5 and jump -0.25, while power (-2,
        // 0) faces left with walk -2.5.
        DoWalk(powerX * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_X * (IsLeft() ? -1 : 1));
        DoJump(powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y);
    }
}
