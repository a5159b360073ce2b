/*
 * Shell that arcs under gravity and explodes into a stationary animation on landing or hitting;
 * Explosion can also place an explosion directly, with no flight. The exploding state is the
 * explosion sprite being active, which zeroes gravity and blocks a second DoExplosion. A value of
 * mExplosionCount above zero drives the frame advance every 0.06 s until the list ends and the
 * bullet disables. Leaving the field disables it at any time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 殻
/// </summary>
public class BulletShell : BaseBullet
{
    /// <summary>
    /// These offsets are added to the scaled shot power: 0.25 toward the facing direction on X and
    /// 1.0 upward on Y.
    /// </summary>
    private const float FLY_SPEED_OFFSET_X = 0.25f;
    private const float FLY_SPEED_OFFSET_Y = 1.0f;
    private const float FLY_SPEED_RATIO = 1.0f;
    private const float EXPLOSION_INTERVAL = 0.06f;

    public SpriteRenderer SPRITE_SHELL;         //殻
    public SpriteRenderer SPRITE_EXPLOSION;     //爆発

    public List<Sprite> LIST_PIC_EXPLOSION;     //爆発画像リスト

    private float mExplosionCount;
    private int mExplosionIndex;
			
    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.SHELL;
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
        return EffectId.ID.ZERO;
    }
    //============================================================
    // +攻撃時効果音ＩＤ
    //============================================================
    protected override SoundId.ID SubGetDamageSound()
    {
        return SoundId.ID.SE_ZERO;
    }
    //============================================================
    // +重力計算の＊値を得る
    //============================================================
    protected override float SubGetGravityRatio()
    {
        // Zero gravity during the explosion keeps it where DoExplosion stopped the shell.
        return IsExplosion() ? 0.0f : 1.2f;
    }
    //============================================================
    // +地面に着いた時
    //============================================================
    protected override void SubLanding(float jumpMoveY)
    {
        // A landing starts the explosion from frame 0, and only if it is not already exploding.
        if (!IsExplosion())
        {
            DoExplosion(0);
        }
    }
    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        if (mExplosionCount > 0.0f)
        {
            mExplosionCount -= deltaTime;
            if (mExplosionCount <= 0.0f)
            {
                mExplosionCount = EXPLOSION_INTERVAL;
                // With N frames, an explosion started at index 0 lasts about N × 0.06 s before the
                // bullet disables.
                mExplosionIndex++;
                if (mExplosionIndex >= LIST_PIC_EXPLOSION.Count)
                {
                    SetObjEnable(false);
                }
                else
                {
                    SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION[mExplosionIndex];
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
    // +当たった時
    //============================================================
    protected override void SubDoHitReaction()
    {
        if (!IsExplosion())
        {
            // A hit starts the explosion at frame 1, skipping the first frame that a landing or
            // Explosion shows. The hit explosion therefore ends one 0.06 s interval sooner, and
            // LIST_PIC_EXPLOSION needs at least two sprites.
            DoExplosion(1);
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

        SPRITE_SHELL.gameObject.SetActive(true);
        SPRITE_EXPLOSION.gameObject.SetActive(false);
        // Zero means no explosion is running, so the frame-advance branch stays idle during
        // flight.
        mExplosionCount = 0.0f;

        // Example: power (1, 0.5) gives walk 1.25 and jump 1.5, while power (-1, 0.5) faces left
        // and gives walk -1.25. IsLeft is read after SetLeftFlg, so the offset follows the sign of
        // powerX.
        DoWalk(powerX * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_X * (IsLeft() ? -1 : 1));
        DoJump(powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y);
    }

    //============================================================
    // 爆発する
    //============================================================
    public void Explosion(BaseUnit user , bool leftFlg , float posX , float posY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(leftFlg);

        // Shows the first explosion frame and plays SE_BOM immediately, without any flight phase.
        DoExplosion(0);
    }


    //============================================================
    // 爆発しているか
    //============================================================
    private bool IsExplosion()
    {
        // activeInHierarchy also needs every parent active, so this is true only while the
        // explosion sprite is actually live.
        return SPRITE_EXPLOSION.gameObject.activeInHierarchy;
    }

    //============================================================
    // 爆発
    //============================================================
    private void DoExplosion(int startIndex)
    {
        DoWalk(0.0f);
        DoJump(0.0f);
        // Each explosion plays SE_BOM once, and the IsExplosion guards limit it to one explosion
        // per shot.
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BOM);

        mExplosionIndex = startIndex;

        SPRITE_SHELL.gameObject.SetActive(false);
        SPRITE_EXPLOSION.gameObject.SetActive(true);

        SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION[mExplosionIndex];
        // A positive count here starts the frame advance in SubBulletUpdate. startIndex must be a
        // valid index of LIST_PIC_EXPLOSION.
        mExplosionCount = EXPLOSION_INTERVAL;
    }
}
