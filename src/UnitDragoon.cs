/// <summary>
/// Defines a melee unit whose slingshot attacks become jumps, dashes and dives. SubDoAttack picks a
/// pose from PIC_IDX_ATK_T to PIC_IDX_ATK_B for each direction, moves the unit through DoUnitJump,
/// DoWalk and DoJump, and then plays one move sound. SubGetNowBodyPower and SubGetLandFriction
/// later read that pose back, so the picture index is the shared state that ties an attack to its
/// damage and to its landing friction. SubDoCpuAction uses the same path for computer control: it
/// starts a short charge aimed at the enemy, sometimes bent off the direct line.
/// </summary>
public class UnitDragoon : BaseUnit
{
    /** 攻撃画像のインデックス */
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;

    /** ジャンプ時に上方向に加える力の倍率 */
    private const float JUMP_POWER = 1.75f;

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void SubInitUnit()
    {
    }

    /// <summary>
    /// ユニットIDを返す
    /// </summary>
    /// <returns></returns>
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.DRAGOON;
    }

    /// <summary>
    /// フレーム更新
    /// </summary>
    /// <param name="deltaTime">前フレームとの時間差</param>
    protected override void SubUnitUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// 現在の突進力を返す
    /// </summary>
    /// <returns>現在の体当たり攻撃力</returns>
    protected override int SubGetNowBodyPower()
    {
        // Index 3 deals no body damage. PIC_IDX_ATK_B deals 1.8 times mAttackPower only while
        // GetJumpMoveY() is negative, and the cast truncates, so mAttackPower 7 gives (int)12.6 =
        // 12. Every other pose returns mAttackPower unchanged.
        switch (GetPicIndex())
        {
            case 3:
                {
                    return 0;
                }
            case PIC_IDX_ATK_B:
                {
                    // ジャンプ中に下方向へ移動中なら攻撃力アップ
                    if (GetJumpMoveY() < 0)
                    {
                        return (int)(GetParam().mAttackPower * 1.8f);
                    }
                    else
                    {
                        return GetParam().mAttackPower;
                    }
                }
            default:
                {
                    return GetParam().mAttackPower;
                }
        }
    }

    /// <summary>
    /// 攻撃時のエフェクトを返す
    /// </summary>
    /// <returns>攻撃エフェクト</returns>
    protected override EffectId.ID SubGetNowAttackEffect()
    {
        return EffectId.ID.SLASH;
    }

    /// <summary>
    /// 現在の攻撃音を返す
    /// </summary>
    /// <returns></returns>
    protected override SoundId.ID SubGetNowAttackSound()
    {
        return SoundId.ID.SE_SLASH;
    }

    /// <summary>
    /// 攻撃時の動作処理
    /// </summary>
    /// <param name="dir">スリングショットの方向</param>
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // 左向きかどうかのフラグ取得
        bool leftFlg = powerX < 0;
        // Facing follows the sign of the horizontal pull, so a powerX of exactly zero leaves the
        // left flag false.
        SetLeftFlg(leftFlg);

        // This is the default move sound. Only the airborne diagonal-down case and both down cases
        // replace it with a heavier sound before the single PlayOneShotSe at the end.
        SoundId.ID nowAtkSound = SoundId.ID.SE_MOVE_SLASH_S;
        switch (dir)
        {
            case SlingDirectionId.ID.TOP:
                {
                    // The horizontal push is applied only when DoUnitJump reports success, but the
                    // pose changes either way.
                    if (DoUnitJump(powerY * JUMP_POWER))
                    {
                        DoWalk(powerX * 0.5f);
                    }
                    ChangePic(PIC_IDX_ATK_T);
                    break;
                }
            case SlingDirectionId.ID.TOP_RIGHT:
                {
                    if (DoUnitJump(powerY * JUMP_POWER * 1.2f))
                    {
                        DoWalk(powerX * 1.2f);
                    }
                    ChangePic(PIC_IDX_ATK_TR);
                    break;
                }
            case SlingDirectionId.ID.RIGHT:
                {
                    DoWalk(powerX * 1.6f);
                    ChangePic(PIC_IDX_ATK_R);
                    break;
                }
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                {
                    if (IsJumping())
                    {
                        // 三角飛び
                        ChangePic(PIC_IDX_ATK_BR);
                        // In the air, the diagonal-down attack uses 2.5 times powerX and 1.5 times
                        // powerY, stronger than the ground version.
                        DoWalk(powerX * 2.5f);
                        DoJump(powerY * 1.5f);
                        nowAtkSound = SoundId.ID.SE_MOVE_SLASH_M;
                    }
                    else
                    {
                        DoWalk(powerX * 1.6f);
                        // On the ground, the vertical term is flipped and offset. powerY -0.5
                        // gives 0.4 + 0.6 = 1.0, and powerY 0.5 gives -0.4 + 0.6 = 0.2.
                        DoJump(powerY * -0.8f + 0.6f);
                        ChangePic(PIC_IDX_ATK_BR);
                    }
                    break;
                }
            case SlingDirectionId.ID.BOTTOM:
                {
                    if (IsJumping())
                    {
                        ChangePic(PIC_IDX_ATK_B);
                        // Horizontal movement is zeroed so the dive goes straight down. This pose
                        // is the one SubGetNowBodyPower boosts while moving down.
                        DoWalk(0);
                        DoJump(powerY * 2.5f);
                        nowAtkSound = SoundId.ID.SE_MOVE_SLASH_M;
                    }
                    else
                    {
                        // The ground version scales powerY by JUMP_POWER * -1.25, which is
                        // -2.1875, so powerY 0.4 gives -0.875.
                        DoJump(powerY * JUMP_POWER * -1.25f);
                        DoWalk(0);
                        ChangePic(PIC_IDX_ATK_B);
                        nowAtkSound = SoundId.ID.SE_MOVE_SLASH_L;
                    }
                    break;
                }
        }
        AudioManager.Instance.PlayOneShotSe(nowAtkSound);
    }

    /// <summary>
    /// 着地時の減衰率を返す
    /// </summary>
    /// <returns></returns>
    protected override float SubGetLandFriction()
    {
        // While charging, the charge friction applies whatever the pose. PIC_IDX_ATK_T and
        // PIC_IDX_ATK_B have no case below and fall back to the same value.
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR:
                {
                    return 20f;
                }
            case PIC_IDX_ATK_R:
                {
                    return 6f;
                }
            case PIC_IDX_ATK_BR:
                {
                    return 20f;
                }
            default:
                {
                    return CHARGING_LAND_FRICTION;
                }
        }
    }

    /// <summary>
    /// CPU動作処理
    /// </summary>
    /// <param name="enemy">敵ユニット</param>
    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        // ジャンプ中ならパワー減
        float powerRatio = IsJumping() ? 0.7f : 1f;

        // While jumping, both the charge amount and the wait below are scaled by 0.7, so the wait
        // range 0.3–1.2 becomes 0.21–0.84. The wait is set even when no charge starts.
        if (IsAbleNextCpuCharge())
        {
            // 敵ユニットへの角度を取得
            float nowDeg = GetEnemyPosDeg(enemy);

            // 一定確率で攻撃前に迂回。
            float rand = RandomManager.Instance.GetRand();
            // A roll under 0.3 moves angles above 90 down, and angles in [0, 90) up, by up to 30
            // degrees. A roll from 0.3 to under 0.8 moves angles below -90 or above 170 up, and
            // angles in (-90, 10) down. A roll of 0.8 or more keeps the direct angle. Exactly 90
            // and exactly -90 never change. Example: 120 with a roll of 0.2 ends between 90 and
            // 120.
            if (rand < 0.3f)
            {
                if (nowDeg > 90)
                {
                    nowDeg -= 30f * RandomManager.Instance.GetRand();
                }
                else if (nowDeg < 90 && nowDeg >= 0)
                {
                    nowDeg += 30f * RandomManager.Instance.GetRand();
                }
            }
            else if (rand < 0.8f)
            {
                if (nowDeg < -90 || nowDeg > 170)
                {
                    nowDeg += 30f * RandomManager.Instance.GetRand();
                }
                else if (nowDeg > -90 && nowDeg < 10)
                {
                    nowDeg -= 30f * RandomManager.Instance.GetRand();
                }
            }

            // ゲージをチャージしてから直後に発射する
            ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.4f) * powerRatio, nowDeg, 1);
        }

        // 次の思考までの待機時間を設定
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 1.2f) * powerRatio);
    }
}
