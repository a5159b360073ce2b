/*
 * Holds unit lock data. KEY_UNIT_MAP gives each listed unit its key unit, and these form chains:
 * BIRDMAN's key is SWORDSMAN, whose key is WARRIOR, whose key is KNIGHT. IsLiteLock flags a fixed
 * set of nine units.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitLockMaster
{
	private static readonly Dictionary<UnitId.ID, UnitId.ID> KEY_UNIT_MAP = new Dictionary<UnitId.ID, UnitId.ID>
	{
		{ UnitId.ID.WARRIOR, UnitId.ID.KNIGHT },
		{ UnitId.ID.SWORDSMAN, UnitId.ID.WARRIOR},
		{ UnitId.ID.BIRDMAN, UnitId.ID.SWORDSMAN},
		{ UnitId.ID.ANGEL, UnitId.ID.DRAGOON},
		{ UnitId.ID.PRIEST, UnitId.ID.ANGEL},
		{ UnitId.ID.PRINCESS, UnitId.ID.PRIEST},
		{ UnitId.ID.CATWOMAN, UnitId.ID.MONK},
		{ UnitId.ID.NINJA, UnitId.ID.CATWOMAN},
		{ UnitId.ID.PIRATES, UnitId.ID.NINJA},
		{ UnitId.ID.HUNTER, UnitId.ID.GUNMAN},
		{ UnitId.ID.GENTLEMAN, UnitId.ID.HUNTER},
		{ UnitId.ID.NECROMANCER, UnitId.ID.GENTLEMAN},
	};
	
	public static UnitId.ID GetKeyUnit(UnitId.ID id)
	{
		if (KEY_UNIT_MAP.ContainsKey(id) == true)
		{
			return KEY_UNIT_MAP[id];
		}
		else
		{
			// Units without an entry, including the chain starts such as KNIGHT, return ZERO.
			return UnitId.ID.ZERO;
		}
	}
	
	public static bool IsLiteLock(UnitId.ID id)
	{
		switch (id)
		{
		case UnitId.ID.BATTLECRAB:
		case UnitId.ID.CACTUSBALL:
		case UnitId.ID.DEATH:
		case UnitId.ID.GOBLIN:
		case UnitId.ID.STUMPY:
		case UnitId.ID.LUCIFER:
		case UnitId.ID.SLIMEKING:
		case UnitId.ID.SKULLKNIGHT:
		case UnitId.ID.MACHINIST:

			// Only the nine units listed above return true.
			return true;
		default:
			return false;
		}
	}
}
