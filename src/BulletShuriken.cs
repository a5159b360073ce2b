/*
 * Star that flies straight at the angle of the shot power but always at speed 1.8, alternating
 * between two sprites every 0.2 s. It vanishes on its hit reaction or on leaving the field. Its
 * facing comes from a separate flag rather than from the sign of the power, and SetColor tints its
 * sprite.
 */
using UnityEngine;

/// <summary>
/// [星]シュリケン
/// </summary>
public class BulletShuriken : BaseBullet
{
    private const float FLY_SPEED = 1.8f;

    public SpriteRenderer SPRITE_POSE;      //モーション
    public Sprite PIC_1;
    public Sprite PIC_2;

    private float mAnimeCount;
    private int mPicIndex;

    /// <summary>
    /// This is the alternation period used by SubBulletUpdate; each sprite stays for 0.2 s.
    /// </summary>
    private float ANIME_INTERVAL = 0.2f;
			
    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.SHURIKEN;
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
    // 更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        mAnimeCount -= deltaTime;
        if (mAnimeCount <= 0.0f)
        {
            mAnimeCount = ANIME_INTERVAL;

            // Toggles the index between 0 and 1; 0 shows PIC_1 and 1 shows PIC_2.
            mPicIndex = 1 - mPicIndex;
            SPRITE_POSE.sprite = (mPicIndex == 0 ? PIC_1 : PIC_2);
        }

        //向きに関わらず場外に出た場合は弾を消す
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() < 0.0f || GetPosY() > GameConst.BULLET_FIELD_TOP_Y)
        {
            SetObjEnable(false);
        }
    }

    //============================================================
    // +当たった時の反応を処理する
    //============================================================
    protected override void SubDoHitReaction()
    {
        //プレイヤを当てたときは消える
        SetObjEnable(false);
    }

    //============================================================
    // 撃つ
    //============================================================
	public void Shoot(BaseUnit user , bool leftFlg , float posX, float posY , float powerX , float powerY)
	{
		InitBullet( user );

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(leftFlg);

        // Only the direction of the power matters: power (-1, 1) and (-5, 5) both give 45° and a
        // move of about (1.27, 1.27). Since |powerX| is used, the X component is never negative
        // and leftFlg alone sets the facing.
        float flyRad = Mathf.Atan2(powerY , Mathf.Abs(powerX));
        float flySpeed = FLY_SPEED;

        SetFlyMove(Mathf.Cos(flyRad) * flySpeed , Mathf.Sin(flyRad) * flySpeed);
	}

    //============================================================
    // 色設定
    //============================================================
    public void SetColor(ColorId.ID color)
    {
        // ColorMaster maps the id to a color. Setting it on the renderer tints both animation
        // sprites, since they share this renderer.
        SPRITE_POSE.color = ColorMaster.GetColor(color);
    }
}
