/*
 * A water ball thrown in an arc. Shoot places it and gives it speed, and it flies under full
 * gravity until it lands or hits a unit; either one calls DoBurst. The burst stops all motion,
 * swaps the ball sprite for the burst sprite, steps through LIST_PIC_BURST one picture every
 * BURST_INTERVAL seconds, and then disables the object. Whether it has burst is read from the
 * burst sprite's active state, and mBurstCount doubles as the animation timer. Shoot must run
 * before each reuse so the ball shows again and the timer is zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [水]アクアボール
/// </summary>
public class BulletAquaBall : BaseBullet
{
    /// <summary>
    /// The throw doubles the power and adds 0.5 upward, so a level throw still arcs, while a
    /// throw straight down lands and bursts at once.
    /// </summary>
    private const float FLY_SPEED_RATIO = 2.0f;
    private const float FLY_SPEED_OFFSET_Y = 0.5f;
    /// <summary>
    /// Seconds each burst picture stays up. With four pictures: 0 at DoBurst, 1 at 0.06, 2 at 0.12,
    /// 3 at 0.18, and at 0.24 the index reaches 4 and the bullet is disabled.
    /// </summary>
    private const float BURST_INTERVAL = 0.06f;

    public SpriteRenderer SPRITE_BALL;          //水球
    public SpriteRenderer SPRITE_BURST;         //破裂

    public List<Sprite> LIST_PIC_BURST;         //破裂画像リスト

    /// <summary>
    /// Timer for the current burst picture: 0 while the ball flies, and restarted at BURST_INTERVAL
    /// on each step.
    /// </summary>
    private float mBurstCount;
    private int mBurstIndex;

    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.AQUA_BALL;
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
        // The burst itself plays the splash.
        return SoundId.ID.SE_ZERO;
    }
    //============================================================
    // +重力計算の＊値を得る
    //============================================================
    protected override float SubGetGravityRatio()
    {
        // The burst stays where it went off.
        return IsBurst() ? 0.0f : 1.0f;
    }
    //============================================================
    // +地面に着いた時
    //============================================================
    protected override void SubLanding(float jumpMoveY)
    {
        // The check keeps a second landing report from restarting the burst at its first picture.
        if (!IsBurst())
        {
            DoBurst();
        }
    }
    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        // Zero means the ball is still flying; a positive value steps through the burst frames.
        if (mBurstCount > 0.0f)
        {
            mBurstCount -= deltaTime;
            if (mBurstCount <= 0.0f)
            {
                // At most one picture advances per update, however long deltaTime is, because the
                // timer restarts at the full interval instead of carrying the overshoot.
                mBurstCount = BURST_INTERVAL;
                mBurstIndex++;
                if (mBurstIndex >= LIST_PIC_BURST.Count)
                {
                    // Past the last picture the bullet is disabled rather than wrapped, so the
                    // burst plays once.
                    SetObjEnable(false);
                }
                else
                {
                    SPRITE_BURST.sprite = LIST_PIC_BURST[mBurstIndex];
                }
            }
        }

        //向きに関わらず場外に出た場合は弾を消す
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() < 0.0f || GetPosY() > GameConst.BULLET_FIELD_TOP_Y)
        {
            // This test also runs during the burst, and any y below 0 counts as outside.
            SetObjEnable(false);
        }
    }
    //============================================================
    // +当たった時
    //============================================================
    protected override void SubDoHitReaction()
    {
        // A hit takes the same path as landing, and once the ball has burst, further hits do not
        // restart it.
        if (!IsBurst())
        {
            DoBurst();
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
        // Facing follows the sign of powerX, so a powerX of exactly 0 faces right.
        SetLeftFlg(powerX < 0);

        SPRITE_BALL.gameObject.SetActive(true);
        SPRITE_BURST.gameObject.SetActive(false);
        // Zero marks the ball as flying, so a reused bullet does not keep stepping an old burst.
        mBurstCount = 0.0f;

        // Example: powerX 0.5 and powerY 0 give a walk of 1.0 and a jump of 0 × 2 + 0.5 = 0.5. A
        // straight-down throw with powerY -1 gives a jump of -1.5.
        DoWalk(powerX * FLY_SPEED_RATIO);
        DoJump(powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y);
    }

    //============================================================
    // 破裂しているか
    //============================================================
    private bool IsBurst()
    {
        // activeInHierarchy is also false while a parent is inactive, so the ball then counts as
        // not burst.
        return SPRITE_BURST.gameObject.activeInHierarchy;
    }

    //============================================================
    // 破裂
    //============================================================
    private void DoBurst()
    {
        // Zeroing both speeds, together with the gravity ratio of 0 that SubGetGravityRatio
        // returns once burst, holds the burst where it went off.
        DoWalk(0.0f);
        DoJump(0.0f);
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SPLASH);

        mBurstIndex = 0;

        SPRITE_BALL.gameObject.SetActive(false);
        // From here IsBurst is true, which turns gravity off and blocks a second DoBurst.
        SPRITE_BURST.gameObject.SetActive(true);

        // Index 0 is read here, so LIST_PIC_BURST needs at least one picture.
        SPRITE_BURST.sprite = LIST_PIC_BURST[mBurstIndex];
        mBurstCount = BURST_INTERVAL;
    }
}
