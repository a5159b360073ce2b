/*
 * A spinning bone thrown in an arc under full gravity. Shoot places it and sets its facing and
 * speed from the throw, and SubBulletUpdate turns its sprite every frame. The bone is disabled as
 * soon as it lands, hits a unit or leaves the bullet field, so it never rests on the ground.
 */
using UnityEngine;

/// <summary>
/// [骨]ボーン
/// </summary>
public class BulletBone : BaseBullet
{
    /// <summary>
    /// The throw scales the power by 1.2 and adds 0.3 upward; the bone spins 720 degrees a second.
    /// </summary>
    private const float FLY_SPEED_RATIO = 1.2f;
    private const float FLY_SPEED_OFFSET_Y = 0.3f;
    /// <summary>
    /// Degrees per second; at a deltaTime of 1/60 the sprite turns 12 degrees a frame.
    /// </summary>
    private const float ROTATE_SPEED = 720.0f;

    public SpriteRenderer SPRITE_POSE;      //モーション

    /// <summary>
    /// Grows more negative while the bone flies, and only Shoot resets it to 0.
    /// </summary>
    private float mRotateDeg;

    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.BONE;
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
        return 1.0f;
    }
    //============================================================
    // +地面に着いた時
    //============================================================
    protected override void SubLanding(float jumpMoveY)
    {
        // Landing ends the bullet at once; it has no bounce or resting state.
        SetObjEnable(false);
    }
    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        // Spins forward; the body's mirrored scale turns it the other way when facing left.
        mRotateDeg -= ROTATE_SPEED * deltaTime;
        // Unity reduces the angle to an equivalent rotation, so the ever-growing value still gives
        // a smooth spin.
        MyGameobjectUtil.SetLocalEulerZ(SPRITE_POSE.gameObject, mRotateDeg);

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
        // The bone disappears on its first hit.
        SetObjEnable(false);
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

        // Each throw starts the spin from upright, whatever angle the last throw ended on.
        mRotateDeg = 0.0f;

        // Example: powerX 1 and powerY 0.5 give a walk of 1.2 and a jump of 0.5 × 1.2 + 0.3 = 0.9.
        DoWalk(powerX * FLY_SPEED_RATIO);
        DoJump(powerY * FLY_SPEED_RATIO + FLY_SPEED_OFFSET_Y);
    }
}
