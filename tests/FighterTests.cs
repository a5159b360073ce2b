/*
 * Tests the fighters alone or in pairs with no scene: each unit is cloned from
 * Prefabs.BuildUnitPrefabs, placed by InitUnit, and advanced by Step, which calls UpdateObj with a
 * fixed 1/60 step for every unit and then Engine.Frame. A player fighter is driven through
 * InputMove and InputFinish; a fighter locked by UnitLockMaster.IsLiteLock is spawned as CPU, and
 * its private ChargeStart is called by reflection, then updated until the charge ends. In pairs,
 * UpdateCpu is called before each Step. Assertions read position, pose, life, combo and the
 * charging, attacking, jumping, walking, IsDead and IsMuteki flags.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The fighters (BaseUnit, the unit classes, their bullets) through the player's prefabs.
public class FighterTests
{
	private const float DT = 1f / 60f;

	/// <summary>
	/// Nineteen fighters; with the five angles of FighterDirections that makes 95 cases for the
	/// attack test.
	/// </summary>
	private static readonly UnitId.ID[] FIGHTERS =
	{
		UnitId.ID.KNIGHT, UnitId.ID.DRAGOON, UnitId.ID.MONK, UnitId.ID.SLIMEKING, UnitId.ID.WARRIOR,
		UnitId.ID.SKULLKNIGHT, UnitId.ID.MACHINIST, UnitId.ID.PIRATES, UnitId.ID.ANGEL, UnitId.ID.PRINCESS,
		UnitId.ID.SWORDSMAN, UnitId.ID.BATTLECRAB, UnitId.ID.GUNMAN, UnitId.ID.GOBLIN, UnitId.ID.STUMPY,
		UnitId.ID.NINJA, UnitId.ID.PRIEST, UnitId.ID.GENTLEMAN, UnitId.ID.NECROMANCER,
	};

	public static IEnumerable<object[]> Fighters()
	{
		foreach (UnitId.ID id in FIGHTERS)
		{
			yield return new object[] { id };
		}
	}

	public static IEnumerable<object[]> FighterDirections()
	{
		foreach (UnitId.ID id in FIGHTERS)
		{
			foreach (float deg in new[] { 90f, 45f, 0f, -45f, -90f })
			{
				yield return new object[] { id, deg };
			}
		}
	}

	private static BaseUnit Spawn(UnitId.ID id, float posX, bool leftFlg, bool cpuFlg)
	{
		// The prefab list is built anew on each spawn, and the first prefab with the matching id
		// is cloned at the origin before InitUnit places it.
		BaseUnit prefab = Prefabs.BuildUnitPrefabs().Find(u => u.GetUnitId() == id);
		BaseUnit unit = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		unit.InitUnit(posX, leftFlg, cpuFlg);
		return unit;
	}

	private static void Step(params BaseUnit[] units)
	{
		foreach (BaseUnit unit in units)
		{
			// Every unit is updated for the step before Engine.Frame runs, so the frame works on
			// their new positions.
			unit.UpdateObj(DT);
		}
		Engine.Frame();
	}

	// A player slings by drag; lite-locked fighters are played only by the CPU, through its own charge.
	private static void Attack(BaseUnit unit, float deg)
	{
		if (unit.IsCpu())
		{
			// ChargeStart is not public, so it is reached by reflection; the loop then calls
			// UpdateObj alone, without Engine.Frame, until IsCharging turns false.
			typeof(BaseUnit).GetMethod("ChargeStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(unit, new object[] { 0.3f, deg, 1f });
			while (unit.IsCharging())
			{
				unit.UpdateObj(DT);
			}
		}
		else
		{
			unit.InputMove(deg, 1f);
			unit.InputFinish(deg, 1f);
		}
	}

	[Theory, MemberData(nameof(FighterDirections))]
	public void EachFighterAttacksInEachDirection(UnitId.ID id, float deg)
	{
		TestUtil.Fresh();
		BaseUnit unit = Spawn(id, 0f, false, UnitLockMaster.IsLiteLock(id));
		Attack(unit, deg);
		GameObject pose = unit.LIST_POSE[unit.GetPicIndex()];
		Assert.True(unit.IsAttacking() && pose.activeInHierarchy);
		// Counted before any step; the check below passes if the attack left a bullet or the
		// fighter moved during ten steps.
		int bullets = unit.gameObject.GetComponentsInChildren<BaseBullet>().Length;
		Step(unit);
		Vector2 start = new Vector2(unit.GetPosX(), unit.GetPosY());
		for (int i = 0; i < 10; i++)
		{
			Step(unit);
		}
		Assert.True(bullets > 0 || start.x != unit.GetPosX() || start.y != unit.GetPosY());
		// At most 600 steps, ten seconds at 1/60, for the fighter to end the attack and return to
		// pose 0.
		for (int i = 0; i < 600 && unit.GetPicIndex() != 0; i++)
		{
			Step(unit);
		}
		Assert.Equal(0, unit.GetPicIndex());
	}

	[Theory, MemberData(nameof(Fighters))]
	public void EachFighterAsCpuHitsItsEnemyThroughTheColliders(UnitId.ID id)
	{
		TestUtil.Fresh();
		// 0.3 apart, with the KNIGHT facing left toward the attacker; up to 1200 steps, twenty
		// seconds, until the first damage.
		BaseUnit unit = Spawn(id, -0.15f, false, true);
		BaseUnit enemy = Spawn(UnitId.ID.KNIGHT, 0.15f, true, false);
		for (int i = 0; i < 1200 && enemy.GetLife() == enemy.GetMaxLife(); i++)
		{
			unit.UpdateCpu(enemy, DT);
			Step(unit, enemy);
		}
		Assert.True(enemy.GetLife() < enemy.GetMaxLife());
		Assert.True(unit.GetCombo() > 0);
	}

	/// <summary>
	/// Each row gives an angle, the pose it must pick and the facing: 80 and 90 give pose 10, 60
	/// gives 11 and -30 gives 13 facing right, while 190 gives 12 and -100 gives 14 facing left.
	/// The knight spawns facing the other way, so the facing must turn as well.
	/// </summary>
	[Theory]
	[InlineData(80f, 10, false)]
	[InlineData(90f, 10, false)]
	[InlineData(60f, 11, false)]
	[InlineData(190f, 12, true)]
	[InlineData(-30f, 13, false)]
	[InlineData(-100f, 14, true)]
	public void SlingDirectionIsTheSectorAboveTheHorizontalOnItsSide(float deg, int pose, bool leftFlg)
	{
		TestUtil.Fresh();
		BaseUnit knight = Spawn(UnitId.ID.KNIGHT, 0f, !leftFlg, false);
		knight.InputMove(deg, 1f);
		Assert.True(knight.IsCharging());
		knight.InputFinish(deg, 1f);
		Assert.Equal(pose, knight.GetPicIndex());
		Assert.Equal(leftFlg, knight.IsLeft());
	}

	[Fact]
	public void SkeletonJumpsAwayFromItsSummoner()
	{
		TestUtil.Fresh();
		BaseUnit necromancer = Spawn(UnitId.ID.NECROMANCER, 0f, false, UnitLockMaster.IsLiteLock(UnitId.ID.NECROMANCER));
		Attack(necromancer, -45f);
		BulletSummon skeleton = necromancer.gameObject.GetComponentInChildren<BulletSummon>();
		for (int i = 0; i < 60; i++)
		{
			Step(necromancer);
		}
		Assert.True(skeleton.GetPosX() > necromancer.GetPosX());
		Assert.False(skeleton.IsLeft());
	}

	[Fact]
	public void JumpsAreCountedUntilLanding()
	{
		TestUtil.Fresh();
		BaseUnit knight = Spawn(UnitId.ID.KNIGHT, 0f, false, false);
		// Holds the jump height of the first sling; the second must match it and the third must
		// not, and after landing the count resets, so a new sling matches again.
		float fullJump = 1f;
		for (int jump = 0; jump < 3; jump++)
		{
			knight.InputMove(90f, 1f);
			knight.InputFinish(90f, 1f);
			if (jump == 0)
			{
				fullJump = knight.GetJumpMoveY();
			}
			// KNIGHT has two jumps a stay in the air: the third sling is refused.
			Assert.Equal(jump < 2, knight.GetJumpMoveY() == fullJump);
			Step(knight);
		}
		while (knight.IsJumping())
		{
			Step(knight);
		}
		knight.InputMove(90f, 1f);
		knight.InputFinish(90f, 1f);
		Assert.Equal(fullJump, knight.GetJumpMoveY());
	}

	[Fact]
	public void AttackLastsUntilTheFighterStopsOnTheGround()
	{
		TestUtil.Fresh();
		BaseUnit knight = Spawn(UnitId.ID.KNIGHT, -0.5f, false, false);
		foreach (float deg in new[] { 0f, 90f })
		{
			knight.InputMove(deg, 1f);
			knight.InputFinish(deg, 1f);
			GameObject attackPose = knight.LIST_POSE[knight.GetPicIndex()];
			// Loops until the fighter neither walks nor jumps, with the attack pose shown
			// throughout; a sideways and an upward sling are both checked.
			while (knight.IsWalking() || knight.IsJumping())
			{
				Assert.True(knight.IsAttacking() && attackPose.activeInHierarchy);
				Step(knight);
			}
			Assert.Equal(0, knight.GetPicIndex());
			Assert.False(attackPose.activeInHierarchy);
		}
	}

	[Fact]
	public void BodyHitTakesLifeAndKnocksAway()
	{
		TestUtil.Fresh();
		BaseUnit attacker = Spawn(UnitId.ID.KNIGHT, 0f, false, false);
		// 0.06 away and facing the attacker; AddCombo gives it a combo to lose, and InputMove
		// starts a charge that the hit must cancel.
		BaseUnit target = Spawn(UnitId.ID.KNIGHT, 0.06f, true, false);
		target.AddCombo();
		target.InputMove(180f, 1f);
		attacker.InputMove(0f, 1f);
		attacker.InputFinish(0f, 1f);
		// One frame with no UpdateObj is enough for the body hit to land.
		Engine.Frame();
		Assert.Equal(target.GetMaxLife() - attacker.GetParam().mAttackPower, target.GetLife());
		Assert.Equal(3, target.GetPicIndex());
		Assert.True(target.IsMuteki() && target.IsLeft() && target.GetWalkMoveX() > 0f);
		Assert.False(target.IsCharging());
		Assert.Equal(0, target.GetCombo());
		Assert.Equal(1, attacker.GetCombo());
		for (int i = 0; i < 60; i++)
		{
			Step(attacker, target);
		}
		Assert.False(target.IsMuteki());
	}

	[Fact]
	public void FighterAtZeroLifeIsDownUntilRevived()
	{
		TestUtil.Fresh();
		BaseUnit gunman = Spawn(UnitId.ID.GUNMAN, 0.3f, false, true);
		// Both are CPU and 0.6 apart; the gun attack leaves one BulletGun, which the 999 damage
		// removes along with all the life.
		BaseUnit enemy = Spawn(UnitId.ID.KNIGHT, -0.3f, false, true);
		Attack(gunman, 0f);
		Assert.Single(gunman.gameObject.GetComponentsInChildren<BulletGun>());
		gunman.AddDamage(999, true, EffectId.ID.SLASH, SoundId.ID.SE_SLASH);
		Assert.Equal(0, gunman.GetLife());
		Assert.Empty(gunman.gameObject.GetComponentsInChildren<BulletGun>());
		for (int i = 0; i < 120; i++)
		{
			gunman.UpdateCpu(enemy, DT);
			enemy.UpdateCpu(gunman, DT);
			Step(gunman, enemy);
		}
		Assert.True(gunman.IsDead() && gunman.IsMuteki());
		Assert.False(gunman.IsCharging() || enemy.IsCharging() || enemy.IsAttacking());
		gunman.DoRevive();
		Assert.Equal(gunman.GetMaxLife(), gunman.GetLife());
		// Revive puts the gunman back at its spawn x of 0.3.
		Assert.Equal(0.3f, gunman.GetPosX());
		Assert.False(gunman.IsJumping() || gunman.IsMuteki());
		Assert.Equal(0, gunman.GetPicIndex());
	}
}
