/*
 * Controls a gunner whose slingshot input either fires one pooled gun object up, down or sideways,
 * or moves the unit. GetGun builds the pool of MAX_GUN_NUM objects on first request.
 * IsAbleShootGun also requires mReloadCount to be below MAX_RELOAD_NUM; that count rises for each
 * shot fired while jumping and is reset in SubLanding, so airborne shots are capped at three per
 * landing while grounded shots are not counted. Each frame SubUnitUpdate advances the pooled gun,
 * and SubDoDeathAction hides it. The CPU logic picks charge angles from its distance and height
 * difference to the enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGunman : BaseUnit
{
    /** 攻撃画像のインデックス */
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;
    private const int PIC_IDX_ATK_RGUN = 15;

    /** 懲りた置き銃の最大数 */
    private const int MAX_GUN_NUM = 1;
    /** 装弾無限ではない */
    private const int MAX_RELOAD_NUM = 3;
    /** ジャンプ時に上方向に加える力の倍率 */
    private const float JUMP_POWER = 1.5f;

    /** 弾のプレハブ */
    public GameObject PREFAB_GUN;

    /** 懲りた置き銃リスト */
    private List<BulletGun> mGunList;
    /** 再装填カウント */
    private int mReloadCount = 0;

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
        return UnitId.ID.GUNMAN;
    }

    /// <summary>
    /// フレーム更新
    /// </summary>
    /// <param name="deltaTime">前フレームとの時間差</param>
    protected override void SubUnitUpdate(float deltaTime)
    {
        // 弾の更新
        if (mGunList != null)
        {
            // The pooled gun gets UpdateObj every frame, whether or not it is active.
            foreach (BulletGun bullet in mGunList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }
    }

    /// <summary>
    /// 死亡時の処理
    /// </summary>
    protected override void SubDoDeathAction()
    {
        // 弾リストがあるなら、全部非表示に
        if (mGunList != null)
        {
            // Death disables the pooled gun so it stops acting with the unit gone.
            foreach (BulletGun bullet in mGunList)
            {
                bullet.SetObjEnable(false);
            }
        }
    }

    /// <summary>
    /// 現在の突進力を返す
    /// </summary>
    /// <returns>現在の体当たり攻撃力</returns>
    protected override int SubGetNowBodyPower()
    {
        // Index 3 gives zero body damage; every other pose uses mAttackPower.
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
        return EffectId.ID.PUNCH;
    }

    /// <summary>
    /// 現在の攻撃音を返す
    /// </summary>
    /// <returns></returns>
    protected override SoundId.ID SubGetNowAttackSound()
    {
        return SoundId.ID.SE_BLOW;
    }

    /// <summary>
    /// 攻撃時の動作処理
    /// </summary>
    /// <param name="dir">スリングショットの方向</param>
    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
        // Facing changes only for a clear horizontal pull: powerX 0.2 keeps the old facing, and
        // -0.4 turns left.
        if (Mathf.Abs(powerX) > 0.3f)
        {
            // 向いてる方向変更。
            SetLeftFlg(powerX < 0);
        }

        // Each branch plays its own sound, and no sound is played after the switch, so
        // BOTTOM_RIGHT plays none.
        switch (dir)
        {
            case SlingDirectionId.ID.TOP:
                {
                    if (IsAbleShootGun())
                    {
                        // 反動
                        if (IsJumping())
                        {
                            // Recoil: no horizontal push in the air, 0.3 against the facing on the
                            // ground, plus 0.3 of the jump force in the reversed powerY direction.
                            // The shot starts 0.02 ahead and 0.135 up.
                            DoWalk(0f);
                        }
                        else
                        {
                            DoWalk(0.3f * (IsLeft() ? 1 : -1));
                        }
                        DoJump(powerY * JUMP_POWER * -0.3f);
                        ShootTateGun(true, GetPosX() + 0.02f * (IsLeft() ? -1 : 1), GetPosY() + 0.135f);
                    }
                    else
                    {
                        // With no shot available, only a click sound and a reverse push of 0.1 of
                        // the jump force happen.
                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
                        DoJump(powerY * JUMP_POWER * -0.1f);
                    }
                    ChangePic(PIC_IDX_ATK_T);
                    break;
                }
            case SlingDirectionId.ID.TOP_RIGHT:
                {
                    // ちょびっとジャンプしながら前進
                    DoUnitJump(powerY * JUMP_POWER * 1.1f + 0.3f);
                    // The walk is applied whatever DoUnitJump returned. With powerY 0.5, that jump
                    // was asked for 0.5 * 1.65 + 0.3 = 1.125.
                    DoWalk(powerX * 1.2f);
                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_MOVE_SLASH_S);
                    ChangePic(PIC_IDX_ATK_TR);
                    break;
                }
            case SlingDirectionId.ID.RIGHT:
                {
                    if (IsAbleShootGun())
                    {
                        // ちょびっとジャンプしながら後ろに反動
                        DoJump(0.3f);
                        // The sideways shot kicks the unit back by 0.3 of powerX with a 0.3 hop;
                        // the bullet starts 0.06 ahead and 0.045 up.
                        DoWalk(powerX * -0.3f);
                        ShootYokoGun(IsLeft(), GetPosX() + 0.06f * (IsLeft() ? -1 : 1), GetPosY() + 0.045f);
                    }
                    else
                    {
                        // A dry fire hops 0.1 only when grounded and nudges the unit back by 0.1
                        // of powerX.
                        if (!IsJumping())
                        {
                            DoJump(0.1f);
                        }
                        DoWalk(powerX * -0.1f);
                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
                    }

                    ChangePic(PIC_IDX_ATK_R);
                    break;
                }
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                {
                    ChangePic(PIC_IDX_ATK_BR);
                    if (IsJumping())
                    {
                        // In the air the push is 0.5 toward the facing plus powerX. On the ground
                        // JUMP_POWER (1.5) is the forward base instead, so facing right with
                        // powerX 0.2 gives 1.7.
                        DoWalk(0.5f * (IsLeft() ? -1 : 1) + powerX * 1f);
                        DoJump(powerY * JUMP_POWER * 0.5f);
                    }
                    else
                    {
                        DoWalk(JUMP_POWER * (IsLeft() ? -1 : 1) + powerX * 1f);
                    }

                    break;
                }
            case SlingDirectionId.ID.BOTTOM:
                {
                    ChangePic(PIC_IDX_ATK_B);
                    // Horizontal movement is zeroed before either outcome, so the downward attack
                    // never drifts sideways.
                    DoWalk(0);
                    if (IsAbleShootGun())
                    {
                        // The jump uses the reversed pull times 0.9 (1.5 * 0.6), and the bullet
                        // starts 0.02 ahead and 0.035 up.
                        DoJump(powerY * JUMP_POWER * -0.6f);
                        ShootTateGun(false, GetPosX() + 0.02f * (IsLeft() ? -1 : 1), GetPosY() + 0.035f);
                    }
                    else
                    {
                        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_KATI);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 着地時の追加動作処理
    /// </summary>
    /// <param name="jumpMoveY">ジャンプにより上方向に移動していた変位</param>
    protected override void SubLanding(float jumpMoveY)
    {
        base.SubLanding(jumpMoveY);
        // Landing resets the airborne shot count, so shooting is limited again only by whether the
        // pooled gun is free.
        mReloadCount = 0;
    }

    /// <summary>
    /// 着地時の減衰率を返す
    /// </summary>
    /// <returns></returns>
    protected override float SubGetLandFriction()
    {
        // Charging overrides the pose; only the upward-shot pose and the diagonal-down pose have
        // their own values.
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_T:
                {
                    return 3f;
                }
            case PIC_IDX_ATK_BR:
                {
                    return 5f;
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
        if (IsAbleNextCpuCharge())
        {
            float posYDist = Mathf.Abs(GetPosY() - enemy.GetPosY());
            float distance = GetEnemyDistance(enemy);
            // Very close but at a clearly different height, with a shot ready: a small charge
            // aimed at -90 or 90, chosen by whether the enemy is lower or higher.
            if (distance < 0.1f && posYDist > 0.3f && IsAbleShootGun())
            {
                // 距離近いならY軸が相手と離れていたら重ならないように移動して銃打つ
                ChargeStart(RandomManager.Instance.GetFloatRand(0.05f, 0.1f), enemy.GetPosY() < GetPosY() ? -90 : 90, 1);
            }
            else if (distance < 0.5f)
            {
                // 相手が近いなら鉄砲。
                SetLeftFlg(GetPosX() > 0);

                // 近距離なら近距離用攻撃（左上に設置）
                float nowDeg = 0;
                // If the last attack left the diagonal-down pose, the angle is 50 or 130 at
                // random.
                if (GetPicIndex() == PIC_IDX_ATK_BR)
                {
                    // 置き銃なら、画面下半分ランダム
                    if (RandomManager.Instance.GetRand() < 0.5f)
                    {
                        nowDeg = IsLeft() ? 130f : 50f;
                    }
                    else
                    {
                        nowDeg = IsLeft() ? 50f : 130f;
                    }
                }
                else if (posYDist < 0.1f && IsAbleShootGun())
                {
                    // 同じ高さにいるなら銃
                    SetLeftFlg(enemy.GetPosX() < GetPosX());

                    // Within 0.1 vertically with a shot ready, the unit faces the enemy and aims
                    // flat, at 180 or 0; otherwise it aims at -120 or -60 by facing.
                    nowDeg = IsLeft() ? 180 : 0;
                }
                else
                {
                    // どちらの銃を打つかはランダム
                    nowDeg = IsLeft() ? -120f : -60f;
                }

                // ゲージをチャージしてから直後に発射する
                ChargeStart(RandomManager.Instance.GetFloatRand(0.05f, 0.2f), nowDeg, 1);
            }
            else
            {
                // 相手への角度を取得
                float nowDeg = 0;
                SetLeftFlg(enemy.GetPosX() < GetPosX());

                // More than 0.5 away: aim flat if within 0.3 vertically and a shot is ready.
                // Otherwise aim upward at 45–60 when the unit is left of x = 0, and at 120–135
                // when it is not.
                if (posYDist < 0.3f && IsAbleShootGun())
                {
                    // 同じ高さにいるなら銃
                    nowDeg = IsLeft() ? 180 : 0;
                }
                else
                {
                    // どちらの銃を打つかはランダム
                    if (GetPosX() < 0)
                    {                   // 画面左
                        nowDeg = RandomManager.Instance.GetFloatRand(45f, 60f);
                    }
                    else
                    {                               // 画面右
                        nowDeg = RandomManager.Instance.GetFloatRand(120f, 135f);
                    }
                }
                // ゲージをチャージしてから直後に発射する
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f), nowDeg, 1);
            }
        }
        // 次の思考までの待機時間を設定
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.6f));
    }

    /// <summary>
    /// 弾が使えるかどうかを返す
    /// </summary>
    /// <returns></returns>
    private bool IsAbleShootGun()
    {
        // Both limits apply: fewer than three counted airborne shots, and a free pooled gun. The
        // GetGun call creates the pool on first use.
        return mReloadCount < MAX_RELOAD_NUM && GetGun() != null;
    }

    /// <summary>
    /// 銃を横発射する
    /// </summary>
    /// <param name="leftFlg">左向きかどうか</param>
    /// <param name="posX">発射位置X</param>
    /// <param name="posY">発射位置Y</param>
    /// <returns>発射できた場合はtrue</returns>
    private bool ShootYokoGun(bool leftFlg, float posX, float posY)
    {
        BulletGun set = GetGun();
        if (set != null)
        {
            // Only shots fired while jumping count toward MAX_RELOAD_NUM.
            if (IsJumping())
            {
                mReloadCount++;
            }
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
            set.Shoot(this, leftFlg, posX, posY);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 銃を縦発射する
    /// </summary>
    /// <param name="upFlg">上向きならtrue</param>
    /// <param name="posX">発射位置X</param>
    /// <param name="posY">発射位置Y</param>
    /// <returns>発射できた場合はtrue</returns>
    private bool ShootTateGun(bool upFlg, float posX, float posY)
    {
        BulletGun set = GetGun();
        if (set != null)
        {
            // Same counting rule as the sideways shot, so both shot kinds share one airborne
            // limit.
            if (IsJumping())
            {
                mReloadCount++;
            }
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_GUN);
            set.ShootTate(this, upFlg, posX, posY);
            return true;

        }
        return false;
    }
    /// <summary>
    /// 銃を返す
    /// </summary>
    /// <returns></returns>
    private BulletGun GetGun()
    {
        // 銃が無いなら生成して返す
        if (mGunList == null)
        {
            // The pool is built once with MAX_GUN_NUM, one disabled object parented at local (0,
            // 0), so only one gun can be active at a time.
            mGunList = new List<BulletGun>();
            for (int i = 0; i < MAX_GUN_NUM; i++)
            {
                GameObject obj = GameObject.Instantiate(PREFAB_GUN, Vector3.zero, Quaternion.identity) as GameObject;
                obj.transform.SetParent(gameObject.transform);
                MyGameobjectUtil.SetLocalPositionXY(obj, 0, 0);
                // ボムのコンポーネントを追加
                BulletGun gun = obj.GetComponent<BulletGun>();
                gun.SetObjEnable(false);
                mGunList.Add(gun);
            }
        }

        // 銃使用状態を検索して返す
        foreach (BulletGun obj in mGunList)
        {
            // The gun is free only while disabled; null blocks every shot until it is disabled
            // again.
            if (!obj.IsObjEnable())
            {
                return obj;
            }
        }
        return null;
    }
}
