/*
 * Plays each scripted level event on its own scene, starting from Begin, and checks what enemies,
 * vehicles and the player do as engine time passes. Begin loads the scene after the weapon fetch.
 * Shoot aims at a target's head, led by half its velocity, fires and runs one second. Of and
 * Player find components by path or type. Triggers come from the physics step, so each test runs
 * the engine before checking a reaction.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>
/// The levels' scripted events, each on its host scene (mission 1's Level scene with the
/// event's objects) as the player meets it after Begin; triggers come from the physics step.
/// </summary>
public class LevelEventsTests : SceneTest
{
	/// <summary>The scene as the host starts it (after fetching the weapon catalogue), then Begin.</summary>
	static void Begin(string scene)
	{
		Assert.True(Scenes.FetchWeapons());
		Load(scene);
		Program.Press("Begin");
	}

	/// <summary>
	/// If nothing is found at path, GetComponent is called on null and throws, so a missing object
	/// fails the test at that line.
	/// </summary>
	static T Of<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

	/// <summary>Aims at the head where it will be when the shot goes, moving at velocity, and fires.</summary>
	static void Shoot(string path, Vector3 velocity = default)
	{
		// The aim is led by half a second of movement. For a target moving at 4 units/s along z,
		// the aim point is 2 units ahead of the head.
		AimAt(Head(Of<Transform>(path)) + velocity * 0.5f);
		Program.Press("Fire");
		// One second after firing lets the hit and the victim's reaction play out before the
		// caller checks.
		Engine.Run(1);
	}

	/// <summary>
	/// Looked up again on every read, so it always gives the player of the currently loaded scene.
	/// </summary>
	static PlayerScript Player => Object.FindObjectOfType<PlayerScript>();

	[Fact]
	public void AmbushHoldsTheCarTillBothGunmenAreDeadThenTheLookoutWakesTheRoofGunman()
	{
		Begin("Ambush");
		// After 5 s the car must be held between z 15 and 20, both gunmen must be in animator
		// state 28, and the player already hurt.
		Engine.Run(5);
		Transform car = Of<Transform>("Car");
		float held = car.position.z;
		Assert.InRange(held, 15, 20);
		Assert.All(new[] { "Gunman1", "Gunman2" }, g => Assert.Equal(28, Of<Animator>(g + "/Model").GetInteger("State")));
		Assert.True(Player.playerCurrentHealth < 100);

		// One dead gunman is not enough: two seconds later the car has not moved at all.
		Shoot("Gunman1");
		Engine.Run(2);
		Assert.Equal(held, car.position.z);
		Shoot("Gunman2");
		// Right after the second kill the roof gunman is still disabled. Eight seconds later the
		// car is past z 60 and he is in shoot mode.
		Assert.False(Of<PrisonerBehaviour>("RoofGunman").enabled);
		Engine.Run(8);
		Assert.True(car.position.z > 60);
		Assert.True(Of<PrisonerBehaviour>("RoofGunman").ShootMode);
		NoExceptions();
	}

	[Fact]
	public void TheHiderComesOutWhenTheFirstGuardFallsAndTheNextGroupWhenBothAreDead()
	{
		Begin("Activation");
		PrisonerBehaviour hider = Of<PrisonerBehaviour>("Hider");
		Engine.Run(2);
		Assert.False(hider.enabled);
		Shoot("Guard1");
		Engine.Run(2);
		Assert.True(hider.enabled && hider.ShootMode);
		// NextGroup must not exist yet after the first guard; its gunman is found, shooting, only
		// after Guard2 falls.
		Assert.Null(GameObject.Find("NextGroup"));

		Shoot("Guard2");
		Assert.True(Of<PrisonerBehaviour>("NextGroup/Gunman").ShootMode);
		NoExceptions();
	}

	[Fact]
	public void ParatroopersDropInTurnLandAndFireAndOneShotInTheAirLandsDead()
	{
		Begin("Paratroopers");
		// At 2.5 s Paratrooper2 has not dropped yet. Paratrooper0 is shot in the air, led by its
		// rigidbody velocity, and must be at zero hp at once.
		Engine.Run(2.5f);
		Assert.Null(GameObject.Find("Paratrooper2"));
		Shoot("Paratrooper0", Of<Rigidbody>("Paratrooper0").velocity);
		Assert.Equal(0, Of<DamageManager>("Paratrooper0").hp);

		// Eight seconds later the shot paratrooper lies in the death state. The other two have
		// landed: kinematic, on their nav agents, shooting, between -0.5 and 0 in height, with no
		// parachute left.
		Engine.Run(8);
		Assert.Equal(ANIMATIONSTATES.Infantry.DEATH, (ANIMATIONSTATES.Infantry)Of<Animator>("Paratrooper0/Model").GetInteger("State"));
		foreach (string name in new[] { "Paratrooper1", "Paratrooper2" })
		{
			PrisonerBehaviour man = Of<PrisonerBehaviour>(name);
			Assert.True(man.GetComponent<Rigidbody>().isKinematic && man.GetComponent<NavMeshAgent>().enabled && man.ShootMode);
			Assert.InRange(man.transform.position.y, -0.5f, 0);
			Assert.Null(GameObject.Find(name + "/Parachute"));
		}
		NoExceptions();
	}

	[Fact]
	public void TheCarWakesTheBomberWhoRunsAtThePlayerAndBlowsUp()
	{
		Begin("SuicideBomber");
		Engine.Run(2);
		PrisonerBehaviour bomber = Of<PrisonerBehaviour>("Bomber");
		// The bomber stays disabled at 2 s. By 4 s he is enabled, in panic, and running at nav
		// speed 4.
		Assert.False(bomber.enabled);
		Engine.Run(2);
		Assert.True(bomber.enabled && bomber.panic);
		Assert.Equal(4, bomber.GetComponent<NavMeshAgent>().speed);

		Engine.Run(6);
		// Six seconds later he has exploded, is no longer alive and has killed the player. The
		// lose title appears three seconds after that.
		Assert.True(bomber.GetComponent<SuicideBomber>().hasExploded);
		Assert.False(bomber.GetComponent<EnemyScript>().IsAlive);
		Assert.True(Player.isPlayerDead());
		Engine.Run(3);
		Assert.NotNull(GameObject.Find("Hud/LevelWinFail/MainScreen/LoseTitle"));
		NoExceptions();
	}

	[Fact]
	public void ZombiesWalkUpAtTheirStridesPaceAndClawThePlayerAndOneShotWalkingStopsWhereItFalls()
	{
		Begin("Zombies");
		Engine.Run(4);
		Transform zombie = Of<Transform>("Zombie0");
		// After 4 s Zombie0 must be between z 11 and 14 in walking state 7. Zombie1 is shot while
		// walking, led by its agent velocity.
		Assert.InRange(zombie.position.z, 11, 14);
		Assert.Equal(7, Of<Animator>("Zombie0/Model").GetInteger("State"));
		Shoot("Zombie1", Of<NavMeshAgent>("Zombie1").velocity);
		// The position is recorded right after the kill, so the later check proves the body never
		// moved.
		Vector3 fell = Of<Transform>("Zombie1").position;
		Assert.Equal(0, Of<DamageManager>("Zombie1").hp);

		Engine.Run(8);
		// Eight seconds on, Zombie0 must be in states 70 to 72 and within 4 units of the player.
		Assert.InRange(Of<Animator>("Zombie0/Model").GetInteger("State"), 70, 72);
		Assert.True(Vector3.Distance(zombie.position, Player.transform.position) <= 4);
		Assert.Equal(fell, Of<Transform>("Zombie1").position);
		Assert.True(Player.playerCurrentHealth < 100);

		// Clawed down (claws of 30; the soldier's shots are 2) and revived by the rewarded video, offered in endless play,
		// while its last attack still waits: one attack goes on, each claw at least 3 s after the last.
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Endless;
		Of<ZombieBehaviour>("Zombie0").shootDamage = 30;
		// Up to 300 steps of 0.1 s, 30 s in all, wait for the player to die before the video and
		// Continue.
		for (int i = 0; i < 300 && !Player.isPlayerDead(); i++) Engine.Run(0.1f);
		Program.Press("WatchVideo");
		Program.Press("Continue");
		Engine.Run(1);
		float last = 0, health = Player.MaxHealth;
		// Up to 60 s in 0.1 s steps while health stays above 0. Any single-step drop of 30 or more
		// counts as a claw and must come at least 3 s after the last one; last starts at 0, so the
		// first claw passes once Time.time is 3 or more.
		for (int i = 0; i < 600 && health > 0; i++, Engine.Run(0.1f))
		{
			if (health - Player.playerCurrentHealth >= 30)
			{
				Assert.True(Time.time - last >= 3, $"claws {Time.time - last:0.0} s apart");
				last = Time.time;
			}
			// health is refreshed every step, so each drop is measured over one step only, not
			// from full.
			health = Player.playerCurrentHealth;
		}
		NoExceptions();
	}

	[Fact]
	public void TheParcelReachesTheTakerThoughAPasserByStepsIntoTheHandOverRightAfter()
	{
		Begin("Street");
		MeshRenderer parcel = Of<MeshRenderer>("Courier/Parcel");
		// Single frames run until the parcel renderer turns off, which marks the hand-over, for at
		// most 300 frames.
		for (int i = 0; i < 300 && parcel.enabled; i++) Engine.Run(Engine.FrameTime);
		// The passer-by appears right after, at x 2.4, z 46.5, and walks to x 8 on the same line.
		// One second later the parcel must still be shown on the taker.
		var passer = new GameObject("Passerby", typeof(BoxCollider), typeof(Rigidbody), typeof(NavMeshAgent));
		passer.GetComponent<Rigidbody>().isKinematic = true;
		passer.transform.position = new Vector3(2.4f, 0, 46.5f);
		passer.GetComponent<NavMeshAgent>().SetDestination(new Vector3(8, 0, 46.5f));
		Engine.Run(1);
		Assert.False(parcel.enabled);
		Assert.True(Of<PrisonerBehaviour>("Taker").CarryItem.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void AShotBikerFallsOffAndHisBikeStopsDrivingAndTipsOver()
	{
		Begin("Biker");
		Engine.Run(3);
		GameObject bike = GameObject.Find("Bike");
		// The rider is shot off the moving bike, led by its velocity. Rider must then be found by
		// its bare name. The bike's AI and car controller must be off, its constraints cleared,
		// and its drag 10.
		Shoot("Bike/Rider", bike.GetComponent<Rigidbody>().velocity);
		Assert.NotNull(GameObject.Find("Rider"));
		Assert.False(bike.GetComponent<CarAIControl>().enabled || bike.GetComponent<CarController>().enabled);
		Assert.Equal((RigidbodyConstraints.None, 10f), (bike.GetComponent<Rigidbody>().constraints, bike.GetComponent<Rigidbody>().drag));

		// The bike lies where it came to rest when the next enemy falls.
		Engine.Run(4);
		Vector3 lies = bike.transform.position;
		// The next enemy is the spawned Soldier(Clone). Its death must move the settled bike by
		// less than 0.1.
		Shoot("Soldier(Clone)");
		Assert.Equal(0, Of<DamageManager>("Soldier(Clone)").hp);
		Assert.True(Vector3.Distance(lies, bike.transform.position) < 0.1f);
		NoExceptions();
	}

	[Fact]
	public void TheCrosshairOnACivilianShowsTheWarningAndOnAnEnemyHidesIt()
	{
		Begin("Street");
		// No engine run follows AimAt, so aiming alone must switch the warning. The found object
		// converts to true, and null to false.
		AimAt(Head(Of<Transform>("Victim")));
		Assert.True(GameObject.Find("Hud/CivilianWarning"));
		AimAt(Head(Of<Transform>("Guard")));
		Assert.False(GameObject.Find("Hud/CivilianWarning"));
		NoExceptions();
	}

	[Fact]
	public void GunshipFliesToItsHoverPointThenFiresUntilThePlayerIsDead()
	{
		Begin("Cannon");
		// With health filled, the gunship has not fired after 4 s. At 5.5 s it sits exactly on its
		// hover point and health is between 80 and 95.
		HealthManager.FillHealth();
		Engine.Run(4);
		Assert.Equal(100, HealthManager.HealthValue, 0);

		Engine.Run(1.5f);
		Assert.Equal(Of<GenericMovementScript>("Gunship").hoverPoint.position, Of<Transform>("Gunship").position);
		Assert.InRange(HealthManager.HealthValue, 80, 95);
		// Ten more seconds of fire kill the player, and three after that the lose title reads
		// MISSION FAILED.
		Engine.Run(10);
		Assert.True(Player.isPlayerDead());
		Engine.Run(3);
		Assert.Equal("MISSION FAILED", Of<Text>("Hud/LevelWinFail/MainScreen/LoseTitle").text);
		NoExceptions();
	}

	/// <summary>A fly-by jet's gun bursts each pass; put away by its pool and back mid-burst, it still gets its whole burst at the turn.</summary>
	[Fact]
	public void AFlyByJetFiresItsWholeBurstEachPassAlsoAfterItsPoolTookItBack()
	{
		Begin("Cannon");
		HealthManager.FillHealth();
		GameObject jet = null;
		// The jet starts at (-20, 30, 80) turned 90 degrees about y, flying at 20 with a 40-unit
		// pass. Its gun does 5 damage, with a fire rate of 0.5 and three shots per burst.
		Engine.Build(() =>
		{
			jet = new GameObject("Jet");
			jet.transform.position = new Vector3(-20, 30, 80);
			jet.transform.rotation = Quaternion.Euler(0, 90, 0);
			var fly = jet.AddComponent<GenericMovementScript>();
			fly.movementType = GenericMovementScript.MovementType.PlaneFlyBy;
			fly.speed = 20;
			fly.passLength = 40;
			var gun = new GameObject("Gun").AddComponent<GenericCannonScript>();
			gun.transform.SetParent(jet.transform, false);
			gun.EnemyType = GenericCannonScript.PlaneType.JetPlane;
			gun.damage = 5;
			gun.fireRate = 0.5f;
			gun.planeMgShots = 3;
			gun.Muzzle = new GameObject("Muzzle");
			gun.Muzzle.transform.SetParent(gun.transform, false);
		});
		Engine.Run(0.3f);
		// After 0.3 s exactly one shot has landed: 100 - 5 = 95.
		Assert.Equal(95, HealthManager.HealthValue, 0);
		// Switching the jet off and on mid-burst is what its pool does. After 3.2 s more, health
		// must be 80: 95 minus three hits of 5, a whole burst.
		jet.SetActive(false);
		jet.SetActive(true);
		Engine.Run(3.2f);
		Assert.Equal(80, HealthManager.HealthValue, 0);
		NoExceptions();
	}
}
