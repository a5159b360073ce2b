/*
 * Controls a unit whose sling attacks only set facing, movement, pose and sound; it spawns no
 * bullets and does nothing per frame. Its gravity ratio and land friction both depend on the
 * current pose, so the pose chosen in SubDoAttack also shapes the fall and slide that follow.
 * Airborne attacks often reverse or damp the launch. SubDoCpuAction closes in when the enemy is
 * far and otherwise aims near it.
 */
using UnityEngine;

public class UnitPrincess : BaseUnit
{
    //=====================================
    //	変数
    //=====================================
    private const float JUMP_POWER = 1.5f;          //!< ジャンプ力
    
	private const int PIC_IDX_ATK_T = 10;			//!< 画像番号：攻撃 上
    private const int PIC_IDX_ATK_TR = 11;			//!< 画像番号：攻撃 右上
	private const int PIC_IDX_ATK_R = 12;			//!< 画像番号：攻撃 右
    private const int PIC_IDX_ATK_BR = 13;			//!< 画像番号：攻撃 右下
    private const int PIC_IDX_ATK_B = 14;			//!< 画像番号：攻撃 下

    //=====================================
    //	関数
    //=====================================
    public UnitPrincess()
    {
    }

    protected override void SubInitUnit()
    {
    }

    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.PRINCESS;
    }

    protected override float SubGetGravityRatio()
    {
        // Lower ratios slow the fall while in an attack pose: 0.3 for top and 0.2 for bottom.
        // Poses without a case use the full 1.0.
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_T:
            return 0.3f;
        case PIC_IDX_ATK_TR:
            return 0.7f;
        case PIC_IDX_ATK_BR:
            return 0.7f;
        case PIC_IDX_ATK_B:
            return 0.2f;
        }
        return 1.0f;
    }
    
    protected override void SubUnitUpdate( float deltaTime )
    {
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
        // powerX が小さい値でも左右反転してほしくない仕様
        SetLeftFlg( powerX < 0.0f );

        switch( dir )
        {
        // 上
        case SlingDirectionId.ID.TOP:
            // Airborne scales the jump by 0.3 and grounded by 0.7, so powerY 1.0 asks for 0.45 or
            // 1.05. The walk applies only if DoUnitJump accepts.
            if( DoUnitJump( powerY * JUMP_POWER * (IsJumping() ? 0.3f : 0.7f) ) ){ DoWalk( powerX * 0.5f ); }
            ChangePic( PIC_IDX_ATK_T );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BA );
            break;
        // 右上
        case SlingDirectionId.ID.TOP_RIGHT:
            // In the air both components flip. powerX 0.5 gives a walk of -0.6, and powerY 1.0
            // gives a jump of -1.05 instead of 1.5.
            DoWalk( powerX * (IsJumping() ? -1.2f : 1.0f) );
            DoJump( powerY * JUMP_POWER * (IsJumping() ? -0.7f : 1.0f) );
            ChangePic( PIC_IDX_ATK_TR );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BA );
            break;
        // 右
        case SlingDirectionId.ID.RIGHT:
            // Grounded doubles the walk, while airborne reverses it. Vertical movement is zeroed
            // either way.
            DoWalk( powerX * (IsJumping() ? -1.0f : 2.0f) );
            DoJump( 0.0f );
            ChangePic( PIC_IDX_ATK_R );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BA );
            break;
        // 右下
        case SlingDirectionId.ID.BOTTOM_RIGHT:
            ChangePic( PIC_IDX_ATK_BR );
            // If DoUnitJump accepts, it jumps at -1.8*powerY and walks reversed. Otherwise it
            // falls back to a weaker -0.6*powerY jump and a -0.4 walk.
            if( DoUnitJump( powerY * JUMP_POWER * -1.2f ) ) { DoWalk( powerX * -1.0f ); }
            else                                            { DoJump( powerY * JUMP_POWER * -0.4f); DoWalk( powerX * -0.4f ); }
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BA );
            break;
        // 下
        case SlingDirectionId.ID.BOTTOM:
            ChangePic( PIC_IDX_ATK_B );
            // Airborne cancels vertical movement. Grounded jumps at -0.75*powerY.
            if( IsJumping() ) { DoJump( 0.0f ); }
            else              { DoJump( powerY * JUMP_POWER * -0.5f ); }
            DoWalk( 0.0f );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BA );
            break;
        }
    }
    
    protected override float SubGetLandFriction()
    {
        // Charging and poses without a case use the base CHARGING_LAND_FRICTION. Top-right and
        // bottom-right slide least, at 20.
        if( IsCharging() ) { return CHARGING_LAND_FRICTION; }
        switch( GetPicIndex() )
        {
        case PIC_IDX_ATK_TR: return 20.0f;
        case PIC_IDX_ATK_R:  return 6.0f;
        case PIC_IDX_ATK_BR:  return 20.0f;
        }
        return CHARGING_LAND_FRICTION;
    }
    
    protected override void SubDoCpuAction( BaseUnit enemy )
    {
        if( IsAbleNextCpuCharge() )
        {
            float enemyPosDeg = GetEnemyPosDeg(enemy);
            // Beyond 0.65 the unit faces the enemy. Grounded, it aims flat toward the enemy at 0
            // or 180. Airborne, it flips facing and aims the 135 or 45 diagonal away from the
            // enemy.
            if (GetEnemyDistance(enemy) > 0.65f)
            {
                SetLeftFlg(enemy.GetPosX() < GetPosX());
                if (IsJumping())
                {
                    SetLeftFlg(!IsLeft());
                    enemyPosDeg = IsLeft() ? 135.0f : 45.0f;
                }
                else
                {
                    enemyPosDeg = IsLeft() ? 180.0f : 0.0f;
                }
            }
            else if( RandomManager.Instance.GetRand() < 0.6f )
            {
                // Within range, 60% of the time the angle is nudged: (120, 180] down by up to 60,
                // [0, 60) up by up to 60, and a negative angle has an even chance of becoming
                // fully random.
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
                    enemyPosDeg = RandomManager.Instance.GetFloatRand( -180.0f, 180.0f );
                }
            }
            ChargeStart( RandomManager.Instance.GetFloatRand(0.2f, 0.3f), enemyPosDeg);
        }
        // The wait is set on every call, even when no charge began.
        SetCpuWaitTime( RandomManager.Instance.GetFloatRand(0.3f, 0.7f) );
    }
}
