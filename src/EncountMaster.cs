/*
 * Chooses opponents for each round. ENCOUNT_UNIT_LIST holds seven rounds of candidates, and the
 * round after the last list is the boss round, so there are eight rounds in total.
 */
using UnityEngine;

public class EncountMaster
{
	private static readonly UnitId.ID[][] ENCOUNT_UNIT_LIST = new UnitId.ID[][]
	{
		new UnitId.ID[]
		{
			UnitId.ID.KNIGHT, UnitId.ID.MONK, UnitId.ID.GOBLIN
		},
		new UnitId.ID[]
		{
			UnitId.ID.HUNTER, UnitId.ID.DRAGOON, UnitId.ID.GUNMAN, UnitId.ID.STUMPY
		},
		new UnitId.ID[]
		{
			UnitId.ID.WARRIOR, UnitId.ID.SLIMEKING, UnitId.ID.PIRATES
		},
		new UnitId.ID[]
		{
			UnitId.ID.SWORDSMAN, UnitId.ID.CATWOMAN, UnitId.ID.BIRDMAN, UnitId.ID.NINJA
		},
		new UnitId.ID[]
		{
			UnitId.ID.MACHINIST, UnitId.ID.ANGEL, UnitId.ID.PRINCESS, UnitId.ID.PRIEST, UnitId.ID.GENTLEMAN, UnitId.ID.NECROMANCER
		},
		new UnitId.ID[]
		{
			UnitId.ID.SKULLKNIGHT, UnitId.ID.BATTLECRAB, UnitId.ID.CACTUSBALL
		},
		new UnitId.ID[]
		{
			UnitId.ID.LUCIFER, UnitId.ID.DEATH
		}
	};
	
	public static bool IsBossRound(int round)
	{
		// Example: with seven lists, round 8 returns true and round 7 returns false.
		return round > ENCOUNT_UNIT_LIST.Length;
	}
	
	public static int GetTotalRoundNum()
	{
		return ENCOUNT_UNIT_LIST.Length + 1;
	}
	
	public static UnitId.ID GetEncountUnit(UnitId.ID myUnit, UnitId.ID rivalUnit, int round, int seed)
	{
		// Rounds are 1-based; round 1 uses list 0.
		int index = round - 1;
		
		if (0 <= index && index < ENCOUNT_UNIT_LIST.Length)
		{
			// Makes up to five draws, seeded with seed + i, and rejects the player's and the
			// rival's units. If every draw is rejected, or the round has no list, the method falls
			// back to UnitId.GetRandomUnit.
			for (int i = 0; i < 5; i ++)
			{
				UnitId.ID encountUnit = ENCOUNT_UNIT_LIST[index][RandomManager.Instance.GetIntRandBySeed(0, ENCOUNT_UNIT_LIST[index].Length, seed + i)];
				
				if (encountUnit != myUnit && encountUnit != rivalUnit)
				{
					return encountUnit;
				}
			}
		}
		
		return UnitId.GetRandomUnit();
	}
	
	public static UnitId.ID GetRandomUnit(UnitId.ID myUnit, int seed)
	{
		for (int i = 0; i < 5; i ++)
		{
			// The int drawn between KNIGHT's value and NECROMANCER's value + 1 is cast back to a
			// unit ID. Only myUnit is excluded, and after five failed draws the method falls back
			// as above.
			UnitId.ID encountUnit = (UnitId.ID)RandomManager.Instance.GetIntRandBySeed((int)UnitId.ID.KNIGHT, (int)UnitId.ID.NECROMANCER + 1, seed + i);
			
			if (encountUnit != myUnit)
			{
				return encountUnit;
			}
		}
		
		return UnitId.GetRandomUnit();
	}
}
