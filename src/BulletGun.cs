/*
 * Straight-line bullet fired either horizontally by Shoot or vertically by ShootTate, always at
 * speed 2.0, showing whichever of two pose objects matches the direction. It vanishes on its hit
 * reaction or when it leaves the field on any side, including below height 0.
 */
using UnityEngine;

/// <summary>
/// [銃]ガン
/// </summary>
public class BulletGun : BaseBullet
{
    private const float FLY_SPEED = 2.0f;

    /// <summary>
    /// Only one of the two poses is active at a time; each shoot method sets both explicitly.
    /// </summary>
    public GameObject POSE_YOKO;            //モーション（横）
    public GameObject POSE_TATE;            //モーション（縦）

    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.GUN;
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
    // 更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        //向きに関わらず場外に出た場合は弾を消す
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() < 0.0f || GetPosY() > GameConst.BULLET_FIELD_TOP_Y)
        {
            // Unlike the fire bullet, this bound also covers Y below 0, so a downward shot is
            // removed on reaching the ground.
            SetObjEnable(false);
        }
    }

    //============================================================
    // +当たった時の反応を処理する
    //============================================================
    protected override void SubDoHitReaction()
    {
        // The bullet disappears as soon as its hit reaction runs.
        SetObjEnable(false);
    }

    //============================================================
    // 撃つ
    //============================================================
	public void Shoot(BaseUnit user , bool leftFlg , float posX, float posY)
	{
		InitBullet( user );

        SetPosX( posX );
        SetPosY( posY );
        SetLeftFlg(leftFlg);
        POSE_YOKO.SetActive(true);
        POSE_TATE.SetActive(false);

        // X speed is passed as a positive 2.0 whatever leftFlg is; the facing flag set above is
        // the only place the direction enters.
        SetFlyMove(FLY_SPEED , 0.0f);
	}

    //============================================================
    // 撃つ（縦）
    //============================================================
	public void ShootTate(BaseUnit user , bool upFlg , float posX , float posY)
	{
		InitBullet( user );

        SetPosX( posX );
        SetPosY( posY );
        POSE_YOKO.SetActive(false);
        POSE_TATE.SetActive(true);

        // An upFlg of true gives +2.0 on Y and false gives -2.0. A downward shot starting near the
        // ground leaves the field as soon as Y drops below 0.
        SetFlyMove(0.0f , FLY_SPEED * (upFlg ? 1 : -1));
	}
}
