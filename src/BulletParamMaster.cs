/*
 * Holds a fixed table of bullet parameters keyed by bullet id and looks rows up by id. Ids absent
 * from the table get the ZERO row, whose damage is 0. The table is built once as a static field,
 * and lookups hand out the stored rows themselves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parameter row for one bullet. For COIN the damage is the number of coins it gives.
/// </summary>
public class BulletParamData
{
    public BulletId.ID mBulletId;   // 弾ID
    public int mDamage;             // 攻撃力

    public BulletParamData(BulletId.ID bulletId, int damage)
    {
        mBulletId = bulletId;
        mDamage = damage;
    }
}

/// <summary>
/// Static lookup only; the class keeps no per-instance state.
/// </summary>
public class BulletParamMaster
{
	/// <summary>
	/// ZERO is the fallback entry for unknown ids, so it must stay in the map.
	/// </summary>
	private static readonly Dictionary<BulletId.ID, BulletParamData> PARAM_MAP = new Dictionary<BulletId.ID, BulletParamData>
	{
		{ BulletId.ID.ZERO, new BulletParamData(BulletId.ID.ZERO, 0) },
		{ BulletId.ID.COIN, new BulletParamData(BulletId.ID.COIN, 1) },
		{ BulletId.ID.ARROW, new BulletParamData(BulletId.ID.ARROW, 10) },
		{ BulletId.ID.LOVE_ARROW, new BulletParamData(BulletId.ID.LOVE_ARROW, 10) },
		{ BulletId.ID.DARK_BALL_S, new BulletParamData(BulletId.ID.DARK_BALL_S, 6) },
		{ BulletId.ID.DARK_BALL_M, new BulletParamData(BulletId.ID.DARK_BALL_M, 9) },
		{ BulletId.ID.DARK_BALL_L, new BulletParamData(BulletId.ID.DARK_BALL_L, 12) },
		{ BulletId.ID.SLIME_BALL, new BulletParamData(BulletId.ID.SLIME_BALL, 8) },
		{ BulletId.ID.BONE, new BulletParamData(BulletId.ID.BONE, 10) },
		{ BulletId.ID.SHELL, new BulletParamData(BulletId.ID.SHELL, 12) },
		{ BulletId.ID.SHOCKWAVE, new BulletParamData(BulletId.ID.SHOCKWAVE, 10) },
		{ BulletId.ID.SMOKEBALL, new BulletParamData(BulletId.ID.SMOKEBALL, 4) },
		{ BulletId.ID.GUN, new BulletParamData(BulletId.ID.GUN, 8) },
		{ BulletId.ID.AQUA_BALL, new BulletParamData(BulletId.ID.AQUA_BALL, 10) },
		{ BulletId.ID.SHURIKEN, new BulletParamData(BulletId.ID.SHURIKEN, 6) },
		{ BulletId.ID.SEED, new BulletParamData(BulletId.ID.SEED, 8) },
		{ BulletId.ID.FLASH, new BulletParamData(BulletId.ID.FLASH, 6) },
		{ BulletId.ID.FIRE, new BulletParamData(BulletId.ID.FIRE, 10) },
		{ BulletId.ID.SUMMON, new BulletParamData(BulletId.ID.SUMMON, 8) },
	};

	/// <summary>
	/// Example: BONE returns its row with damage 10, while an id with no entry in PARAM_MAP returns
	/// the ZERO row and so deals 0. The stored object itself is returned, so any write to its
	/// fields is seen by every later caller.
	/// </summary>
	public static BulletParamData GetParam(BulletId.ID id)
	{
		// ContainsKey before the indexer keeps a missing id from throwing KeyNotFoundException.
		if (PARAM_MAP.ContainsKey(id) == true)
		{
			return PARAM_MAP[id];
		}
		else
		{
			return PARAM_MAP[BulletId.ID.ZERO];
		}
	}
}
