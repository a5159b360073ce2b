/*
 * Controls a unit with sword attacks and a thrown bone. The pose set by SubDoAttack selects body
 * power, hit effect, hit sound and land friction. Bones come from a two-slot pool that GetBone
 * builds on first use; SubUnitUpdate ticks it and SubDoDeathAction disables it. Top-right throws a
 * bone only when a slot is free, otherwise it just hops. SubDoCpuAction acts in one of three ways,
 * depending on whether the enemy is close above, far away, or near.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSkullknight : BaseUnit
{
    //=====================================
    //	変数
    //=====================================
    private const float JUMP_POWER = 1.5f;          //!< ジャンプ力

	private const int PIC_IDX_ATK_T = 10;			//!< 画像番号：攻撃 上
    private const int PIC_IDX_ATK_TR = 11;			//!< 画像番号：攻撃 右上
	private const int PIC_IDX_ATK_R = 12;			//!< 画像番号：攻撃 右
    private const int PIC_IDX_ATK_BR = 13;			//!< 画像番号：攻撃 右下
    private const int PIC_IDX_ATK_JB = 14;			//!< 画像番号：攻撃 落下攻撃
    private const int PIC_IDX_ATK_LB = 15;			//!< 画像番号：攻撃 下溜め斬り
    
    /// <summary>
    /// At most two bones can be in play at once. With both enabled, top-right falls back to a plain
    /// hop.
    /// </summary>
    private const int MAX_BONE_NUM = 2;

    public GameObject PREFAB_BONE;                  //!< 骨
    
    //=====================================
    //	関数
    //=====================================
    public UnitSkullknight()
    {
    }

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.SKULLKNIGHT;
    }

    protected override float SubGetGravityRatio()
    {
        // Falls slightly faster than the unscaled gravity at ratio 1.0.
        return 1.1f;
    }

    protected override void SubUnitUpdate( float deltaTime )
    {
        // 骨の更新
        if( mBoneList != null )
        {
            foreach(BulletBone b in mBoneList)
            {
                b.UpdateObj( deltaTime );
            }
        }
    }
    
    protected override int SubGetNowBodyPower()
    {
        // The result is truncated to int. With an attack power of 25, bottom-right deals 20 and
        // the ground bottom slash 30; pose 3 deals 0.
        switch( GetPicIndex() )
        {
        case 3:
            return 0;
        case PIC_IDX_ATK_BR:
            return (int)( GetParam().mAttackPower * 0.8f );
        case PIC_IDX_ATK_LB:
            return (int)( GetParam().mAttackPower * 1.2f );
        default:
            return GetParam().mAttackPower;
        }
    }
    
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        // The top-right and bottom-right poses use a punch effect and a blow sound. Every other
        // pose uses a slash.
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR:
        case PIC_IDX_ATK_BR:
            // 骨を投げる(PUNCH)
            return EffectId.ID.PUNCH;
        default:
            return EffectId.ID.SLASH;
        }
    }
    
    protected override SoundId.ID SubGetNowAttackSound()
    {
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR:
        case PIC_IDX_ATK_BR:
            return SoundId.ID.SE_BLOW;
        default:
            return SoundId.ID.SE_SLASH;
        }
    }
    
    protected override void SubDoDeathAction()
    {
        // 骨を消す
        if (mBoneList != null)
        {
            foreach (BulletBone b in mBoneList)
            {
                // Disables each pooled bone so none outlive the unit.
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
            if( DoUnitJump( powerY * JUMP_POWER) )
            {
                DoWalk( powerX * 0.5f );
            }
            ChangePic( PIC_IDX_ATK_T );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SLASH_S );
            break;
        // 右上
        case SlingDirectionId.ID.TOP_RIGHT:
            ChangePic( PIC_IDX_ATK_TR );
            // IsAbleShootBone and ShootBone each call GetBone and look for the first disabled
            // bone.
            if( IsAbleShootBone() )
            {
                ShootBone( GetPosX() + 0.08f * (IsLeft() ? -1 : 1), GetPosY() + 0.06f, powerX, powerY );
                // After a throw, the jump and walk apply directly. Without a free bone, DoUnitJump
                // must accept the jump before the walk applies.
                DoJump( powerY * JUMP_POWER * 0.5f);
                DoWalk( powerX * 0.1f );
            }
            else
            {
                if( DoUnitJump( powerY * JUMP_POWER * 0.5f) ) { DoWalk( powerX * 0.1f ); }
            }
            break;
        // 右
        case SlingDirectionId.ID.RIGHT:
            // Grounded scales the walk by JUMP_POWER (1.5) and airborne by 1.25.
            DoWalk( powerX * (IsJumping() ? 1.25f : JUMP_POWER) );
            ChangePic( PIC_IDX_ATK_R );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SLASH_M );
            break;
        // 右下
        case SlingDirectionId.ID.BOTTOM_RIGHT:
            if( IsJumping() ) { DoWalk( powerX * 1.0f ); }
            else              { DoWalk( powerX * 2.0f + 0.5f * (IsLeft() ? -1 : 1) ); }
            ChangePic( PIC_IDX_ATK_BR );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_BLOW );
            break;
        // 下
        case SlingDirectionId.ID.BOTTOM:
            // An airborne bottom attack stops sideways movement and jumps at powerY*1.5. A
            // grounded one uses the 1.2-power pose, keeps the walk and jumps at -1.05*powerY.
            if( IsJumping() )
            {
                ChangePic( PIC_IDX_ATK_JB );
                DoWalk( 0.0f );
                DoJump( powerY * JUMP_POWER );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SLASH_M );
            }
            else
            {
                ChangePic( PIC_IDX_ATK_LB );
                DoWalk( powerX * 1.0f );
                DoJump( powerY * JUMP_POWER * -0.7f );
                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_MOVE_SLASH_L );
            }
            break;
        }
    }
    
    protected override float SubGetLandFriction()
    {
        if( IsCharging() ) { return CHARGING_LAND_FRICTION; }
        // Charging and poses without a case use the base CHARGING_LAND_FRICTION.
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR: return 20.0f;
        case PIC_IDX_ATK_R:  return 5.0f;
        case PIC_IDX_ATK_BR:  return 4.0f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    protected override void SubDoCpuAction( BaseUnit enemy )
    {
        if( IsAbleNextCpuCharge() )
        {
            float enemyPosDeg = GetEnemyPosDeg(enemy);
            float enemyDistance = GetEnemyDistance(enemy);
            // The enemy is between 30 and 150 degrees and within 0.1. Unless already in the ground
            // bottom pose, the unit charges nearly straight down: -88 when facing left, -92 when
            // facing right.
            if ( 30.0f < enemyPosDeg && enemyPosDeg < 150.0f && enemyDistance < 0.1f )
            {
                if (this.GetPicIndex() != PIC_IDX_ATK_LB)
                {
                    ChargeStart(0.1f, -90.0f + 2.0f * (IsLeft() ? 1 : -1));
                }
            }
            else if (enemyDistance > 0.5f)
            {
                // Beyond 0.5 and not attacking, it faces the enemy. With a free bone, 70% of the
                // time it aims the upper diagonal, passing a random third value in [0.6, 1.0).
                // Otherwise it aims -135 or -45.
                if (!IsAttacking())
                {
                    SetLeftFlg(enemy.GetPosX() < GetPosX());
                    if (IsAbleShootBone() && RandomManager.Instance.GetRand() < 0.7f)
                    {
                        ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.4f), IsLeft() ? 135.0f : 45.0f, RandomManager.Instance.GetFloatRand(0.6f, 1.0f));
                    }
                    else
                    {
                        ChargeStart(0.1f, IsLeft() ? -135.0f : -45.0f);
                    }
                }
            }
            else if (!IsAttacking())
            {
                // Within 0.5, it charges straight at the enemy's angle unless already attacking.
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyPosDeg);
            }
        }
        // Fixed short wait, so this unit re-decides more often than the random waits of the
        // others.
        SetCpuWaitTime(0.2f);
    }

    //=====================================
    //	弾（骨）関連
    //=====================================
    private bool IsAbleShootBone()
    {
        return ( GetBone() != null ) ? true : false;
    }

    /// <summary>
    /// Returns false without a sound when no bone is free.
    /// </summary>
    private bool ShootBone( float posX, float posY, float powerX, float powerY )
    {
        BulletBone bone = GetBone();
        if( bone != null )
        {
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_THROW_LIGHT );
            bone.Shoot( this, posX, posY, powerX, powerY );
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first disabled bone in list order, or null when both are enabled.
    /// </summary>
    private BulletBone GetBone()
    {
        // 初回に骨生成
        if( mBoneList == null )
        {
            mBoneList = new List<BulletBone>();
            for( int i=0; i<MAX_BONE_NUM; i++ )
            {
                // Each bone is a child of this unit at local (0, 0) and starts disabled.
                GameObject obj = (GameObject)Instantiate( PREFAB_BONE, Vector3.zero, Quaternion.identity );
                obj.transform.SetParent( this.transform );
                MyGameobjectUtil.SetLocalPositionXY( obj, 0.0f, 0.0f );

                BulletBone bone = obj.GetComponent<BulletBone>();
                bone.SetObjEnable( false );

                mBoneList.Add( bone );
            }
        }

        foreach( BulletBone b in mBoneList )
        {
            if( ! b.IsObjEnable() ) { return b; }
        }

        return null;
    }

    private List<BulletBone> mBoneList;      //!< 骨
}
