/*
 * Fire bullet that flies straight at an angle taken from the shot power, flickering between two
 * flight frames, then bursts into a two-frame ending on a hit or on reaching the ground. Shoot
 * sets position, facing, rotation and fly velocity. SubBulletUpdate runs a small frame state held
 * in mPicIndex and removes the bullet once it leaves the field. DoBurst is shared by the hit
 * reaction and the ground check, and moves that state to the burst frames. PIC_LIST must hold at
 * least four sprites, indices 0 to 3.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [火炎]ファイア２
/// </summary>
public class BulletFire : BaseBullet
{
    private const float FLY_SPEED_OFFSET = 0.75f;
    /// <summary>
    /// Speed is total shot power times this ratio plus FLY_SPEED_OFFSET, so even zero power gives a
    /// speed of 0.75.
    /// </summary>
    private const float FLY_SPEED_RATIO = 0.75f;
    private const float PIC_INTERVAL = 0.05f;

    public SpriteRenderer POSE;            //モーション

    public List<Sprite> PIC_LIST;

    private float mPicTime;
    /// <summary>
    /// Frame state: 0 and 1 are the alternating flight frames, and 2 and 3 are the burst frames; a
    /// value of 2 or more means the burst has begun.
    /// </summary>
    private int mPicIndex;
	
    //=============================
    // public
    //=============================
	//============================================================
	// +弾IDを得る
	//============================================================
	protected override BulletId.ID SubGetBulletId()
	{
        return BulletId.ID.FIRE;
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
    // +当たった時
    //============================================================
    protected override void SubDoHitReaction()
    {
        DoBurst();
    }

    //============================================================
    // +更新
    //============================================================
    protected override void SubBulletUpdate(float deltaTime)
    {
        mPicTime -= deltaTime;
        if (mPicTime <= 0.0f)
        {
            mPicTime = PIC_INTERVAL;
            // On each 0.05 s tick, flight toggles between 0 and 1, while the burst goes from 2 to
            // 3 and the tick after frame 3 disables the bullet. So frame 2 shows for whatever is
            // left of the current interval and frame 3 for one full interval.
            switch(mPicIndex)
            {
                case 0: case 1:
                    mPicIndex = 1 - mPicIndex;
                    POSE.sprite = PIC_LIST[mPicIndex];
                    break;
                case 2:
                    mPicIndex = 3;
                    POSE.sprite = PIC_LIST[mPicIndex];
                    break;
                case 3:
                    SetObjEnable(false);
                    break;
            }
        }

        //向きに関わらず場外に出た場合は弾を消す
        if (GetPosX() < GameConst.BULLET_FIELD_LEFT_X || GetPosX() > GameConst.BULLET_FIELD_RIGHT_X || GetPosY() > GameConst.BULLET_FIELD_TOP_Y )
        {
            // There is no lower Y bound here, because the ground check below bursts the bullet
            // instead of removing it.
            SetObjEnable(false);
        }


        //地面に着いたら弾はすぐに消える
        if (GetPosY() <= 0)
        {
            // DoBurst's guard stops repeated calls on later frames, while the bullet stays at or
            // below 0, from restarting the burst.
            DoBurst();
        }
    }
	
    //============================================================
    // 撃つ
    //============================================================
	public void Shoot(BaseUnit user , float posX , float posY , float powerX , float powerY)
	{
		InitBullet( user );

        SetPosX(posX);
        SetPosY(posY);
        SetLeftFlg(powerX < 0);

        mPicTime = PIC_INTERVAL;
        mPicIndex = 0;

        POSE.sprite = PIC_LIST[mPicIndex];

        // Example: powerX = -3 and powerY = 4 give an angle of atan2(4, 3) ≈ 53.13°, total power
        // 5, and speed 5 × 0.75 + 0.75 = 4.5, so fly move ≈ (2.7, 3.6). Using |powerX| keeps the X
        // component non-negative; the sign of powerX reaches only SetLeftFlg.
        float flyRad = Mathf.Atan2(powerY , Mathf.Abs(powerX));
        float totalPower = Mathf.Sqrt(powerX * powerX + powerY * powerY);

        float flySpeed = totalPower * FLY_SPEED_RATIO + FLY_SPEED_OFFSET;

        MyGameobjectUtil.SetLocalEulerZ(POSE.gameObject, flyRad * Mathf.Rad2Deg);
        SetFlyMove(Mathf.Cos(flyRad) * flySpeed , Mathf.Sin(flyRad) * flySpeed);
	}

    private void DoBurst()
    {
        // Once the burst has started, later hits or ground contact do nothing, so the burst runs
        // only once.
        if (mPicIndex >= 2)
            return;

        // Stops movement and clears the flight rotation so the burst frames are drawn upright
        // where the bullet stopped.
        SetFlyMove(0.0f, 0.0f);
        MyGameobjectUtil.SetLocalEulerZ(POSE.gameObject, 0.0f);

        mPicIndex = 2;
        POSE.sprite = PIC_LIST[mPicIndex];
    }
}
