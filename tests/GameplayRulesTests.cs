/*
 * Builds a small range by hand: a player carrying a gun, and one soldier with a body collider and
 * a head collider. On it, the tests check damage, headshots, kill counting, the clip and reload,
 * and also the spawn plan, all called on the game's classes directly rather than through the HUD.
 * BuildRange swaps the gun catalogue for a single entry before building, and the player's gun then
 * shows that entry's damage and clip size. Each Fire follows the shot with 0.6 s of frames.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the gameplay jobs rest on: damage and kills, the clip, and the spawn plan.</summary>
public class GameplayRulesTests : GameTest
{
	Gun gun;
	GameObject player, enemy;

	/// <summary>The player at the origin with one gun (damage 30, clip 3, 0.5 s between shots), a soldier 20 ahead with a head above its body.</summary>
	void BuildRange()
	{
		SingeltonBase<LoadGunData>.Instance.GunDataList.Clear();
		// The list is cleared first so this single entry is the only one the gun can read.
		SingeltonBase<LoadGunData>.Instance.GunDataList.Add(new LoadGunData.GunData { GunDamage = 30, GunClipSize = 3, GunRateOfFire = 0.5f, GunZoom = 2 });
		Engine.Build(() =>
		{
			player = new GameObject("Player") { tag = "Player" };
			FPSController fps = player.AddComponent<FPSController>();
			fps.enabled = false; // the range has no HUD, and AimAt turns its view
			fps.FPSmain = player;
			fps.FPSCamera = Child("Camera", player).AddComponent<Camera>();
			fps.GunView = Child("GunView", fps.FPSCamera.gameObject);
			Child("Rifle", fps.GunView).AddComponent<Gun>();
			player.AddComponent<GunHanddle>();

			enemy = new GameObject("Soldier") { tag = "enemy" };
			enemy.transform.position = new Vector3(0, 0, 20);
			enemy.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
			enemy.AddComponent<EnemyScript>();
			Child("Head", enemy).AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
			// The head box spans 1.25 to 1.75 m up and the body box spans -1 to 1 m. A ray from
			// the origin aimed 1.5 m up passes over the body's front face at about 1.46 m and
			// meets the head.
			enemy.transform.Find("Head").localPosition = new Vector3(0, 1.5f, 0);
		});
		gun = player.GetComponent<GunHanddle>().CurrentGun;
	}

	static GameObject Child(string name, GameObject parent)
	{
		var child = new GameObject(name);
		// With worldPositionStays false the child keeps its zero local values, so it sits at the
		// parent's origin.
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// Turns the whole player, with the camera and gun under it, to face the point.
	/// </summary>
	void AimAt(Vector3 point) => player.transform.rotation = Quaternion.LookRotation(point - player.transform.position);

	void Fire()
	{
		gun.Shoot();
		// 0.6 s is longer than the gun's 0.5 s between shots, so the next Fire is not held back by
		// the rate of fire.
		Engine.Run(0.6f);
	}

	[Fact]
	public void AHeadshotDoesDoubleAndAKillCountsOnce()
	{
		BuildRange();
		DamageManager health = enemy.GetComponent<DamageManager>();
		EnemyScript soldier = enemy.GetComponent<EnemyScript>();
		// Both counters start at 2 so the test can see a single kill take each down by exactly
		// one.
		LMC.g_enemyUnitsRemaining = LMC.totalEnemyUnitsInScene = 2;
		int killed = 0, dead = 0, died = 0;
		Action onKilled = () => killed++;
		// OnEnemyKilled is static, so its handler is removed in finally to keep it from running in
		// later tests.
		EnemyScript.OnEnemyKilled += onKilled;
		soldier.OnEnemyDead += e => dead++;
		health.OnEnemyDead += d => died++;
		try
		{
			AimAt(enemy.transform.position);
			Fire();
			// A body shot takes the gun's 30 from 100. The head shot that follows does double, 60,
			// which leaves 10 and counts one headshot.
			Assert.Equal(70, health.hp);
			AimAt(enemy.transform.position + new Vector3(0, 1.5f, 0));
			Fire();
			Assert.Equal(10, health.hp);
			Assert.Equal(1, Constants.HeadShots);
			// WillDie is true when the damage reaches the remaining hp: 10 kills at 10 hp and 9
			// does not.
			Assert.True(health.WillDie(10));
			Assert.False(health.WillDie(9));

			AimAt(enemy.transform.position);
			// The third body shot kills (30 against 10 left). The extra 1000 on the dead soldier
			// must not count a second kill, so each counter stays at 1.
			Fire();
			health.ApplyDamage(1000, Vector3.forward, 20);
			Assert.Equal(1, LMC.g_enemyUnitsRemaining);
			Assert.Equal(1, LMC.totalEnemyUnitsInScene);
			Assert.Equal(new[] { 1, 1, 1 }, new[] { killed, dead, died });
			Assert.False(soldier.IsAlive);
			Assert.True(soldier.IsDead);
			// A dead soldier reports false even for damage far above any hp.
			Assert.False(health.WillDie(1000));
		}
		finally
		{
			EnemyScript.OnEnemyKilled -= onKilled;
		}
		NoExceptions();
	}

	[Fact]
	public void EveryShotUsesABulletAndAnEmptyClipFiresNothingUntilReloaded()
	{
		BuildRange();
		DamageManager health = enemy.GetComponent<DamageManager>();
		// Aimed away from the soldier, so the shots only spend bullets.
		AimAt(new Vector3(0, 0, -20));
		gun.Shoot();
		// The second Shoot comes before 0.5 s has passed, so only one bullet is spent, 3 to 2. Two
		// more spaced shots then empty the clip.
		gun.Shoot();
		Assert.Equal(2, gun.Bullets);
		Engine.Run(0.6f);
		Fire();
		Fire();
		Assert.Equal(0, gun.Bullets);

		AimAt(enemy.transform.position);
		// With the clip empty the aimed shot does no damage. After Reload the clip is back to 3,
		// and the next hit does 30.
		Fire();
		Assert.Equal(100, health.hp);
		gun.Reload();
		Assert.Equal(3, gun.Bullets);
		Fire();
		Assert.Equal(70, health.hp);
		Assert.Equal(2, gun.Bullets);
		NoExceptions();
	}

	[Fact]
	public void SpawnIdsFollowTheLevelsUnitCounts()
	{
		LevelData level = ScriptableObject.CreateInstance<LevelData>();
		// Counts by type index: two of type 0, one of type 2 and three of type 4, six in all.
		level.enemyCount = new[] { 2, 0, 1, 0, 3 };
		var plan = new SADLevelManager(level);
		Assert.Equal(6, plan.getTotalEnemies());
		int[] sent = new int[5];
		// Six draws hand out ids that match the counts exactly; a draw after that gives 404.
		for (int i = 0; i < 6; i++)
			sent[plan.generateSADEnemyId()]++;
		Assert.Equal(level.enemyCount, sent);
		Assert.Equal(404, plan.generateSADEnemyId());

		var run = new SADLevelManager(level);
		// The other generator, on a fresh plan, returns only types whose count is above zero, here
		// 0, 2 or 4, across 50 draws.
		for (int i = 0; i < 50; i++)
			Assert.Contains(run.generatePABEnemyId(), new[] { 0, 2, 4 });
		Assert.Equal(EnemyDO.Type.SoldierMg, run.getEnemyData(0).type);
		Assert.Equal(EnemyDO.Type.Helicopter, run.getEnemyData(3).type);
		Assert.Equal(EnemyDO.Type.Tank, run.getEnemyData(4).type);
	}
}
