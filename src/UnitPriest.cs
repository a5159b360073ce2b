/*
 * Controls a unit whose sling attacks each pick one of five attack poses and can fire flash
 * bullets from a small pool. SubDoAttack sets facing, movement, pose, flags and sound when an
 * attack is launched. SubUnitUpdate then reads the current pose every frame to decide when more
 * flashes fire, and it ticks every pooled flash. SubLanding adds a three-flash burst after a hard
 * landing in the bottom pose and resets the air-flash counter. GetFlash builds the pool on its
 * first call and parents it to this unit, and SubDoDeathAction disables the pool's flashes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitPriest : BaseUnit
{
    //=====================================
    //	変数
    //=====================================
    private const float JUMP_POWER = 1.4f;          //!< ジャンプ力
    /// <summary>
    /// Pool size for flashes. Once all five are enabled, DoFlash finds no free flash and places
    /// nothing until one is disabled again.
    /// </summary>
    private const int MAX_FLASH_NUM = 5;

    /// <summary>
    /// Repeat period of the top-right moving attack. At a deltaTime of 0.016 the first flash fires
    /// at once, and later flashes follow about every eight frames. SubLanding also uses this value
    /// as the x offset of its first flash.
    /// </summary>
    private const float FLASH_INTERVAL = 0.12f;     //!< フラッシュ（移動攻撃）間隔

	private const int PIC_IDX_ATK_T = 10;			//!< 画像番号：攻撃 上
    private const int PIC_IDX_ATK_TR = 11;			//!< 画像番号：攻撃 右上
	private const int PIC_IDX_ATK_R = 12;			//!< 画像番号：攻撃 右
    private const int PIC_IDX_ATK_BR = 13;			//!< 画像番号：攻撃 右下
    private const int PIC_IDX_ATK_B = 14;			//!< 画像番号：攻撃 下

    /// <summary>
    /// GetFlash instantiates this prefab MAX_FLASH_NUM times, so it needs a BulletFlash component
    /// for GetComponent to find.
    /// </summary>
    public GameObject PREFAB_FLASH;                 //!< 攻撃用フラッシュ（移動攻撃）

    //=====================================
    //	関数
    //=====================================
    public UnitPriest()
    {
    }

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.PRIEST;
    }

    protected override void SubUnitUpdate( float deltaTime )
    {
        // Only the top, top-right and right poses set by SubDoAttack spawn flashes here. Every
        // other pose just falls through to the pool update.
        switch( GetPicIndex() )
        {
        // 攻撃（上）
        case PIC_IDX_ATK_T:
            // SubDoAttack arms mFlashEnableFlg for the top attack. The flash fires on the first
            // frame the vertical movement turns negative, and clearing the flag keeps it from
            // repeating on later falling frames.
            if( mFlashEnableFlg && GetJumpMoveY() < 0.0f )
            {
                // フラッシュ（上から落ちた時に発生)
                DoFlash( IsLeft(), GetPosX() + 0.04f * (IsLeft() ? -1 : 1), GetPosY() + 0.18f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_ICE );
                mFlashEnableFlg = false;
            }
            break;
        // 攻撃（右上）
        case PIC_IDX_ATK_TR:
            // 移動攻撃
            mFlashWaitTime -= deltaTime;
            // SubDoAttack sets the wait to zero, so the first flash fires on the first update in
            // this pose, and later ones follow every FLASH_INTERVAL.
            if( mFlashWaitTime <= 0.0f )
            {
                mFlashWaitTime = FLASH_INTERVAL;
                DoFlash( IsLeft(), GetPosX() + 0.14f * (IsLeft() ? -1 : 1), GetPosY() + 0.08f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_ICE );
            }
            break;
        // 攻撃（右）
        case PIC_IDX_ATK_R:
            // Fires once, when the right attack's slide has slowed to a horizontal speed under 0.2
            // in either direction. For example, a launch at walk 1.05 keeps sliding until the
            // pose's land friction brings it below 0.2, and then the flash appears.
            if( mFlashEnableFlg && Mathf.Abs( GetWalkMoveX() ) < 0.2f )
            {
                mFlashEnableFlg = false;
                // フラッシュ（左右の根元に発生）
                DoFlash( IsLeft(), GetPosX() + 0.14f * (IsLeft() ? -1 : 1), GetPosY() + 0.06f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_ICE );
            }
            break;
        }

        // フラッシュ（移動攻撃）の更新

        if( mFlashList != null )
        {
            // Ticks every pooled flash, enabled or not, with the same deltaTime. The list stays
            // null until the first GetFlash call.
            foreach( BulletFlash b in mFlashList )
            {
                b.UpdateObj( deltaTime );
            }
        }
    }

    /// <summary>
    /// Disables every flash so none outlive the unit. The list itself is kept.
    /// </summary>
    protected override void SubDoDeathAction()
    {
        // フラッシュ（移動攻撃）を消す
        if (mFlashList != null)
        {
            foreach (BulletFlash b in mFlashList)
            {
                b.SetObjEnable(false);
            }
        }
    }

    protected override float SubGetGravityRatio()
    {
        return 0.8f;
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

    protected override void SubDoAttack( SlingDirectionId.ID dir, float powerX, float powerY )
    {
        // Facing changes only when the horizontal power is above 0.3 in magnitude. A powerX of
        // -0.2 keeps the current facing.
        if( Mathf.Abs( powerX ) > 0.3f )
        {
            SetLeftFlg( powerX < 0.0f );
        }

        // 画像、効果音変更
        SoundId.ID soundId = SoundId.ID.SE_MOVE_BLOW;

        switch( dir )
        {
        // 上
        case SlingDirectionId.ID.TOP:
            // The walk is applied only when DoUnitJump reports the jump was accepted. A powerY of
            // 1.0 asks for a jump of 1.4.
            if( DoUnitJump( powerY * JUMP_POWER) )
            {
                DoWalk( powerX * 0.5f );
            }
            ChangePic( PIC_IDX_ATK_T );
            // Arms the single flash that SubUnitUpdate releases once the unit starts to fall.
            mFlashEnableFlg = true;
            break;
        // 右上
        case SlingDirectionId.ID.TOP_RIGHT:
            if( DoUnitJump( powerY * JUMP_POWER * 0.8f) )
            {
                DoWalk( powerX * 1.0f );
            }
            mFlashWaitTime = 0.0f;
            ChangePic( PIC_IDX_ATK_TR );
            break;
        // 右
        case SlingDirectionId.ID.RIGHT:
            if ( IsJumping() )
            {
                // Adds a push in the facing direction. Facing right with powerX 0.4, airborne
                // gives 0.4*0.5+0.5 = 0.7, and grounded gives 0.3+0.75 = 1.05.
                DoWalk( powerX * 0.5f + 0.5f * (IsLeft() ? -1 : 1) );
            }
            else
            {
                DoWalk( powerX * 0.75f + 0.75f * (IsLeft() ? -1 : 1) );
            }

            ChangePic( PIC_IDX_ATK_R );
            mFlashEnableFlg = true;
            break;
        // 右下
        case SlingDirectionId.ID.BOTTOM_RIGHT:
		    // Each bottom-right attack before landing lowers the hop. A count of 0 gives 0.5 and 1
		    // gives 0.4; the fifth hop gets 0.0, and after that the value goes negative.
		    // SubLanding resets the count.
		    DoJump( 0.5f - 0.1f * mAirFlashCount );
        
            // The sign is the reverse of the other offsets, so the walk points away from the
            // facing direction.
            DoWalk( 0.25f * (IsLeft() ? 1 : -1) );
            ChangePic( PIC_IDX_ATK_BR );

            // フラッシュ（移動攻撃）
            if( IsJumping() )
            {
                // When no flash is free, DoFlash places nothing, but the ice sound and the
                // air-flash count still change.
                DoFlash( IsLeft(), GetPosX() + 0.06f * (IsLeft() ? -1 : 1), GetPosY()                      );
            }
            else
            {
                DoFlash( IsLeft(), GetPosX() + 0.06f * (IsLeft() ? -1 : 1), GetPosY() + 0.06f );
            }
            soundId = SoundId.ID.SE_ICE;
            mAirFlashCount++;

            break;
        // 下
        case SlingDirectionId.ID.BOTTOM:
            // Jump is scaled by JUMP_POWER and then lowered by 0.75. A powerY of -0.5 gives -1.45.
            DoJump( powerY * JUMP_POWER - 0.75f );
            DoWalk( 0.0f );
            ChangePic( PIC_IDX_ATK_B );
            break;
        }

        // Plays SE_MOVE_BLOW unless the bottom-right branch swapped in SE_ICE. It plays for any
        // direction, including ones no case matches.
        AudioManager.Instance.PlayOneShotSe( soundId );
    }
    
    protected override void SubLanding( float jumpMoveY )
    {
        // The pose is read before base.SubLanding runs, so the check below uses the pose the unit
        // had in the air.
        int landingPic = -1;
        switch( GetPicIndex() )
        {
        // 攻撃（下）
        case PIC_IDX_ATK_B:
            landingPic = GetPicIndex();
            break;
        }

        base.SubLanding( jumpMoveY );

        // landingPic is positive only for the bottom pose, and the impact speed must be below
        // -1.5. The bounce is jumpMoveY * -0.2, so -2.0 gives an upward 0.4.
        if( landingPic > 0 && jumpMoveY < -1.5f )
        {
            DoWalk( 0.0f );
            DoJump( jumpMoveY * -0.2f );
            ChangePic( landingPic );
        
            // 3段フラッシュ

            DoFlash( IsLeft(), GetPosX() + FLASH_INTERVAL * (IsLeft() ? -1 : 1), GetPosY() + 0.02f );
            // Together with the flash above, these place flashes at x offsets 0.12, -0.02 and 0.05
            // toward the facing side. All three appear only if at least three pool slots are free.
            DoFlash( IsLeft(), GetPosX() - 0.02f * (IsLeft() ? -1 : 1),          GetPosY() + 0.02f );
            DoFlash( IsLeft(), GetPosX() + 0.05f * (IsLeft() ? -1 : 1),          GetPosY() + 0.09f );

            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_ICE );
        }
        // Reset on every landing, so the next bottom-right hop starts again at 0.5.
        mAirFlashCount = 0;
    }
    
    protected override float SubGetLandFriction()
    {
        // Charging and all poses other than top-right (10) and right (5) use the base
        // CHARGING_LAND_FRICTION.
        if( IsCharging() ) { return CHARGING_LAND_FRICTION; }
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR: return 10.0f;
        case PIC_IDX_ATK_R:  return 5.0f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    protected override void SubDoCpuAction( BaseUnit enemy )
    {
        // About half the time the aim angle is nudged. About a fifth of the time the unit stamps
        // in place, and the rest aims straight at the enemy.
        if( IsAbleNextCpuCharge() )
        {
            float enemyPosDeg = GetEnemyPosDeg(enemy);
            float rand = RandomManager.Instance.GetRand();
            if( rand < 0.5f )
            {
                // Angles in (120, 180] shift down by up to 60, and angles in [0, 60) shift up by
                // up to 60. For example, 150 lands between 90 and 150.
                if( 180.0f >= enemyPosDeg && enemyPosDeg > 120.0f )
                {
                    enemyPosDeg -= 60.0f * RandomManager.Instance.GetRand();
                }
                else if( 0.0f <= enemyPosDeg && enemyPosDeg < 60.0f )
                {
                    enemyPosDeg += 60.0f * RandomManager.Instance.GetRand();
                }
                else if( enemyPosDeg < 0.0f &&
                        RandomManager.Instance.GetRand() < 0.5f )
                {
                    // A negative angle has a further even chance of being replaced by a fully
                    // random one.
                    enemyPosDeg = RandomManager.Instance.GetFloatRand( -180.0f, 180.0f );
                }
            }
            else if( rand < 0.7f )
            {
                // 一旦足踏み
                if( IsJumping() )   { enemyPosDeg = -90.0f; }
                else                { enemyPosDeg = IsLeft() ? 135.0f : 45.0f; }
            }
            else
            {
                // 一旦止まる
            }
            // Charge time is random in [0.2, 0.3) with the chosen angle.
            ChargeStart( RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyPosDeg);
        }
        // The CPU wait is set on every call, even when no charge was started.
        SetCpuWaitTime( RandomManager.Instance.GetFloatRand(0.3f, 0.7f) );
    }

    //=====================================
    //	弾（氷の薄片）関連
    //=====================================
    private bool IsAbleUseFlash()
    {
        // Calls GetFlash, so on first use this also builds the pool.
        return ( GetFlash() != null ) ? true : false;
    }

    /// <summary>
    /// Returns false when the pool is exhausted. The callers here ignore the result.
    /// </summary>
    private bool DoFlash( bool leftFlg, float posX, float posY )
    {
        BulletFlash flash = GetFlash();
        if( flash != null )
        {
            flash.Flash( this, leftFlg, posX, posY );
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first disabled flash in list order, or null when all are enabled.
    /// </summary>
    private BulletFlash GetFlash()
    {
        // 初回に弾生成
        if( mFlashList == null )
        {
            mFlashList = new List<BulletFlash>();
            for( int i=0; i<MAX_FLASH_NUM; i++ )
            {
                // Each flash is a child of this unit at local position (0, 0) and starts disabled.
                GameObject obj = (GameObject)Instantiate( PREFAB_FLASH, Vector3.zero, Quaternion.identity );
                obj.transform.SetParent( this.transform );
                MyGameobjectUtil.SetLocalPositionXY( obj, 0.0f, 0.0f );

                BulletFlash bullet = obj.GetComponent<BulletFlash>();
                bullet.SetObjEnable( false );

                mFlashList.Add( bullet );
            }
        }

        foreach( BulletFlash b in mFlashList )
        {
            if( ! b.IsObjEnable() ) { return b; }
        }

        return null;
    }

    private List<BulletFlash> mFlashList;       //!< フラッシュ
    /// <summary>
    /// Countdown until the next top-right moving flash. SubUnitUpdate decrements it, and
    /// SubDoAttack resets it to zero.
    /// </summary>
    private float mFlashWaitTime;               //!< フラッシュに必要な時間

    private int mAirFlashCount;                 //!< 空中フラッシュ回数

    /// <summary>
    /// Armed by the top and right attacks. It is cleared after their single flash fires.
    /// </summary>
    private bool mFlashEnableFlg = true;        //!< フラッシュ可能フラグ
}
