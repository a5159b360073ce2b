/*
 * Runs a ranged unit that owns three small pools of projectile objects: shells, a flash and
 * summoned pigeons. Each pool is built lazily from a prefab under this object, and its Get method
 * hands out the first disabled member or null. SubDoAttack chooses movement and pose by direction
 * and, for some directions, takes a projectile from a pool. SubUnitUpdate then advances every
 * pooled object each frame, spins the down pose and fires the delayed flash, with mFlashAbleFlg
 * carrying that request over from SubDoAttack. SubDoDeathAction hides all three pools, while
 * SubInitUnit hides only the pigeons.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGentleman : BaseUnit
{
    /** 攻撃画像のインデックス */
    private const int PIC_IDX_ATK_T = 10;
    private const int PIC_IDX_ATK_TR = 11;
    private const int PIC_IDX_ATK_R = 12;
    private const int PIC_IDX_ATK_BR = 13;
    private const int PIC_IDX_ATK_B = 14;

    /** ジャンプ時に上方向に加える力の倍率 */
    private const float JUMP_POWER = 1.35f;

    /** 回転間隔 */
    private const float ROLLING_INTERVAL = 0.025f;
    /** 発射弾の最大数 */
    private const int MAX_SHELL_NUM = 2;
    /// <summary>
    /// Pool sizes: at most two shells, one flash and two pigeons can be active at once. A further
    /// request finds no disabled member and does nothing.
    /// </summary>
    private const int MAX_FLASH_NUM = 1;
    private const int MAX_PIGEON_NUM = 2;

    /** 回転待ち時間カウント */
    private float mRollingCount = ROLLING_INTERVAL;
    /** 回転しているときの画像反映パターンリスト */
    public List<Sprite> LIST_ROTATE_PIC;
    /** 回転対象の画像 */
    public SpriteRenderer POSE_ATK_B;

    /** 弾のプレハブ */
    public GameObject PREFAB_SHELL;
    /// <summary>
    /// GetFlash and GetPigeon instantiate these prefabs and use the fetched BulletFlash or
    /// BulletSummon component without a null check, so each prefab must carry that component.
    /// </summary>
    public GameObject PREFAB_FLASH;
    public GameObject PREFAB_SUMMON;

    /** 回転しているときの画像リストインデックス */
    private int mRollingPicIndex = 0;

    /** ボムリスト */
    private List<BulletShell> mShellList;
    /// <summary>
    /// The pools stay null until their Get method first runs, which is why every loop over them
    /// checks for null first.
    /// </summary>
    private List<BulletFlash> mFlashList;
    private List<BulletSummon> mPigeonList;

    /** フラッシュ可能フラグ */
    private bool mFlashAbleFlg = false;

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void SubInitUnit()
    {
        // 召喚弾リストがあるなら、全部非表示に
        if (mPigeonList != null)
        {
            // Only the pigeon pool is hidden here; the shells and the flash are left as they are.
            foreach (BulletSummon bullet in mPigeonList)
            {
                bullet.SetObjEnable(false);
            }
        }
    }

    /// <summary>
    /// ユニットIDを返す
    /// </summary>
    /// <returns></returns>
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.GENTLEMAN;
    }

    /// <summary>
    /// 重力倍率を返す
    /// </summary>
    /// <returns></returns>
    protected override float SubGetGravityRatio()
    {
        return 0.85f;
    }

    /// <summary>
    /// フレーム更新
    /// </summary>
    /// <param name="deltaTime">前フレームとの時間差</param>
    protected override void SubUnitUpdate(float deltaTime)
    {
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_T:
                {
                    // フラッシュ可能で最高速度に達したらフラッシュ
                    if (mFlashAbleFlg && GetJumpMoveY() <= 0)
                    {
                        // Fires once the rise has ended (GetJumpMoveY() at or below zero) while
                        // the flag from a strong TOP attack is set. The spawn point sits 0.02
                        // ahead of the facing side and 0.12 up.
                        DoFlash(IsLeft(), GetPosX() + 0.02f * (IsLeft() ? -1 : 1), GetPosY() + 0.12f);
                        // The flag is cleared after one attempt whether or not DoFlash found a
                        // free flash, so one jump yields at most one flash.
                        mFlashAbleFlg = false;
                    }
                    break;
                }
            case PIC_IDX_ATK_B:
                {
                    // 回転させる
                    mRollingCount -= deltaTime;
                    // The sprite advances by at most one step per update, and leftover time is
                    // dropped. At deltaTime 0.016 the count goes 0.025, 0.009, -0.007, so the
                    // sprite changes every second frame. LIST_ROTATE_PIC must hold at least one
                    // sprite, or the index read below fails.
                    if (mRollingCount <= 0)
                    {
                        mRollingCount = ROLLING_INTERVAL;
                        mRollingPicIndex++;
                        if (mRollingPicIndex >= LIST_ROTATE_PIC.Count)
                        {
                            mRollingPicIndex = 0;
                        }
                        POSE_ATK_B.sprite = LIST_ROTATE_PIC[mRollingPicIndex];
                    }
                    break;
                }
        }


        // 弾の更新
        if (mShellList != null)
        {
            // Every pooled object gets UpdateObj each frame, including disabled ones.
            foreach (BulletShell bullet in mShellList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }

        if (mFlashList != null)
        {
            foreach (BulletFlash bullet in mFlashList)
            {
                bullet.UpdateObj(deltaTime);
            }
        }

        if (mPigeonList != null)
        {
            foreach (BulletSummon bullet in mPigeonList)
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
        // ボムリストがあるなら、全部非表示に
        if (mShellList != null)
        {
            // Death hides every object in all three pools, unlike SubInitUnit, which hides only
            // the pigeons.
            foreach (BulletShell bullet in mShellList)
            {
                bullet.SetObjEnable(false);
            }
        }

        if (mFlashList != null)
        {
            foreach (BulletFlash bullet in mFlashList)
            {
                bullet.SetObjEnable(false);
            }
        }

        if (mPigeonList != null)
        {
            foreach (BulletSummon bullet in mPigeonList)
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
        // Index 3 gives zero body damage; every other pose, including the spinning one, uses
        // mAttackPower.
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
        // 左向きかどうかのフラグ取得
        bool leftFlg = powerX < 0;
        SetLeftFlg(leftFlg);

        // nowAtkSound is never reassigned, so every direction plays SE_MOVE_BLOW at the end.
        SoundId.ID nowAtkSound = SoundId.ID.SE_MOVE_BLOW;
        switch (dir)
        {
            case SlingDirectionId.ID.TOP:
                {
                    // A free pigeon takes priority over the normal jump. The unit hops with 0.4 of
                    // the jump force and releases the pigeon 0.01 ahead and 0.2 up, passing the
                    // raw pull through. IsAbleUsePigeon builds the pool on its first call.
                    if (IsAbleUsePigeon())
                    {
                        // 小ジャンプはしつつ、召喚弾発射
                        DoJump(powerY * JUMP_POWER * 0.4f);
                        DoWalk(powerX * 0.5f);
                        DoSummonPigeon(IsLeft(), GetPosX() + 0.01f * (IsLeft() ? -1 : 1), GetPosY() + 0.2f, powerX, powerY);
                    }
                    else if (DoUnitJump(powerY * JUMP_POWER))
                    {
                        // The flash is armed only for a successful jump with powerY above 0.5;
                        // SubUnitUpdate fires it when the rise ends.
                        mFlashAbleFlg = (powerY > 0.5f);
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
                    // The dash uses 2 times powerX on the ground and 1.5 times in the air.
                    DoWalk(powerX * (IsJumping() ? 1.5f : 2f));
                    ChangePic(PIC_IDX_ATK_R);
                    break;
                }
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                {
                    if (IsJumping())
                    {
                        // 空中時は前へ進むだけで爆弾撃たない。
                        DoWalk(powerX + 0.5f * (IsLeft() ? -1 : 1));
                        // In the air no shell is used. The unit moves powerX plus 0.5 in its
                        // facing direction and takes the PIC_IDX_ATK_B pose, which SubUnitUpdate
                        // spins.
                        ChangePic(PIC_IDX_ATK_B);
                    }
                    else
                    {
                        // A shell is set off at the unit's own position. Only if one was free does
                        // the unit recoil 0.6 against its facing with a 0.8 hop; the pose changes
                        // either way.
                        if (ShootShell(GetPosX(), GetPosY(), powerX, powerY))
                        {
                            // 爆弾撃ったら入力逆方向に後退
                            DoWalk(0.6f * (IsLeft() ? 1 : -1));
                            DoJump(0.8f);
                        }
                        ChangePic(PIC_IDX_ATK_BR);
                    }
                    break;
                }
            case SlingDirectionId.ID.BOTTOM:
                {
                    // Adds 0.5 in the facing direction to the pull. Facing right with powerX 0.2
                    // gives 0.7, and facing left with -0.2 gives -0.7.
                    DoWalk(powerX + 0.5f * (IsLeft() ? -1 : 1));
                    ChangePic(PIC_IDX_ATK_B);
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
        // Charging overrides the pose. The spinning PIC_IDX_ATK_B pose has its own lowest value,
        // 1.5, and PIC_IDX_ATK_T falls to the default.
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
                    return 5f;
                }
            case PIC_IDX_ATK_BR:
                {
                    return 20f;
                }
            case PIC_IDX_ATK_B:
                {
                    return 1.5f;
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
        // Three choices are tried in order. First, a 40% pigeon shot when one is free, aimed at
        // 80–100 degrees with a random last argument. Next, a close blow when grounded and within
        // 0.15 of the enemy, aimed at -45 or -135 by facing. Otherwise, a charge toward the enemy.
        if (IsAbleNextCpuCharge())
        {
            // 召喚弾があるならランダムに
            if (IsAbleUsePigeon() && RandomManager.Instance.GetRand() < 0.4f)
            {
                ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.25f), RandomManager.Instance.GetFloatRand(80f, 100f), RandomManager.Instance.GetRand());
            }
            else if (!IsJumping() && GetEnemyDistance(enemy) < 0.15f)
            {
                // 相手に近いならブロー
                ChargeStart(RandomManager.Instance.GetFloatRand(0.1f, 0.15f), IsLeft() ? -135f : -45f, 1);
            }
            else
            {
                // 敵ユニットへの角度を取得
                float nowDeg = GetEnemyPosDeg(enemy);

                // 一定確率で攻撃前に迂回
                if (RandomManager.Instance.GetRand() < 0.6f)
                {
                    // Angles in (120, 180] lose, and angles in [0, 60) gain, up to 60 degrees. A
                    // negative angle is replaced by a uniform -180..180 half the time. Angles from
                    // 60 to 120 are kept. Example: 150 becomes somewhere in 90..150.
                    if (180f >= nowDeg && nowDeg > 120)
                    {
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
        }

        // 次の思考までの待機時間を設定
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.4f, 0.6f));
    }

    /// <summary>
    /// 弾が使えるかどうかを返す
    /// </summary>
    /// <returns></returns>
    private bool IsAbleShootShell()
    {
        // Asking for a shell builds the pool on first use, so this check has that side effect as
        // well.
        return GetShell() != null;
    }

    /// <summary>
    /// 弾を発射する
    /// </summary>
    /// <param name="posX">発射位置X</param>
    /// <param name="posY">発射位置Y</param>
    /// <returns>発射できた場合はtrue</returns>
    private bool ShootShell(float posX, float posY, float powerX, float powerY)
    {
        // Returns false without side effects when all MAX_SHELL_NUM shells are active.
        BulletShell set = GetShell();
        if (set != null)
        {
            // The direction comes from the sign of powerX rather than from the stored facing.
            set.Explosion(this, powerX < 0, posX, posY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// ボムを返す
    /// </summary>
    /// <returns></returns>
    private BulletShell GetShell()
    {
        // 弾が無いなら生成して返す
        if (mShellList == null)
        {
            // The pool is built once: MAX_SHELL_NUM objects are instantiated, parented to this
            // unit at local (0, 0) and disabled, so they start out free.
            mShellList = new List<BulletShell>();
            for (int i = 0; i < MAX_SHELL_NUM; i++)
            {
                GameObject obj = GameObject.Instantiate(PREFAB_SHELL, Vector3.zero, Quaternion.identity) as GameObject;
                obj.transform.SetParent(gameObject.transform);
                MyGameobjectUtil.SetLocalPositionXY(obj, 0, 0);
                // ボムのコンポーネントを追加
                BulletShell bomb = obj.GetComponent<BulletShell>();
                bomb.SetObjEnable(false);
                mShellList.Add(bomb);
            }
        }

        // 弾使用状態を検索して返す
        foreach (BulletShell obj in mShellList)
        {
            // The first disabled shell counts as free; null means every shell is in use.
            if (!obj.IsObjEnable())
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// フラッシュできるかどうかを返す
    /// </summary>
    /// <returns></returns>
    private bool IsAbleUseFlash()
    {
        // Like the shell check, this call builds the flash pool if it does not exist yet.
        return GetFlash() != null;
    }

    /// <summary>
    /// フラッシュする
    /// </summary>
    /// <param name="leftFlg">左向きかどうか</param>
    /// <param name="posX">発射位置X</param>
    /// <param name="posY">発射位置Y</param>
    /// <returns>発射できた場合はtrue</returns>
    private bool DoFlash(bool leftFlg, float posX, float posY)
    {
        BulletFlash set = GetFlash();
        if (set != null)
        {
            // The sound plays only when a flash was free.
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_ICE);
            set.Flash(this, leftFlg, posX, posY);
            return true;
        }
        return false;
    }
    /// <summary>
    /// フラッシュを返す
    /// </summary>
    /// <returns></returns>
    private BulletFlash GetFlash()
    {
        // フラッシュが無いなら生成して返す
        if (mFlashList == null)
        {
            // The pool is built on first use with MAX_FLASH_NUM, one object, so a second flash
            // cannot start until the first is disabled.
            mFlashList = new List<BulletFlash>();
            for (int i = 0; i < MAX_FLASH_NUM; i++)
            {
                GameObject obj = GameObject.Instantiate(PREFAB_FLASH, Vector3.zero, Quaternion.identity) as GameObject;
                obj.transform.SetParent(gameObject.transform);
                MyGameobjectUtil.SetLocalPositionXY(obj, 0, 0);
                // ボムのコンポーネントを追加
                BulletFlash flash = obj.GetComponent<BulletFlash>();
                flash.SetObjEnable(false);
                mFlashList.Add(flash);
            }
        }

        // フラッシュ使用状態を検索して返す
        foreach (BulletFlash obj in mFlashList)
        {
            // The single flash is free only while disabled; null means it is still active.
            if (!obj.IsObjEnable())
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// 鳩弾が使用できるかどうかを返す
    /// </summary>
    /// <returns></returns>
    private bool IsAbleUsePigeon()
    {
        // SubDoAttack and SubDoCpuAction both call this, and whichever runs first builds the
        // pigeon pool.
        return GetPigeon() != null;
    }

    /// <summary>
    /// 発射する
    /// </summary>
    /// <param name="leftFlg">左向きかどうか</param>
    /// <param name="posX">発射位置X</param>
    /// <param name="posY">発射位置Y</param>
    /// <returns>発射できた場合はtrue</returns>
    private bool DoSummonPigeon(bool leftFlg, float posX, float posY, float powerX, float powerY)
    {
        BulletSummon set = GetPigeon();
        if (set != null)
        {
            // The sound plays only when a pigeon was free; the raw pull is handed to DoSummon
            // along with the pigeon type.
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_PUYON);
            set.DoSummon(this, BulletSummon.TYPE.PIGEON, leftFlg, posX, posY, powerX, powerY);
            return true;

        }
        return false;
    }
    /// <summary>
    /// 発射を返す
    /// </summary>
    /// <returns></returns>
    private BulletSummon GetPigeon()
    {
        // 発射が無いなら生成して返す
        if (mPigeonList == null)
        {
            // The pool is built on first use with MAX_PIGEON_NUM disabled objects parented at
            // local (0, 0).
            mPigeonList = new List<BulletSummon>();
            for (int i = 0; i < MAX_PIGEON_NUM; i++)
            {
                GameObject obj = GameObject.Instantiate(PREFAB_SUMMON, Vector3.zero, Quaternion.identity) as GameObject;
                obj.transform.SetParent(gameObject.transform);
                MyGameobjectUtil.SetLocalPositionXY(obj, 0, 0);
                // ボムのコンポーネントを追加
                BulletSummon bomb = obj.GetComponent<BulletSummon>();
                bomb.SetObjEnable(false);
                mPigeonList.Add(bomb);
            }
        }

        // 発射使用状態を検索して返す
        foreach (BulletSummon obj in mPigeonList)
        {
            // The first disabled pigeon counts as free; null means both are in use.
            if (!obj.IsObjEnable())
            {
                return obj;
            }
        }
        return null;
    }
}
