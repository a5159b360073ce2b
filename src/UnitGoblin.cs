/*
 * Drives a melee unit with a landed diagonal-down pose, an airborne diagonal-down pose and a
 * bouncing dive. SubDoAttack sets a pose and movement for each slingshot direction.
 * SubGetNowAttackEffect and SubGetNowAttackSound read that pose back, giving punch and blow for
 * both diagonal-down poses and slash otherwise. SubLanding then turns the airborne diagonal pose
 * into the landed one and may bounce the dive, and SubGetLandFriction and SubDoCpuAction also
 * branch on the current pose.
 */
using UnityEngine;

public class UnitGoblin : BaseUnit
{
    /** 攻撃画像のインデックス */
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BRJ = 13;
    private const int PIC_IDX_ATK_BRL = 14;
    private const int PIC_IDX_ATK_JB = 15;

    /** ジャンプ時に上方向に加える力の倍率 */
    private const float JUMP_POWER = 1.5f;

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
        return UnitId.ID.GOBLIN;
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
        // Index 3 gives zero body damage; every other pose uses mAttackPower unchanged.
        switch (GetPicIndex())
        {
            case 3:
                {
                    return 0;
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
        switch (GetPicIndex())
        {
            // Both diagonal-down poses count as strikes; every other pose, including the dive,
            // counts as a slash.
            case PIC_IDX_ATK_BRL:
            case PIC_IDX_ATK_BRJ:
                {
                    return EffectId.ID.PUNCH;
                }
            default:
                {
                    return EffectId.ID.SLASH;
                }
        }
    }

    /// <summary>
    /// 現在の攻撃音を返す
    /// </summary>
    /// <returns></returns>
    protected override SoundId.ID SubGetNowAttackSound()
    {
        switch (GetPicIndex())
        {
            // Matches the effect choice above: blow for the diagonal-down poses and slash for all
            // others.
            case PIC_IDX_ATK_BRL:
            case PIC_IDX_ATK_BRJ:
                {
                    return SoundId.ID.SE_BLOW;
                }
            default:
                {
                    return SoundId.ID.SE_SLASH;
                }
        }
    }

    /// <summary>
    /// 攻撃時の動作処理
    /// </summary>
    /// <param name="dir">スリングショットの方向</param>
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // 左向きかどうかのフラグ取得
        bool leftFlg = powerX < 0;
        SetLeftFlg(leftFlg);

        // Starts as the light move sound; TOP switches it to medium, and the grounded BOTTOM
        // switches it to SE_BA.
        SoundId.ID nowAtkSound = SoundId.ID.SE_MOVE_SLASH_S;
        switch (dir)
        {
            case SlingDirectionId.ID.TOP:
                {
                    // The push is applied only if DoUnitJump succeeds, but the pose and the medium
                    // sound are set either way.
                    if (DoUnitJump(powerY * JUMP_POWER))
                    {
                        DoWalk(powerX * 0.5f);
                    }
                    ChangePic(PIC_IDX_ATK_T);
                    nowAtkSound = SoundId.ID.SE_MOVE_SLASH_M;
                    break;
                }
            case SlingDirectionId.ID.TOP_RIGHT:
                {
                    if (DoUnitJump(powerY * JUMP_POWER * 1.1f))
                    {
                        DoWalk(powerX * 1.1f);
                    }
                    ChangePic(PIC_IDX_ATK_TR);
                    break;
                }
            case SlingDirectionId.ID.RIGHT:
                {
                    DoWalk(powerX * 1.2f);
                    ChangePic(PIC_IDX_ATK_R);
                    break;
                }
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                {
                    if (IsJumping())
                    {
                        // 三角飛び
                        ChangePic(PIC_IDX_ATK_BRJ);
                        // The airborne diagonal uses JUMP_POWER as a horizontal factor (1.5 times
                        // powerX) and 1.2 times powerY vertically. SubLanding later turns this
                        // pose into PIC_IDX_ATK_BRL.
                        DoWalk(powerX * JUMP_POWER);
                        DoJump(powerY * 1.2f);
                    }
                    else
                    {
                        // On the ground the push is powerX plus 1 toward the facing side. Facing
                        // right with powerX 0.3 gives 1.3.
                        DoWalk(powerX * 1f + 1f * (IsLeft() ? -1 : 1));
                        ChangePic(PIC_IDX_ATK_BRL);
                    }
                    break;
                }
            case SlingDirectionId.ID.BOTTOM:
                {
                    if (IsJumping())
                    {
                        ChangePic(PIC_IDX_ATK_JB);
                        DoWalk(powerX * 2f);
                        DoJump(powerY);
                    }
                    else
                    {
                        // The ground dive calls DoUnitJump with the pull flipped and scaled by 1.5
                        // and ignores its result. Both BOTTOM branches end in PIC_IDX_ATK_JB,
                        // whose landing may bounce.
                        DoUnitJump(powerY * JUMP_POWER * -1f);
                        DoWalk(powerX * 2f);
                        nowAtkSound = SoundId.ID.SE_BA;
                        ChangePic(PIC_IDX_ATK_JB);
                    }
                    break;
                }
        }

        AudioManager.Instance.PlayOneShotSe(nowAtkSound);
    }

    /// <summary>
    /// 着地時の追加動作処理
    /// </summary>
    /// <param name="jumpMoveY">ジャンプにより上方向に移動していた変位</param>
    protected override void SubLanding(float jumpMoveY)
    {
        // The pose is read before base.SubLanding runs, so the switch acts on the pose from before
        // the base landing handling.
        int picIndex = GetPicIndex();

        base.SubLanding(jumpMoveY);

        switch (picIndex)
        {
            case PIC_IDX_ATK_BRJ:
                {
                    // Landing from the airborne diagonal keeps the attack going in the landed
                    // pose, which has its own friction and strike effect.
                    ChangePic(PIC_IDX_ATK_BRL);
                    break;
                }
            case PIC_IDX_ATK_JB:
                {
                    // ジャンプアクション中に最高速度に達したらバウンドさせる。
                    if (GetJumpMoveY() < -0.8f)
                    {
                        // Bounces only when GetJumpMoveY(), read after the base call and not the
                        // jumpMoveY argument, is below -0.8. The rebound is that value times -0.8,
                        // so -1.0 bounces with 0.8.
                        ChangePic(PIC_IDX_ATK_JB);
                        DoJump(GetJumpMoveY() * -0.8f);

                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BA);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 着地時の減衰率を返す
    /// </summary>
    /// <returns></returns>
    protected override float SubGetLandFriction()
    {
        // Charging overrides the pose. Only the dash pose and the landed diagonal pose get their
        // own values; all others fall back to the charge value.
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_R:
                {
                    // けんさきで抱きついてるような描画位置なので、すぐ止まる。
                    return 2f;
                }
            case PIC_IDX_ATK_BRL:
                {
                    // 前方に歩いて攻撃するので止まりにくくする
                    return 3f;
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
        // The CPU starts no charge while in the airborne diagonal pose, but the wait time below is
        // still set.
        if (GetPicIndex() == PIC_IDX_ATK_BRJ)
        {
            // 三角飛び中は何もしない。
        }
        else if (IsAbleNextCpuCharge())
        {
            // 敵ユニットへの角度を取得
            float nowDeg = GetEnemyPosDeg(enemy);

            // 離れていたら一定確率で相手にとびかかる。
            if (GetEnemyDistance(enemy) > 0.5f && RandomManager.Instance.GetRand() < 0.6f)
            {
                // Faces the enemy, then aims steeply down, at -75 facing right or -105 facing
                // left.
                SetLeftFlg(enemy.GetPosX() < GetPosX());
                nowDeg = IsLeft() ? -105f : -75f;
            }
            else if (RandomManager.Instance.GetRand() < 0.6f)
            {
                // 一定確率で攻撃前に迂回しなかったら直進。
                if (180f >= nowDeg && nowDeg > 120)
                {
                    // Detour: angles in (120, 180] lose, and angles in [0, 60) gain, up to 60
                    // degrees. A negative angle is replaced by a uniform -180..180 half the time.
                    nowDeg -= 60f * RandomManager.Instance.GetRand();
                }
                else if (0f <= nowDeg && nowDeg < 60)
                {
                    nowDeg += 60f * RandomManager.Instance.GetRand();
                }
                else if (nowDeg < 0 && RandomManager.Instance.GetRand() < 0.5f)
                {
                    nowDeg = RandomManager.Instance.GetFloatRand(-180f, 180f);
                }
            }

            // ゲージをチャージしてから直後に発射する
            ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), nowDeg, 1);
        }

        // 次の思考までの待機時間を設定
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }
}
