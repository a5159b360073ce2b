/*
 * Slime ball put down with a slow slide that lives for 1.5 s. It loops LIST_PIC every 0.1 s and,
 * in its last 0.3 s, shows three fading sprites before disabling. Put sets the lifetime and
 * motion, and SubBulletUpdate runs both the loop and the countdown. There is no field check, so
 * the lifetime is what removes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [沼の球]スライムボール
/// </summary>
public class BulletSlimeBall : BaseBullet
{
    private const float PIC_CHANGE_INTERVAL = 0.1f;
    private const float LIFE_TIME = 1.5f;
    private const float DELETE_ACTION_TIME2 = 0.05f;
    private const float DELETE_ACTION_TIME1 = 0.15f;
    /// <summary>
    /// These are thresholds of remaining life: below 0.3 s shows fade frame 0, below 0.15 s frame
    /// 1, and below 0.05 s frame 2.
    /// </summary>
    private const float DELETE_ACTION_TIME0 = 0.3f;

    public GameObject POSE;                 //モーション
    public SpriteRenderer SPRITE;           //通常時画像
    public List<Sprite> LIST_PIC;           //通常時画像リスト
    public List<Sprite> LIST_PIC2;          //消える時画像リスト

    private float mPicChangeCount;
    private int mCurrentPicIndex;   //現在の画像番号
    private float mLifeTime;

    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.SLIME_BALL;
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
    // +重力計算の＊値を得る
    //============================================================
    protected override float SubGetGravityRatio()
    {
        return 0.8f;
    }
    //============================================================
    // +地面接地時の摩擦力
    //============================================================
    protected override float SubGetLandFriction()
    {
        return 0.5f;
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
            mCurrentPicIndex++;
            if (mCurrentPicIndex >= LIST_PIC.Count)
            {
                mCurrentPicIndex = 0;
            }
            // Once life is under 0.3 s, the fade check below overwrites this loop frame in the
            // same update, so the fade frames win.
            SPRITE.sprite = LIST_PIC[mCurrentPicIndex];
        }

        mLifeTime -= deltaTime;
        // The checks run from the smallest threshold up, so the first true one picks the latest
        // fade frame; for example, 0.1 s left matches < 0.15 and shows LIST_PIC2[1]. LIST_PIC2
        // needs three sprites.
        if(mLifeTime <= 0.0f)
        {
            SetObjEnable(false);
        }
        else if(mLifeTime < DELETE_ACTION_TIME2)
        {
            SPRITE.sprite = LIST_PIC2[2];
        }
        else if (mLifeTime < DELETE_ACTION_TIME1)
        {
            SPRITE.sprite = LIST_PIC2[1];
        }
        else if (mLifeTime < DELETE_ACTION_TIME0)
        {
            SPRITE.sprite = LIST_PIC2[0];
        }

    }

    //============================================================
    // 置く
    //============================================================
    public void Put(BaseUnit user, float posX, float posY, float powerX)
    {
        InitBullet(user);
        // The lifetime restarts on each Put, so a ball that is put again gets the full 1.5 s.
        mLifeTime = LIFE_TIME;

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0);


        SPRITE.sprite = LIST_PIC[0];

        // Example: powerX -2 faces left and walks at -1.0. Put makes no DoJump call, so any
        // vertical motion comes from gravity 0.8.
        DoWalk(powerX * 0.5f);
    }
}
