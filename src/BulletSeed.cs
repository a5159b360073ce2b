/*
 * Seed that flies on a gravity arc, stops where it lands and plays a growth animation. While the
 * frame at LEAF_PIC_INDEX shows, its attack collider is enabled for LEAF_TIME; the remaining
 * frames then play and the bullet disables. mAnimeIndex is the shared state: 0 means still flying,
 * Shoot sets it, SubLanding moves it to 1, and SubBulletUpdate advances it. LetDry cuts the leaf
 * phase short.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [蔓]シード（？）
/// </summary>
public class BulletSeed : BaseBullet
{
    private const float FLY_SPEED_RATIO = 1.0f;
    private const float ANIME_INTERVAL = 0.1f;
    private const int LEAF_PIC_INDEX = 3;
    private const float LEAF_TIME = 2.0f;

    public SpriteRenderer SPRITE_POSE;      //モーション
    public List<Sprite> LIST_PIC_ANIME;     //画像リスト
    public BulletAttackCollider ATK_COLLIDER;   //攻撃コライダー

    private float mAnimeCount;
    private int mAnimeIndex;
    /// <summary>
    /// Once set, the hold on the leaf frame is dropped at the next update.
    /// </summary>
    private bool mDryFlg;       //枯れたかどうか

    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.SEED;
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
        return EffectId.ID.SLASH;
    }
    //============================================================
    // +攻撃時効果音ＩＤ
    //============================================================
    protected override SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_SLASH;
    }
    //============================================================
    // +重力計算の＊値を得る
    //============================================================
    protected override float SubGetGravityRatio()
    {
        return 1.0f;
    }
    //============================================================
    // +地面に着いた時
    //============================================================
    protected override void SubLanding(float jumpMoveY)
    {
        DoWalk(0.0f);

        // Only the first landing starts the growth; later landings just stop horizontal movement.
        if (mAnimeIndex == 0)
        {
            mAnimeCount = ANIME_INTERVAL;
            mAnimeIndex = 1;
            SPRITE_POSE.sprite = LIST_PIC_ANIME[mAnimeIndex];
        }
    }
    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        // An index of 0 means the seed is still in flight, so no animation runs.
        if (mAnimeIndex > 0)
        {
            if (mDryFlg && mAnimeIndex == LEAF_PIC_INDEX)
            {
                // Forcing the count to zero makes the leaf frame advance on this update, cutting
                // the 2.0 s hold. If LetDry came earlier, the leaf frame lasts only one update
                // once it is reached.
                mAnimeCount = 0.0f;
            }

            mAnimeCount -= deltaTime;
            if (mAnimeCount <= 0.0f)
            {
                mAnimeCount = ANIME_INTERVAL;
                mAnimeIndex++;
                if (mAnimeIndex >= LIST_PIC_ANIME.Count)
                {
                    SetObjEnable(false);
                    return;
                }
                SPRITE_POSE.sprite = LIST_PIC_ANIME[mAnimeIndex];

                // Timeline after landing: frame 1 for 0.1 s, frame 2 for 0.1 s, then frame 3 with
                // the collider on for 2.0 s. Each later frame shows for 0.1 s with the collider
                // off, and past the last frame the bullet disables.
                if (mAnimeIndex == LEAF_PIC_INDEX)
                {
                    ATK_COLLIDER.gameObject.SetActive(true);
                    mAnimeCount = LEAF_TIME;
                }
                else
                {
                    ATK_COLLIDER.gameObject.SetActive(false);
                }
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

        // The collider starts off, so the seed cannot strike while flying.
        ATK_COLLIDER.gameObject.SetActive(false);

        mDryFlg = false;
        mAnimeIndex = 0;
        SPRITE_POSE.sprite = LIST_PIC_ANIME[mAnimeIndex];

        // With a ratio of 1.0, power is used as the velocity directly, and the sign of powerX
        // gives both the facing and the walk direction.
        DoWalk(powerX * FLY_SPEED_RATIO);
        DoJump(powerY * FLY_SPEED_RATIO);
    }

    //============================================================
    // 枯れる
    //============================================================
    public void LetDry()
    {
        mDryFlg = true;
    }
}
