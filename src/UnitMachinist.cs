/*
 * Drives a unit whose sling attacks each pick a movement impulse and a pose from the direction,
 * and on the two lower-right and upper-right diagonals also fire a projectile from a small pool.
 * The pools are built on first use and hold up to MAX_SHELL_NUM shells and MAX_SHOCKWAVE_NUM
 * shockwaves. SubUnitUpdate steps the flame sprites while an up or right attack pose is held, and
 * it steps every pooled projectile. SubDoDeathAction disables those projectiles. mBonusJumpNum
 * counts fallback hops since the last landing, so each one is weaker, and SubLanding resets it and
 * adds a rebound after a downward slam.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitMachinist : BaseUnit
{

    const float JUMP_POWER = 1.2f;
    /// <summary>
    /// Flame frames shown on SPRITE_ATK_T during the upward attack pose. SPRITE_ATK_R is driven
    /// from LIST_PIC_ATK_R in the same way.
    /// </summary>
    public List<Sprite> LIST_PIC_ATK_T;
    public List<Sprite> LIST_PIC_ATK_R;
    public SpriteRenderer SPRITE_ATK_T;
    public SpriteRenderer SPRITE_ATK_R;
    public GameObject PREFAB_SHELL;
    public GameObject PREFAB_SHOCKWAVE;

    const float FIRE_PIC_INTERVAL = 0.1f;

    const int PIC_IDX_ATK_T = 10;
    const int PIC_IDX_ATK_TR = 11;
    const int PIC_IDX_ATK_R = 12;
    const int PIC_IDX_ATK_BR = 13;
    const int PIC_IDX_ATK_B = 14;

    const int MAX_SHELL_NUM = 1;
    const int MAX_SHOCKWAVE_NUM = 1;

    /// <summary>
    /// Seconds left until the next flame frame. It is reset to FIRE_PIC_INTERVAL each time it
    /// reaches zero.
    /// </summary>
    float mFirePicCount = FIRE_PIC_INTERVAL;
    /// <summary>
    /// Frame index shared by both flame lists. Switching between the up and right poses carries the
    /// index over.
    /// </summary>
    int mFirePicIndex;
    /// <summary>
    /// Fallback hops used since the last landing. Each one lowers the next fallback jump.
    /// </summary>
    int mBonusJumpNum;

    List<BulletShell> mShellList = null;
    List<BulletShockWave> mWaveList = null;

    protected override void SubInitUnit()
    {
    }
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.MACHINIST;
    }
    protected override float SubGetGravityRatio()
    {
        // The up and right attack poses fall at 0.2x gravity, so the unit hovers while firing. The
        // downward pose falls at 3x gravity, which gives a fast slam.
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_T:
            case PIC_IDX_ATK_R:
                return 0.2f;
            case PIC_IDX_ATK_B:
                return 3.0f;
        }
        return 1.0f;
    }

    protected override void SubUnitUpdate(float deltaTime) {
		mFirePicCount -= deltaTime;
		if (mFirePicCount <= 0.0f) {
			// Only one pose can be active, so at most one list advances per 0.1 s tick. The index
			// wraps to 0 at the list's count.
			mFirePicCount = FIRE_PIC_INTERVAL;
			switch (GetPicIndex ()) {
			case PIC_IDX_ATK_T:
				mFirePicIndex++;
				if (mFirePicIndex >= LIST_PIC_ATK_T.Count) {
					mFirePicIndex = 0;
				}
				SPRITE_ATK_T.sprite = LIST_PIC_ATK_T [mFirePicIndex];
				break;
			case PIC_IDX_ATK_R:
				mFirePicIndex++;
				if (mFirePicIndex >= LIST_PIC_ATK_R.Count) {
					mFirePicIndex = 0;
				}
				SPRITE_ATK_R.sprite = LIST_PIC_ATK_R [mFirePicIndex];
				break;
			}
		}

		// Projectiles get no update of their own here; they only move through this call. If the
		// pool has never been built, nothing runs.
		if (mShellList != null) {
			foreach (BulletShell shell in mShellList) {
				shell.UpdateObj (deltaTime);
			}
		}
		if (mWaveList != null) {
			foreach (BulletShockWave shockWave in mWaveList) {
				shockWave.UpdateObj (deltaTime);
			}
		}
    }

    protected override int SubGetNowBodyPower()
    {
        switch (GetPicIndex())
        {
            case 3:
                return 0;
        }
        return GetParam().mAttackPower;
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
        if (mShellList != null)
        {
            foreach (BulletShell shell in mShellList)
            {
                shell.SetObjEnable(false);
            }
        }
        if (mWaveList != null)
        {
            foreach (BulletShockWave shockWave in mWaveList)
            {
                shockWave.SetObjEnable(false);
            }
        }
    }

    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
	{
		SetLeftFlg(powerX < 0);
		switch (dir) {
		case SlingDirectionId.ID.TOP:
			// If DoUnitJump returns false, a weaker fallback hop is used instead. With powerY 1:
			// the first is 1*1.2*0.2 = 0.24, the second 0.14, then 0.04, then -0.06.
			if (!DoUnitJump (powerY * JUMP_POWER)) {
				DoJump (powerY * JUMP_POWER * 0.2f - 0.1f * mBonusJumpNum);
				mBonusJumpNum++;
			}
			DoWalk (powerX * 0.5f);
			ChangePic ( PIC_IDX_ATK_T );
			AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_FIRE);
			break;
		case SlingDirectionId.ID.TOP_RIGHT:
			if (!DoUnitJump (0.4f)) {
                    // The fallback hop is 0.2 on first use and -0.2 on the second, so repeated
                    // tries in the air push the unit down.
                    DoJump(0.2f - 0.4f * mBonusJumpNum);
                    mBonusJumpNum++;
			}
			// The shell spawns 0.07 ahead in the facing direction and 0.07 up. The unit then
			// recoils at half of powerX in the opposite direction. With no free shell there is
			// only a small recoil.
			if (IsAbleShootShell ()) {
				ShootShell (GetPosX () + (0.07f * (IsLeft () ? -1 : 1)), GetPosY () + 0.07f, powerX, powerY);
				DoWalk (powerX * -0.5f);
			} else {
				DoWalk (powerX * -0.1f);
			}

			ChangePic ( PIC_IDX_ATK_TR );
			break;
		case SlingDirectionId.ID.RIGHT:
			DoWalk (powerX * 1.5f);
			DoJump (0.15f);
			ChangePic ( PIC_IDX_ATK_R );
			AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_FIRE);
			break;

		case SlingDirectionId.ID.BOTTOM_RIGHT:
			// With a free shockwave, the unit is thrown against the sling direction vertically and
			// horizontally. Without one, the attack becomes a strong dash along the sling
			// direction.
			if (IsAbleShootShockWave ()) {
				ShootShockWave (GetPosX () + (0.05f * (IsLeft () ? -1 : 1)), GetPosY () + 0.02f, powerX, powerY);
				DoJump (powerY * JUMP_POWER * -0.5f);
				DoWalk (powerX * -0.5f);
				ChangePic ( PIC_IDX_ATK_BR );
			} else {
				DoWalk (powerX * 1.5f);
				DoJump (powerY);
				ChangePic (PIC_IDX_ATK_BR);
			}
			break;

		case SlingDirectionId.ID.BOTTOM:
			ChangePic ( PIC_IDX_ATK_B );
			// Horizontal motion is zeroed before the hop, so the slam falls straight down.
			DoWalk (0);
			if (!DoUnitJump (1.6f)) {
				DoJump (1f - 0.1f * mBonusJumpNum);
				mBonusJumpNum++;
			}
			AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_MOVE_SWING);
			break;
		}
    }

    protected override void SubLanding(float jumpMoveY)
	{
		// The pose is sampled before the base landing logic runs, so the rebound check uses the
		// pose held at touchdown.
		bool poundFlag = (GetPicIndex() == PIC_IDX_ATK_B);
        base.SubLanding(jumpMoveY);

		if (poundFlag) {
			// The unit rebounds only after a fast fall, at 40% of the fall speed. For example,
			// jumpMoveY -2 gives DoJump(0.8). A value of -1.5 or slower gives no rebound.
			if (jumpMoveY < -1.5f) {
				DoJump (jumpMoveY * -0.4f);
				ChangePic ( PIC_IDX_ATK_B );
				AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_WHACK);
			}
		}
        mBonusJumpNum = 0;
    }

    protected override float SubGetLandFriction()
    {
        // The two higher values hold the unit almost in place while it fires on the ground.
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR:
                return 3.0f;
            case PIC_IDX_ATK_R:
                return 20.0f;
            case PIC_IDX_ATK_T:
                return 20.0f;
        }
        return CHARGING_LAND_FRICTION;
    }

    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
			// Close range (0.1 or less) charges horizontally: angle 0 when x is negative,
			// otherwise 180. Long range (over 0.6) turns the unit to face the enemy first.
			float cpuDistance = GetEnemyDistance (enemy);
			if (cpuDistance <= 0.1f) {
				ChargeStart (FIRE_PIC_INTERVAL,
					GetPosX()<0?0:180f,
					RandomManager.Instance.GetFloatRand (0.4f, 1.0f));
			} else if (cpuDistance > 0.6f) {
				SetLeftFlg (enemy.GetPosX () < GetPosX ());
				if (IsJumping ()) {
					// In the air, values 0, 1 and 2 choose the shell diagonal, the shockwave
					// diagonal and a half-power horizontal dash. Any other value charges nothing
					// this turn.
					int rand = RandomManager.Instance.GetIntRand (0, 4);
					if (rand==0 && IsAbleShootShell ()) {
						ChargeStart (0.2f,
							90f + 45f * (IsLeft () ? 1.0f : -1.0f),
							1.0f);
					} else if (rand==1 && IsAbleShootShockWave ()) {
						ChargeStart (0.2f,
							-90f + 45f * (IsLeft () ? -1.0f : 1.0f),
							1.0f);
					} else if (rand==2) {
						ChargeStart (0.2f,
							IsLeft () ? 180.0f : 0.0f,
							0.5f);
					}
				} else {
					// On the ground at long range, the unit charges almost straight up, tilted
					// 0.01 degrees away from its facing side.
					ChargeStart (0.2f,
						90f + 0.01f*(IsLeft()?1:-1),
						0.8f);
				}
			} else {
				float deg = GetEnemyPosDeg (enemy);
				// At middle range, 60% of the time the aim is skewed. Angles from 120 to 180 drop
				// by up to 60; for example, 150 with a roll of 0.5 becomes 120. Angles from 0 to
				// 60 rise by up to 60. A negative angle is replaced by a random one half the time.
				if (RandomManager.Instance.GetRand () < 0.6f) {
					if (180 >= deg && deg > 120) {
						deg -= 60f * RandomManager.Instance.GetRand ();
					} else if (0 <= deg && deg < 60) {
						deg += 60f * RandomManager.Instance.GetRand ();
					} else if (deg<0 && RandomManager.Instance.GetRand () < 0.5f) {
						deg = RandomManager.Instance.GetFloatRand (-180f, 180f);
					}
				}
				ChargeStart (RandomManager.Instance.GetFloatRand (0.2f, 0.3f), deg, 1.0f);
			}
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.4f, 0.8f));
    }

	/// <summary>
	/// The call builds the pool on first use, so just asking can instantiate the projectiles.
	/// </summary>
	bool IsAbleShootShell() {
		return GetShell () != null;
	}
	bool ShootShell( float posX, float posY, float powerX, float powerY )
	{
		BulletShell shell = GetShell ();
		if (shell != null) {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SHELL);
            shell.Shoot (this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}
	/// <summary>
	/// The pool is built lazily under this unit's transform at local origin, with every entry
	/// disabled. The first disabled entry is returned, or null when all are in flight. With a size
	/// of 1, only one shell can be out at a time.
	/// </summary>
	BulletShell GetShell() {
		if (mShellList == null) {
			mShellList = new List<BulletShell> ();
			for (int i = 0; i < MAX_SHELL_NUM; i++) {
				GameObject obj = Instantiate (PREFAB_SHELL, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent (this.transform);
				MyGameobjectUtil.SetLocalPositionXY (obj, 0f, 0f);
				BulletShell shell = obj.GetComponent<BulletShell> ();

				shell.SetObjEnable (false);
				mShellList.Add (shell);
			}
		}

		foreach (BulletShell shell in mShellList) {
			if( !shell.IsObjEnable() ) {
				return shell;
			}
		}

		return null;
	}

	/// <summary>
	/// Like IsAbleShootShell, this may build the shockwave pool.
	/// </summary>
	bool IsAbleShootShockWave() {
		return GetShockWave () != null;
	}
	bool ShootShockWave( float posX, float posY, float powerX, float powerY )
	{
		BulletShockWave shockWave = GetShockWave ();
		if (shockWave != null) {
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_SPARKRUN);
            shockWave.Shoot (this, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}
	/// <summary>
	/// This works the same way as GetShell: the first disabled pooled shockwave is returned,
	/// otherwise null.
	/// </summary>
	BulletShockWave GetShockWave() {
		if (mWaveList == null) {
			mWaveList = new List<BulletShockWave> ();
			for (int i = 0; i < MAX_SHOCKWAVE_NUM; i++) {
				GameObject obj = Instantiate (PREFAB_SHOCKWAVE, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent (this.transform);
				MyGameobjectUtil.SetLocalPositionXY (obj, 0f, 0f);
				BulletShockWave shockWave = obj.GetComponent<BulletShockWave> ();

				shockWave.SetObjEnable (false);
				mWaveList.Add (shockWave);
			}
		}

		foreach (BulletShockWave shockWave in mWaveList) {
			if( !shockWave.IsObjEnable() ) {
				return shockWave;
			}
		}

		return null;
	}
	
}
