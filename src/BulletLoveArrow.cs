/*
 * Arrow that follows a gravity arc set by the shot power, turns its sprite to match its current
 * velocity, and switches to a stationary explosion animation when it lands or hits. The exploding
 * state is the explosion sprite being active, which also zeroes gravity and blocks a second
 * explosion. A value of mExplosionCount above zero tells the update loop that frames are
 * advancing. The bullet ends by disabling after the last explosion frame, or on leaving the field.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [愛]ラブアロー
/// </summary>
public class BulletLoveArrow : BaseBullet
{
    private const float FLY_SPEED_OFFSET = 0.5f;
    /// <summary>
    /// Speed is power magnitude × 1.5 + 0.5; for example, power (2, 0) gives 3.5.
    /// </summary>
    private const float FLY_SPEED_RATIO = 1.5f;
    private const float EXPLOSION_INTERVAL = 0.08f;

    public SpriteRenderer SPRITE_ARROW;             //矢側
    public SpriteRenderer SPRITE_EXPLOSION;         //爆発側

    public List<Sprite> LIST_PIC_EXPLOSION;         //爆発画像リスト

    private float mExplosionCount;
    private int mExplosionIndex;
			
    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.LOVE_ARROW;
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
        // Zero gravity while exploding keeps the explosion where DoExplosion stopped it.
        return IsExplosion() ? 0.0f : 0.75f;
    }
    //============================================================
    // +地面接地時の摩擦力
    //============================================================
    protected override float SubGetLandFriction()
    {
        return 999.0f;
    }
    //============================================================
    // +地面に着いた時
    //============================================================
    protected override void SubLanding(float jumpMoveY)
    {
        // Landing and hitting trigger the same explosion, and both are guarded so it starts only
        // once.
        if (!IsExplosion())
        {
            DoExplosion(0);
        }
    }
    //============================================================
    // +当たった時
    //============================================================
    protected override void SubDoHitReaction()
    {
        if (!IsExplosion())
        {
            DoExplosion(0);
        }
    }

    //============================================================
    // 更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        if (mExplosionCount > 0.0f)
        {
            mExplosionCount -= deltaTime;
            if (mExplosionCount <= 0.0f)
            {
                // Every 0.08 s the explosion advances one frame, and after the last frame the
                // bullet disables, so N frames take about N × 0.08 s.
                mExplosionCount = EXPLOSION_INTERVAL;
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
        else
        {
            //矢の向き
            float flyRad = Mathf.Atan2(GetJumpMoveY(), Mathf.Abs(GetWalkMoveX()));
            // The angle comes from the live velocity, so the arrow tips downward as gravity bends
            // the arc. Using |walk X| keeps the angle in the same range as the one set at Shoot.
            MyGameobjectUtil.SetLocalEulerZ(SPRITE_ARROW.gameObject, flyRad * Mathf.Rad2Deg);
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

        //水平移動量が 0 だとその場で上に飛んでいくので、最低速度は確保する
        if(Mathf.Abs(powerX) < 0.05f)
        {
            // Example: powerX 0.01 becomes 0.05, -0.02 becomes -0.05, and exactly 0 becomes +0.05,
            // so a straight-up shot drifts right.
            powerX = 0.05f * (powerX >= 0 ? 1 : -1);
        }

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0);

        SPRITE_ARROW.gameObject.SetActive(true);
        SPRITE_EXPLOSION.gameObject.SetActive(false);
        // Zero marks the arrow as not exploding for SubBulletUpdate, so its rotation branch runs.
        mExplosionCount = 0.0f;

        float flyRad = Mathf.Atan2(powerY, Mathf.Abs(powerX));
        float powerXY = Mathf.Sqrt(powerX * powerX + powerY * powerY);
        float flySpeed = powerXY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET;

        MyGameobjectUtil.SetLocalEulerZ(SPRITE_ARROW.gameObject, flyRad * Mathf.Rad2Deg);

        // IsLeft is read after SetLeftFlg above, and it alone sets the sign of the horizontal
        // speed, since the cosine term is never negative here.
        DoWalk(Mathf.Cos(flyRad) * flySpeed * (IsLeft() ? -1 : 1));
        // Example: power (-1, 1) gives an angle of 45° and speed √2 × 1.5 + 0.5 ≈ 2.62, so walk ≈
        // -1.85 and jump ≈ 1.85.
        DoJump(Mathf.Sin(flyRad) * flySpeed);
    }

    //============================================================
    // 爆発しているか
    //============================================================
    private bool IsExplosion()
    {
        // activeInHierarchy is false whenever the object or any parent is inactive, so this is
        // true only while the explosion sprite is actually live.
        return SPRITE_EXPLOSION.gameObject.activeInHierarchy;
    }

    //============================================================
    // 爆発
    //============================================================
    private void DoExplosion(int startIndex)
    {
        // Zeroing walk and jump stops the arrow in place; together with zero gravity it stays
        // there for the whole explosion.
        DoWalk(0.0f);
        DoJump(0.0f);
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_LOVE);

        mExplosionIndex = startIndex;

        SPRITE_ARROW.gameObject.SetActive(false);
        SPRITE_EXPLOSION.gameObject.SetActive(true);

        SPRITE_EXPLOSION.sprite = LIST_PIC_EXPLOSION[mExplosionIndex];
        // A positive count here starts the explosion branch in SubBulletUpdate. startIndex must be
        // a valid index of LIST_PIC_EXPLOSION.
        mExplosionCount = EXPLOSION_INTERVAL;
    }
}
