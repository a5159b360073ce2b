/*
 * Controls a unit whose lower attacks summon skeletons, flames or zombies from a pool of three
 * reused in rotation. GetSummon builds the pool lazily under this unit, and SubUnitUpdate steps
 * every summon. SubInitUnit and SubDoDeathAction both disable every summon. SubDoAttack starts
 * from a default sound and replaces it whenever a branch or a summon succeeds, then plays it once
 * at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitNecromancer : BaseUnit {

	const float JUMP_POWER = 1.3f;

	const int PIC_IDX_ATK_T = 10;
	const int PIC_IDX_ATK_TR = 11;
	const int PIC_IDX_ATK_R = 12;
	const int PIC_IDX_ATK_BR = 13;
	const int PIC_IDX_ATK_B = 14;

	const int MAX_SUMMON_NUM = 3;

	public GameObject PREFAB_SUMMON;

	List<BulletSummon> mSummonList = null;
	/// <summary>
	/// Pool slot to try next. It advances by one per summon attempt and wraps at MAX_SUMMON_NUM.
	/// </summary>
	int mSummonIndex;

	protected override void SubInitUnit()
	{
		if (mSummonList != null) {
			foreach (BulletSummon summon in mSummonList) {
				summon.SetObjEnable (false);
			}
		}
    }
    protected override UnitId.ID SubGetUnitId()
    {
        return UnitId.ID.NECROMANCER;
    }

    protected override void SubUnitUpdate(float deltaTime)
    {
		if (mSummonList != null) {
			foreach (BulletSummon summon in mSummonList) {
				summon.UpdateObj (deltaTime);
			}
		}
    }

	protected override int SubGetNowBodyPower()
	{
		switch (GetPicIndex ()) {
		case 3:
			return 0;
		}
		return GetParam ().mAttackPower;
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
		if (mSummonList != null) {
			foreach (BulletSummon summon in mSummonList) {
				summon.SetObjEnable (false);
			}
		}
    }

    protected override void SubDoAttack(SlingDirectionId.ID dir, float powerX, float powerY)
    {
		// Facing changes only on a clear horizontal pull. With powerX at 0.3 or less, the old
		// facing is kept, which matters for summon placement.
		if (Mathf.Abs (powerX) > 0.3f) {
			SetLeftFlg (powerX < 0);
		}
        SoundId.ID seId = SoundId.ID.SE_MOVE_BLOW;
        switch (dir)
        {
            case SlingDirectionId.ID.TOP:
			if (DoUnitJump (powerY * JUMP_POWER)) {
				DoWalk (powerX*0.5f);
			}
			ChangePic (PIC_IDX_ATK_T);
			break;
            case SlingDirectionId.ID.TOP_RIGHT:
			if (DoUnitJump (powerY * JUMP_POWER*1.0f)) {
				DoWalk (powerX);
			}

			ChangePic (PIC_IDX_ATK_TR);
			seId = SoundId.ID.SE_MOVE_SLASH_S;
			break;
		case SlingDirectionId.ID.RIGHT:
			DoWalk (powerX * (IsJumping ()?1:1.6f));
			ChangePic (PIC_IDX_ATK_R);
                seId = SoundId.ID.SE_MOVE_SWING;
                break;
            case SlingDirectionId.ID.BOTTOM_RIGHT:
                // The skeleton spawns 0.05 ahead in the facing direction. Recoil and a small hop
                // apply only if a summon slot was free; the pose changes either way.
                if (DoSummon(BulletSummon.TYPE.SKELETON, IsLeft(), GetPosX() + 0.05f * (IsLeft() ? -1 : 1), GetPosY(), powerX, powerY))
                {
                    DoWalk(powerX * -0.5f);
                    DoJump(0.2f);
                    seId = SoundId.ID.SE_THROW_LIGHT;
                }
                ChangePic(PIC_IDX_ATK_BR);
                break;
            case SlingDirectionId.ID.BOTTOM:
			// In the air this summons a flame and on the ground a zombie, both 0.04 below the
			// unit. A grounded zombie also makes the unit hop and walk 0.5 against its facing.
			if (IsJumping ()) {
				if (DoSummon (BulletSummon.TYPE.FLAME, IsLeft (), GetPosX () + 0.01f * (IsLeft () ? -1 : 1), GetPosY () - 0.04f, powerX, powerY)) {
                        seId = SoundId.ID.SE_SMOKE;
                    }
			} else {
				if (DoSummon (BulletSummon.TYPE.ZOMBIE, IsLeft (), GetPosX () + 0.01f * (IsLeft () ? -1 : 1), GetPosY () - 0.04f, powerX, powerY)) {
						DoJump (0.2f);
						DoWalk ( 0.5f*(IsLeft ()?1:-1));
                        seId = SoundId.ID.SE_UGUU;
                    }
			}

			ChangePic (PIC_IDX_ATK_B);

                break;
        }
        AudioManager.Instance.PlayOneShotSe(seId);
    }

    protected override float SubGetLandFriction()
    {
        if (IsCharging())
        {
            return CHARGING_LAND_FRICTION;
        }
        // The two poses that return 20 hold the unit almost in place; the downward and right poses
        // slide more.
        switch (GetPicIndex())
        {
            case PIC_IDX_ATK_TR:
                return 20.0f;
            case PIC_IDX_ATK_R:
                return 5.0f;
            case PIC_IDX_ATK_BR:
                return 20.0f;
            case PIC_IDX_ATK_B:
                return 6.0f;
        }
        return CHARGING_LAND_FRICTION;
    }

    protected override void SubDoCpuAction(BaseUnit enemy)
    {
        if (IsAbleNextCpuCharge())
        {
            float deg = GetEnemyPosDeg(enemy);
			// 35% of the time the unit turns to the enemy and aims downward, at -90 tilted by up
			// to 40 toward its facing side, which usually gives a summon. Otherwise, with a 60%
			// chance, negative angles become horizontal: 0 when x is negative, else 180. Angles
			// near horizontal are skewed by up to 60.
			if (RandomManager.Instance.GetRand () < 0.35f) {
				SetLeftFlg (enemy.GetPosX () < GetPosX ());
				deg = -90 + 40f * RandomManager.Instance.GetRand () * (IsLeft () ? -1 : 1);
			}else  if (RandomManager.Instance.GetRand () < 0.6f) {
                if (deg < 0)
                {
					deg = GetPosX () < 0 ? 0 : 180f;
                }
				else if (180 >= deg && deg > 120) {
					deg -= 60f * RandomManager.Instance.GetRand ();
				} else if (0 <= deg && deg < 60) {
					deg += 60f * RandomManager.Instance.GetRand ();
				}
			}

            ChargeStart(RandomManager.Instance.GetFloatRand(0.2f, 0.3f),deg, 1.0f);
        }
        SetCpuWaitTime(RandomManager.Instance.GetFloatRand(0.3f, 0.7f));
    }

	/// <summary>
	/// The return value tells SubDoAttack whether to apply recoil and the summon sound.
	/// </summary>
	bool DoSummon( BulletSummon.TYPE type, bool leftFlg, float posX, float posY, float powerX, float powerY ) {
		BulletSummon summon = GetSummon ();
		if (summon != null) {
			summon.DoSummon (this, type, leftFlg, posX, posY, powerX, powerY);
			return true;
		}
		return false;
	}
	BulletSummon GetSummon() {
		if (mSummonList == null) {
			mSummonList = new List<BulletSummon> ();
			for (int i = 0; i < MAX_SUMMON_NUM; i++) {
				GameObject obj = Instantiate (PREFAB_SUMMON, Vector3.zero, Quaternion.identity);
				obj.transform.SetParent (this.transform);
				MyGameobjectUtil.SetLocalPositionXY (obj, 0f, 0f);
				BulletSummon summon = obj.GetComponent<BulletSummon> ();

				summon.SetObjEnable (false);
				mSummonList.Add (summon);
			}
		}

		// For example, with mSummonIndex 0: the index moves to 1 and slot 1 gets DoErase. Slot 0
		// is returned if it is disabled. If slot 0 is still enabled, the index goes back to 0 and
		// null is returned, but slot 1 has already had DoErase called.
		int initIndex = mSummonIndex;
		mSummonIndex++;
		if (mSummonIndex >= MAX_SUMMON_NUM) {
			mSummonIndex = 0;
		}

		int delIndex = mSummonIndex;
		mSummonList [delIndex].DoErase ();

		if( mSummonList[initIndex].IsObjEnable() ) {
			mSummonIndex = initIndex;
			return null;
		}

		return mSummonList [initIndex];
	}
}
