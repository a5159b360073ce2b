/*
 * Stationary flash placed at a given position and facing; it plays FLASH_PIC_LIST once at 0.05 s
 * per frame and then disables itself. Flash sets up the state and SubBulletUpdate advances it. It
 * has no movement and no field check, and its hit uses the blow sound with no hit effect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [閃光]フラッシュ
/// </summary>
public class BulletFlash : BaseBullet
{
    private const float ACTION_INTERVAL = 0.05f;

    public SpriteRenderer POSE;            //モーション

    public List<Sprite> FLASH_PIC_LIST;

    private int mPicIndex;
    private float mPicTime;
			
    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.FLASH;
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
        return SoundId.ID.SE_BLOW;
    }

    //============================================================
    // 更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        mPicTime -= deltaTime;
        if (mPicTime <= 0.0f)
        {
            mPicTime = ACTION_INTERVAL;
            // The index advances before the bound check. With N sprites the last frame shows for
            // one interval and the bullet disables on the Nth tick, about N × 0.05 s after Flash;
            // for example, 6 sprites last about 0.3 s.
            mPicIndex++;
            if (mPicIndex >= FLASH_PIC_LIST.Count)
            {
                SetObjEnable(false);
                // Returns before indexing the list, since mPicIndex now equals Count.
                return;
            }

            POSE.sprite = FLASH_PIC_LIST[mPicIndex];
        }
    }

    //============================================================
    // 撃つ
    //============================================================
    public void Flash(BaseUnit user , bool leftFlg , float posX , float posY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(leftFlg);

        mPicIndex = 0;
        POSE.sprite = FLASH_PIC_LIST[mPicIndex];
        // Starting the timer at a full interval keeps frame 0 on screen for 0.05 s before the
        // first advance.
        mPicTime = ACTION_INTERVAL;
    }
}
