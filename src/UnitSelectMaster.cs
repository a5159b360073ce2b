/*
 * Lists the 17 selectable units in display order, with RANDOM as the last entry, and looks them up
 * by index.
 */
using UnityEngine;

public class UnitSelectMaster
{
	private static readonly UnitId.ID[] UNIT_LIST = new UnitId.ID[]
	{
		UnitId.ID.KNIGHT, UnitId.ID.DRAGOON, UnitId.ID.MONK, UnitId.ID.GUNMAN,
		UnitId.ID.WARRIOR, UnitId.ID.SWORDSMAN, UnitId.ID.BIRDMAN,
		UnitId.ID.ANGEL, UnitId.ID.PRIEST, UnitId.ID.PRINCESS,
		UnitId.ID.CATWOMAN, UnitId.ID.NINJA, UnitId.ID.PIRATES,
		UnitId.ID.HUNTER, UnitId.ID.GENTLEMAN, UnitId.ID.NECROMANCER, UnitId.ID.RANDOM
	};
	
	public static int GetUnitNum()
	{
		return UNIT_LIST.Length;
	}
	
	public static UnitId.ID GetUnitId(int index)
	{
		// An out-of-range index such as -1 or 17 returns KNIGHT instead of throwing.
		if (index < 0 || UNIT_LIST.Length <= index)
		{
			return UnitId.ID.KNIGHT;
		}
		else
		{
			return UNIT_LIST[index];
		}
	}
}
