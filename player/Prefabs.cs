/*
 * Builds the fighter and bullet prefabs in code; BattleScene stores the fighter list in
 * WorldManager.LIST_UNIT_PREFAB. BuildUnitPrefabs makes every bullet prefab first, then each
 * fighter through Unit<T>. Unit<T> lays down a fixed skeleton (body group, hurt box, numbered
 * poses, shadow, effect), then runs a setup callback that fills the fields only that class has.
 * Bullet<T> makes just the body group and leaves all poses and colliders to its callback, which
 * uses PoseSprite and Collider.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the prefabs of the fighters and bullets, as the game's prefab assets hold them, with
/// blank sprites. A fighter: root (UnitXxx) -> BODY_GROUP -> { Hurt collider, Pose0..PoseN (attack
/// poses from 10 with an Attack collider child) }, plus Shadow and Effect. A bullet: root
/// (BulletXxx) -> BODY_GROUP -> pose objects -> Attack collider. Field units: a fighter's body is
/// about 0.1 x 0.12.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// The hurt box is 0.08 x 0.1 and is raised by half its height, so it spans y 0 to 0.1 above
	/// the pose origin instead of centring on it.
	/// </summary>
	private static readonly Vector2 HURT_SIZE = new Vector2(0.08f, 0.1f);
	private static readonly Vector2 HURT_OFFSET = new Vector2(0f, 0.05f);
	/// <summary>
	/// The attack box is used on poses 10 and up. Its y offset of 0.06 is half its 0.12 height, so
	/// it also rests on the origin, and it is pushed 0.02 along x.
	/// </summary>
	private static readonly Vector2 ATTACK_SIZE = new Vector2(0.1f, 0.12f);
	private static readonly Vector2 ATTACK_OFFSET = new Vector2(0.02f, 0.06f);
	/// <summary>
	/// Bullet hit-box sizes: BULLET_SIZE for flying bodies, BLAST_SIZE for explosions, bursts and
	/// smoke.
	/// </summary>
	private static readonly Vector2 BULLET_SIZE = new Vector2(0.04f, 0.04f);
	private static readonly Vector2 BLAST_SIZE = new Vector2(0.1f, 0.1f);

	/// <summary>
	/// One prefab per fighter class (the 19 fighter classes in src/), with the bullet prefabs they use.
	/// </summary>
	public static List<BaseUnit> BuildUnitPrefabs()
	{
		// Bullets are built before fighters so that B<T> has prefabs to return. Fighters that name
		// the same bullet type get the same prefab object; for example, one BulletShell prefab is
		// shared by Machinist, Pirates and Gentleman.
		List<BaseBullet> bullets = BuildBulletPrefabs();
		// Returns the first bullet prefab of type T. If there is none, Find yields null and
		// reading gameObject throws, so every type asked for here must appear in
		// BuildBulletPrefabs.
		GameObject B<T>() where T : BaseBullet => bullets.Find(b => b is T).gameObject;
		return new List<BaseUnit>
		{
			Unit<UnitKnight>(15, u => { }),
			Unit<UnitDragoon>(15, u => { }),
			Unit<UnitMonk>(19, u => { }),
			Unit<UnitSlimeking>(17, u => u.PREFAB_SLIME_BALL = B<BulletSlimeBall>()),
			Unit<UnitWarrior>(15, u => { }),
			Unit<UnitSkullknight>(16, u => u.PREFAB_BONE = B<BulletBone>()),
			Unit<UnitMachinist>(15, u => {
				u.LIST_PIC_ATK_T = Pics("machinist_atk_t", 3);
				u.LIST_PIC_ATK_R = Pics("machinist_atk_r", 3);
				// A pose index must be below the count passed to Unit. With 15 poses, indexes 10
				// and 12 both exist and both carry an attack collider.
				u.SPRITE_ATK_T = Pose(u, 10);
				u.SPRITE_ATK_R = Pose(u, 12);
				u.PREFAB_SHELL = B<BulletShell>();
				u.PREFAB_SHOCKWAVE = B<BulletShockWave>();
			}),
			Unit<UnitPirates>(16, u => {
				u.PREFAB_SHELL = B<BulletShell>();
				u.PREFAB_GUN = B<BulletGun>();
				u.PREFAB_AQUA_BALL = B<BulletAquaBall>();
			}),
			Unit<UnitAngel>(15, u => u.PREFAB_LOVE_ARROW = B<BulletLoveArrow>()),
			Unit<UnitPrincess>(15, u => { }),
			Unit<UnitSwordsman>(20, u => { }),
			Unit<UnitBattlecrab>(16, u => u.PREFAB_AQUA_BALL = B<BulletAquaBall>()),
			Unit<UnitGunman>(16, u => u.PREFAB_GUN = B<BulletGun>()),
			Unit<UnitGoblin>(16, u => { }),
			Unit<UnitStumpy>(15, u => {
				u.LIST_ROTATE_PIC = Pics("stumpy_rotate", 4);
				// Pose 1 is under 10, so POSE_ENTRY has no attack collider, while POSE_ATK_R (pose
				// 12) has one.
				u.POSE_ENTRY = Pose(u, 1);
				u.POSE_ATK_R = Pose(u, 12);
				u.PREFAB_SHURIKEN = B<BulletShuriken>();
				u.PREFAB_SEED = B<BulletSeed>();
			}),
			Unit<UnitNinja>(18, u => {
				u.PREFAB_SHURIKEN = B<BulletShuriken>();
				u.PREFAB_FIRE = B<BulletFire>();
				u.PREFAB_AQUA_BALL = B<BulletAquaBall>();
				u.PREFAB_SMOKE = B<BulletSmoke>();
			}),
			Unit<UnitPriest>(15, u => u.PREFAB_FLASH = B<BulletFlash>()),
			Unit<UnitGentleman>(15, u => {
				u.LIST_ROTATE_PIC = Pics("gentleman_rotate", 4);
				u.POSE_ATK_B = Pose(u, 14);
				u.PREFAB_SHELL = B<BulletShell>();
				u.PREFAB_FLASH = B<BulletFlash>();
				u.PREFAB_SUMMON = B<BulletSummon>();
			}),
			Unit<UnitNecromancer>(15, u => u.PREFAB_SUMMON = B<BulletSummon>()),
		};
	}

	/// <summary>
	/// One prefab per bullet class.
	/// </summary>
	public static List<BaseBullet> BuildBulletPrefabs()
	{
		return new List<BaseBullet>
		{
			Bullet<BulletShell>(b => {
				b.SPRITE_SHELL = PoseSprite(b, "Shell", BULLET_SIZE);
				b.SPRITE_EXPLOSION = PoseSprite(b, "Explosion", BLAST_SIZE);
				b.LIST_PIC_EXPLOSION = Pics("shell_explosion", 4);
			}),
			Bullet<BulletLoveArrow>(b => {
				b.SPRITE_ARROW = PoseSprite(b, "Arrow", BULLET_SIZE);
				b.SPRITE_EXPLOSION = PoseSprite(b, "Explosion", BLAST_SIZE);
				b.LIST_PIC_EXPLOSION = Pics("love_explosion", 4);
			}),
			Bullet<BulletShuriken>(b => {
				b.SPRITE_POSE = PoseSprite(b, "Pose", BULLET_SIZE);
				b.PIC_1 = new Sprite("shuriken_1");
				b.PIC_2 = new Sprite("shuriken_2");
			}),
			Bullet<BulletSlimeBall>(b => {
				b.SPRITE = PoseSprite(b, "Pose", new Vector2(0.06f, 0.03f));
				// POSE is the same GameObject that holds SPRITE, not a second pose.
				b.POSE = b.SPRITE.gameObject;
				b.LIST_PIC = Pics("slime_ball", 3);
				b.LIST_PIC2 = Pics("slime_ball_erase", 3);
			}),
			Bullet<BulletFire>(b => {
				b.POSE = PoseSprite(b, "Pose", BULLET_SIZE);
				b.PIC_LIST = Pics("fire", 4);
			}),
			Bullet<BulletFlash>(b => {
				b.POSE = PoseSprite(b, "Pose", new Vector2(0.08f, 0.08f));
				b.FLASH_PIC_LIST = Pics("flash", 4);
			}),
			Bullet<BulletGun>(b => {
				// Two poses with transposed boxes, 0.04 x 0.015 and 0.015 x 0.04; only their
				// GameObjects are kept.
				b.POSE_YOKO = PoseSprite(b, "Yoko", new Vector2(0.04f, 0.015f)).gameObject;
				b.POSE_TATE = PoseSprite(b, "Tate", new Vector2(0.015f, 0.04f)).gameObject;
			}),
			Bullet<BulletSeed>(b => {
				b.SPRITE_POSE = PoseSprite(b, "Pose", new Vector2(0.06f, 0.08f));
				// Fetches the Attack collider that PoseSprite has just made under this pose; the
				// true argument includes inactive objects in the search.
				b.ATK_COLLIDER = b.SPRITE_POSE.GetComponentInChildren<BulletAttackCollider>(true);
				b.LIST_PIC_ANIME = Pics("seed", 6);
			}),
			Bullet<BulletShockWave>(b => {
				b.SPRITE_POSE = PoseSprite(b, "Pose", new Vector2(0.06f, 0.04f));
				b.LIST_PIC_JUMP = Pics("shockwave_jump", 2);
				b.LIST_PIC_LAND = Pics("shockwave_land", 2);
			}),
			Bullet<BulletSmoke>(b => {
				b.POSE = PoseSprite(b, "Pose", BLAST_SIZE);
				b.SMOKE_PIC_LIST = Pics("smoke", 4);
			}),
			Bullet<BulletSummon>(b => {
				// With no size, this pose gets no Attack child. Instead it carries four named
				// colliders of different sizes, each at zero offset.
				b.POSE = PoseSprite(b, "Pose", null);
				b.ATK_PIGEON = Collider(b.POSE.gameObject, "AtkPigeon", new Vector2(0.05f, 0.04f));
				b.ATK_SKELETON = Collider(b.POSE.gameObject, "AtkSkeleton", new Vector2(0.06f, 0.1f));
				b.ATK_FLAME = Collider(b.POSE.gameObject, "AtkFlame", new Vector2(0.06f, 0.08f));
				b.ATK_ZOMBIE = Collider(b.POSE.gameObject, "AtkZombie", new Vector2(0.06f, 0.1f));
				b.PIGEON_PIC_LIST = Pics("pigeon", 2);
				b.SKELETON_PIC_LIST = Pics("skeleton", 5);
				b.FLAME_PIC_LIST = Pics("flame", 5);
				b.ZOMBIE_PIC_LIST = Pics("zombie", 5);
			}),
			Bullet<BulletAquaBall>(b => {
				b.SPRITE_BALL = PoseSprite(b, "Ball", BULLET_SIZE);
				b.SPRITE_BURST = PoseSprite(b, "Burst", BLAST_SIZE);
				b.LIST_PIC_BURST = Pics("aqua_burst", 3);
			}),
			Bullet<BulletBone>(b => b.SPRITE_POSE = PoseSprite(b, "Pose", BULLET_SIZE)),
		};
	}

	/// <summary>
	/// Example: Unit&lt;UnitKnight&gt;(15, ...) makes Pose0..Pose14 with sprites
	/// UnitKnight_pose0..UnitKnight_pose14, and only Pose10..Pose14 (five) get an Attack child.
	/// Swordsman's 20 poses give ten attack poses, and a poseNum of 10 or less gives none.
	/// </summary>
	private static T Unit<T>(int poseNum, System.Action<T> setup) where T : BaseUnit
	{
		GameObject root = Engine.CreatePrefab(typeof(T).Name);
		T unit = root.AddComponent<T>();
		unit.BODY_GROUP = Child(root, "BODY_GROUP");
		Box(Child(unit.BODY_GROUP, "Hurt"), HURT_SIZE, HURT_OFFSET);
		unit.LIST_POSE = new List<GameObject>();
		for (int i = 0; i < poseNum; i++)
		{
			GameObject pose = Child(unit.BODY_GROUP, "Pose" + i);
			pose.AddComponent<SpriteRenderer>().sprite = new Sprite(typeof(T).Name + "_pose" + i);
			// Only pose 0 starts active, so a fresh clone shows its first pose.
			pose.SetActive(i == 0);
			if (i >= 10)
			{
				GameObject atk = Child(pose, "Attack");
				atk.AddComponent<UnitBodyAttackCollider>();
				Box(atk, ATTACK_SIZE, ATTACK_OFFSET);
			}
			unit.LIST_POSE.Add(pose);
		}
		// The shadow's picture sits on its own Sprite child, so the Shadow component and its
		// renderer are on separate objects.
		unit.SHADOW = Child(root, "Shadow").AddComponent<Shadow>();
		unit.SHADOW.SPRITE = Child(unit.SHADOW.gameObject, "Sprite").AddComponent<SpriteRenderer>();
		unit.SHADOW.SPRITE.sprite = new Sprite("shadow");
		GameObject effect = Child(root, "Effect");
		effect.AddComponent<SpriteRenderer>();
		unit.EFFECT = effect.AddComponent<Effect>();
		effect.SetActive(false);
		// Setup runs last, after LIST_POSE is filled, so callbacks can call Pose on the poses
		// already made.
		setup(unit);
		return unit;
	}

	/// <summary>
	/// Unlike Unit, this makes no pose, sprite or collider. A bullet with an empty setup would have
	/// only an empty BODY_GROUP.
	/// </summary>
	private static T Bullet<T>(System.Action<T> setup) where T : BaseBullet
	{
		GameObject root = Engine.CreatePrefab(typeof(T).Name);
		T bullet = root.AddComponent<T>();
		bullet.BODY_GROUP = Child(root, "BODY_GROUP");
		setup(bullet);
		return bullet;
	}

	/// <summary>
	/// A pose object under the bullet's BODY_GROUP with a blank sprite and, given a size, an attack
	/// collider child.
	/// </summary>
	private static SpriteRenderer PoseSprite(BaseBullet bullet, string name, Vector2? colliderSize)
	{
		GameObject pose = Child(bullet.BODY_GROUP, name);
		SpriteRenderer sprite = pose.AddComponent<SpriteRenderer>();
		// For example, BulletShell's "Explosion" pose gets the sprite named BulletShell_Explosion.
		sprite.sprite = new Sprite(bullet.GetType().Name + "_" + name);
		if (colliderSize.HasValue)
		{
			// The hit box is a child named Attack at zero offset, centred on the pose.
			Collider(pose, "Attack", colliderSize.Value);
		}
		return sprite;
	}

	private static GameObject Collider(GameObject parent, string name, Vector2 size)
	{
		GameObject obj = Child(parent, name);
		obj.AddComponent<BulletAttackCollider>();
		Box(obj, size, Vector2.zero);
		return obj;
	}

	private static void Box(GameObject obj, Vector2 size, Vector2 offset)
	{
		BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
		box.size = size;
		box.offset = offset;
	}

	/// <summary>
	/// Reads the renderer of a pose that is already built; an index at or past the fighter's pose
	/// count is out of range for the list.
	/// </summary>
	private static SpriteRenderer Pose(BaseUnit unit, int index)
	{
		return unit.LIST_POSE[index].GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Example: Pics("fire", 4) gives fire_0, fire_1, fire_2 and fire_3, in that order.
	/// </summary>
	private static List<Sprite> Pics(string name, int num)
	{
		var list = new List<Sprite>();
		for (int i = 0; i < num; i++)
		{
			list.Add(new Sprite(name + "_" + i));
		}
		return list;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		var obj = new GameObject(name);
		// Passing false keeps the new object's local transform at identity, so it sits at its
		// parent's origin. Any shift in place comes only from collider offsets.
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}
}
