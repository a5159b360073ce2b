/*
 * Controls a slime unit whose top attack runs a pose sequence over several frames: rising, then
 * stopping at the top, then falling. Its grounded bottom attack drops slime balls from a two-slot
 * pool that GetSlimeBall builds on first use. SubUnitUpdate moves between poses based on vertical
 * speed and ticks the balls, and SubDoDeathAction disables them. The bottom direction branches
 * three ways: an airborne dive, a ball drop when a ball is free, or a small hop.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSlimeking : BaseUnit
{
    //=====================================
    //	変数
    //=====================================
    private const float JUMP_POWER = 1.4f;          //!< ジャンプ力

	private const int PIC_IDX_ATK_T = 10;			//!< 画像番号：攻撃 上
    private const int PIC_IDX_ATK_TR = 11;			//!< 画像番号：攻撃 右上
	private const int PIC_IDX_ATK_R = 12;			//!< 画像番号：攻撃 右
    private const int PIC_IDX_ATK_BR = 13;			//!< 画像番号：攻撃 右下
    private const int PIC_IDX_ATK_B = 14;			//!< 画像番号：攻撃 下
    /// <summary>
    /// Entered from the top pose by SubUnitUpdate, not by SubDoAttack.
    /// </summary>
    private const int PIC_IDX_JUMP_STOP = 15;		//!< 画像番号：攻撃 ジャンプ上限
    /// <summary>
    /// Entered from PIC_IDX_JUMP_STOP once falling, or set directly by the airborne bottom attack.
    /// </summary>
    private const int PIC_IDX_JUMP_DOWN = 16;		//!< 画像番号：攻撃 ジャンプ下降
    
    /// <summary>
    /// The bottom attack asks for two balls per drop. The check before it only requires that one is
    /// free.
    /// </summary>
    private const int MAX_SLIME_BALL_NUM = 2;

    public GameObject PREFAB_SLIME_BALL;            //!< スライム弾

    //=====================================
    //	関数
    //=====================================
    public UnitSlimeking()
    {
    }

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.SLIMEKING;
    }

    protected override float SubGetGravityRatio()
    {
        return 0.8f;
    }

    protected override void SubUnitUpdate( float deltaTime )
    {
        // The top pose switches to PIC_IDX_JUMP_STOP once vertical speed drops under 0.6, and that
        // pose switches to PIC_IDX_JUMP_DOWN under -0.6. A launch at 1.4 stays in the top pose
        // until gravity slows it below 0.6.
        switch( GetPicIndex() )
        {
        // 攻撃（上）
        case PIC_IDX_ATK_T:
            // ジャンプ上限に達すると、ポーズを変更
            if( GetJumpMoveY() < 0.6f ){ ChangePic( PIC_IDX_JUMP_STOP ); }
            break;
        // ジャンプ上限
        case PIC_IDX_JUMP_STOP:
            // 落下し始めると、ポーズを変更
            if( GetJumpMoveY() < -0.6f ){ ChangePic( PIC_IDX_JUMP_DOWN ); }
            break;
        }

        // スライム弾の更新
        if( mSlimeBallList != null )
        {
            // Ticks every pooled ball, enabled or not. The list is null until the first
            // GetSlimeBall call.
            foreach(BulletSlimeBall b in mSlimeBallList)
            {
                b.UpdateObj( deltaTime );
            }
        }
    }
    
    protected override int SubGetNowBodyPower()
    {
        switch( GetPicIndex() )
        {
        // Pose 3 deals no body damage. All other poses use the parameter's attack power.
        case 3:
            return 0;
        default:
            return GetParam().mAttackPower;
        }
    }

    protected override EffectId.ID SubGetNowAttackEffect()
    {
        return EffectId.ID.PUNCH;
    }
    
    protected override SoundId.ID SubGetNowAttackSound()
    {
        return SoundId.ID.SE_BLOW;
    }

    protected override void SubDoDeathAction()
    {
        // スライム弾を消す
        if (mSlimeBallList != null)
        {
            foreach (BulletSlimeBall b in mSlimeBallList)
            {
                b.SetObjEnable(false);
            }
        }
    }

    protected override void SubDoAttack( SlingDirectionId.ID dir, float powerX, float powerY )
    {
        // powerX が小さい値でも左右反転してほしくない仕様
        SetLeftFlg( powerX < 0.0f );
        
        switch( dir )
        {
        // 上
        case SlingDirectionId.ID.TOP:
            // Walk and sound apply only when DoUnitJump accepts the jump. The pose changes either
            // way.
            if( DoUnitJump( powerY * JUMP_POWER) )
            {
                DoWalk( powerX * 1.0f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_PUYON );
            }
            ChangePic( PIC_IDX_ATK_T );
            break;
        // 右上
        case SlingDirectionId.ID.TOP_RIGHT:
            if( DoUnitJump( powerY * JUMP_POWER * 1.2f) )
            {
                DoWalk( powerX * 1.2f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_PUYON );
            }
            ChangePic( PIC_IDX_ATK_TR );
            break;
        // 右
        case SlingDirectionId.ID.RIGHT:
            // Adds a push toward the facing side. Facing right with powerX 0.4, airborne gives
            // 0.56 and grounded gives 1.1.
            if( IsJumping() ) { DoWalk( powerX * 0.9f + 0.2f * (IsLeft() ? -1 : 1) ); }
            else              { DoWalk( powerX * 1.5f + 0.5f * (IsLeft() ? -1 : 1) ); }
            ChangePic( PIC_IDX_ATK_R );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_BLOW );
            break;
        // 右下
        case SlingDirectionId.ID.BOTTOM_RIGHT:
            // An airborne bottom-right reuses the right pose and jumps at powerY*1.2 without
            // JUMP_POWER. A grounded one only slides, at 2.0x plus 0.8 toward the facing side.
            if( IsJumping() )
            {
                ChangePic( PIC_IDX_ATK_R );
                DoWalk( powerX * 0.9f + 0.5f * (IsLeft() ? -1 : 1) );
                DoJump( powerY * 1.2f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_BLOW );
            }
            else
            {
                DoWalk( powerX * 2.0f + 0.8f * (IsLeft() ? -1 : 1) );
                ChangePic( PIC_IDX_ATK_BR );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SWING );
            }
            break;
        // 下
        case SlingDirectionId.ID.BOTTOM:
            if( IsJumping() )
            {
                ChangePic( PIC_IDX_JUMP_DOWN );
                DoWalk( 0.0f );
                // Dive jump is powerY*1.5 lowered by 0.25. Sideways movement is stopped.
                DoJump( powerY * 1.5f - 0.25f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SWING );
            }
            else if( IsAblePutSlimeBall() )
            {
                DoJump( powerY * JUMP_POWER * -0.5f );
                DoWalk( 0.0f );
                ChangePic( PIC_IDX_ATK_B );
                // The two balls sit 0.08 either side of the unit and get opposite-signed values,
                // so they spread in opposite directions.
                PutSlimeBall( GetPosX() + 0.08f, GetPosY(), powerY * -1.0f );
                PutSlimeBall( GetPosX() - 0.08f, GetPosY(), powerY *  1.0f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_PUYON );
            }
            else
            {
                // With no free ball, the unit makes a small hop of -0.25*powerY+0.25 in the top
                // pose, which then runs the pose sequence in SubUnitUpdate.
                DoJump( powerY * -0.25f + 0.25f );
                DoWalk( powerX * 1.0f );
                ChangePic( PIC_IDX_ATK_T );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_PUYON );
            }
            break;
        }
    }
    
    protected override float SubGetLandFriction()
    {
        // Uses a fixed 3.5 for charging and for poses without a case, not the base
        // CHARGING_LAND_FRICTION.
        if( IsCharging() ) { return 3.5f; }
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR: return 20.0f;
        case PIC_IDX_ATK_R:  return 5.0f;
        case PIC_IDX_ATK_BR:  return 3.0f;
        }
        return 3.5f;
    }
    
    protected override void SubDoCpuAction( BaseUnit enemy )
    {
        // Airborne scales both the charge time and the CPU wait by 0.7.
        float randomRange = IsJumping() ? 0.7f : 1.0f;
        if( IsAbleNextCpuCharge() )
        {
            // 着地前にスライム置くのを確率で抑制（空中以外にも影響ある）
            if ( RandomManager.Instance.GetRand() < 0.75f && ! IsJumping() && IsAblePutSlimeBall() )
            {
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), -90.0f, RandomManager.Instance.GetFloatRand(0.5f, 1.0f));
            }
            else
            {
                float enemyPosDeg = GetEnemyPosDeg(enemy);
                // 敵が同じ高さにいる場合は上方向に向かって飛ばす
                if( enemy.GetPosY() == GetPosY() )
                {
                    enemyPosDeg = IsLeft() ? RandomManager.Instance.GetFloatRand(100.0f, 160.0f) : RandomManager.Instance.GetFloatRand(20.0f, 80.0f);
                }
                ChargeStart( RandomManager.Instance.GetFloatRand(0.1f, 0.4f) * randomRange, enemyPosDeg);
            }
        }
        // The wait is random in [0.3, 1.2), scaled by randomRange, and set on every call.
        SetCpuWaitTime( RandomManager.Instance.GetFloatRand(0.3f, 1.2f) * randomRange );
    }
    
    //=====================================
    //	弾（スライム）関連
    //=====================================
    private bool IsAblePutSlimeBall()
    {
        return ( GetSlimeBall() != null ) ? true : false;
    }

    /// <summary>
    /// Returns false when no ball is free. The third argument carries the horizontal value passed
    /// by the bottom attack.
    /// </summary>
    private bool PutSlimeBall( float posX, float posY, float powerX )
    {
        BulletSlimeBall ball = GetSlimeBall();
        if( ball != null )
        {
            ball.Put( this, posX, posY, powerX );
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first disabled ball in list order, or null when both are enabled.
    /// </summary>
    private BulletSlimeBall GetSlimeBall()
    {
        // 初回にスライム生成
        if( mSlimeBallList == null )
        {
            mSlimeBallList = new List<BulletSlimeBall>();
            for( int i=0; i<MAX_SLIME_BALL_NUM; i++ )
            {
                // Each ball is a child of this unit at local (0, 0) and starts disabled.
                GameObject obj = (GameObject)Instantiate( PREFAB_SLIME_BALL, Vector3.zero, Quaternion.identity );
                obj.transform.SetParent( this.transform );
                MyGameobjectUtil.SetLocalPositionXY( obj, 0.0f, 0.0f );

                BulletSlimeBall bullet = obj.GetComponent<BulletSlimeBall>();
                bullet.SetObjEnable( false );

                mSlimeBallList.Add( bullet );
            }
        }

        foreach( BulletSlimeBall b in mSlimeBallList )
        {
            if( ! b.IsObjEnable() ) { return b; }
        }

        return null;
    }

    private List<BulletSlimeBall> mSlimeBallList;      //!< スライム弾
}
