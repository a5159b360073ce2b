/*
 * Stationary smoke puff that plays SMOKE_PIC_LIST once at 0.04 s per frame and then disables
 * itself. Smoke places it and shows frame 0, and SubBulletUpdate advances it. It never moves and
 * has no field check.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [煙]スモーク
/// </summary>
public class BulletSmoke : BaseBullet
{
    private const float ACTION_INTERVAL = 0.04f;

    public SpriteRenderer POSE;            //モーション

    public List<Sprite> SMOKE_PIC_LIST;

    private int mPicIndex;
    private float mPicTime;
			
    //============================================================
    // +弾IDを得る
    //============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.SMOKEBALL;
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
            mPicIndex++;
            // The index advances before this check, so with N sprites the Nth tick disables the
            // bullet about N × 0.04 s after Smoke; for example, 10 sprites last 0.4 s.
            if (mPicIndex >= SMOKE_PIC_LIST.Count)
            {
                SetObjEnable(false);
                // Returns before indexing the list, since mPicIndex now equals Count.
                return;
            }

            POSE.sprite = SMOKE_PIC_LIST[mPicIndex];
        }
    }

    //============================================================
    // 出す
    //============================================================
    public void Smoke(BaseUnit user , bool leftFlg , float posX , float posY)
    {
        InitBullet(user);

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(leftFlg);

        mPicIndex = 0;
        POSE.sprite = SMOKE_PIC_LIST[mPicIndex];
        // A full interval keeps frame 0 on screen for 0.04 s before the first advance.
        mPicTime = ACTION_INTERVAL;
    }
}
