using System;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The scripted events of the levels, each as a scene of its own name: mission 1's Level
/// scene with the event's objects added as a level holds them (trigger zones, vehicles, aircraft,
/// placed characters with their routes). The player stands at the origin looking down +z; on a
/// ride the player and the start point sit on the vehicle. Trigger zones are on the Ignore Raycast
/// layer, as the gun's ray passes them.
/// </summary>
public static class LevelEvents
{
	public static void Register()
	{
		Add("Ambush", Ambush);
		Add("HeliAmbush", HeliAmbush);
		Add("Activation", Activation);
		Add("Paratroopers", Paratroopers);
		Add("SuicideBomber", SuicideBomber);
		Add("Zombies", Zombies);
		Add("Cannon", Cannon);
		Add("Street", Street);
		Add("Airstrike", Airstrike);
		Add("Biker", Biker);
	}

	/// <summary>The Level scene filled as usual, then the event, whose fields stay as set here; the health meter the boot leaves.</summary>
	static void Add(string name, Action kit) => Engine.AddScene(name, () =>
	{
		if (!UnityEngine.Object.FindObjectOfType<HealthManager>()) new GameObject("HealthManager").AddComponent<HealthManager>();
		LevelScene.Build(0);
		SceneFill.All();
		kit();
	});

	/// <summary>
	/// A ride into an ambush: the car stops in the EnemyEncounterScript zone, the two gunmen by the
	/// road come on a second apart and fire, and the ride goes on once both are dead; further on an
	/// EnforceEnemyBehavior zone wakes a gunman on a roof (ActivationScript).
	/// </summary>
	static void Ambush()
	{
		Ride(Car("Car", 15));
		var ambush = Zone("Ambush", new Vector3(0, 0, 20), new Vector3(8, 2, 1)).AddComponent<EnemyEncounterScript>();
		ambush.EnemiesToBeActivated = new[] { Man("Gunman1", new Vector3(-8, 0, 45), true), Man("Gunman2", new Vector3(8, 0, 45), true) };
		PrisonerBehaviour roof = Man("RoofGunman", new Vector3(12, 6, 90), true);
		roof.gameObject.AddComponent<ActivationScript>().is_shooting_to_active = true;
		Zone("Lookout", new Vector3(0, 0, 60), new Vector3(8, 2, 1)).AddComponent<EnforceEnemyBehavior>().EnemyToActivate = roof.gameObject;
	}

	/// <summary>A helicopter ride: it holds in the HeliToEnemyEncounter zone while two gunmen and a laser drone fight, then flies on.</summary>
	static void HeliAmbush()
	{
		GameObject heli = Vehicle("Helicopter", new Vector3(0, 15, 0), new Vector3(3, 2, 8), typeof(AeroplaneAiControl));
		heli.GetComponent<AeroplaneAiControl>().Speed = 8;
		Ride(heli);
		PrisonerBehaviour drone = Man("Drone", new Vector3(0, 4, 70), false);
		drone.isMachine = true;
		drone.transform.SetParent(new GameObject("LaserTurret", typeof(LaserTurret)).transform);
		PrisonerBehaviour[] men = { Man("Gunman1", new Vector3(-10, 0, 60), true), Man("Gunman2", new Vector3(10, 0, 60), true), drone };
		foreach (PrisonerBehaviour man in men) man.gameObject.AddComponent<EnemyIndicator>().enabled = false;
		Zone("Ambush", new Vector3(0, 15, 30), new Vector3(8, 4, 1)).AddComponent<HeliToEnemyEncounter>().EnemiesToBeActivated = men;
	}

	/// <summary>
	/// Enemies that come on as others fall: when the first guard dies, the one hiding behind him
	/// comes out (ActivationScript); once both guards are dead the NewActivationScript brings on
	/// the next group.
	/// </summary>
	static void Activation()
	{
		PrisonerBehaviour[] guards = { Man("Guard1", new Vector3(-6, 0, 40), true), Man("Guard2", new Vector3(6, 0, 40), true) };
		var wake = Man("Hider", new Vector3(-8, 0, 50), true).gameObject.AddComponent<ActivationScript>();
		wake.ActivateOnDeath = wake.is_shooting_to_active = true;
		wake.DeathOf = guards[0].GetComponent<DamageManager>();
		var next = new GameObject("NextGroup");
		PrisonerBehaviour gunman = Man("Gunman", new Vector3(4, 0, 50), true);
		gunman.transform.SetParent(next.transform);
		next.SetActive(false);
		foreach (PrisonerBehaviour man in new[] { guards[0], guards[1], gunman })
		{
			man.enabled = true;
			man.ShootMode = true;
		}
		var waves = new GameObject("Waves").AddComponent<NewActivationScript>();
		waves.ToBeDeadEnemies = guards;
		waves.EnemiesToActivate = new[] { next };
	}

	/// <summary>
	/// A helicopter drops three paratroopers as it flies (EnemyParachutJump; its flight clip's events
	/// call DropEnemy); they fall under their chutes onto the ParachutLanding ground, put the chute
	/// away and open fire.
	/// </summary>
	static void Paratroopers()
	{
		var heli = new GameObject("Transport", typeof(Animator));
		heli.transform.position = new Vector3(0, 30, 60);
		var jump = heli.AddComponent<EnemyParachutJump>();
		jump.ParatroopersEnemyList = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			PrisonerBehaviour man = Man("Paratrooper" + i, new Vector3(6 * i - 6, 25, 60), true);
			Part("Parachute", man.gameObject, new Vector3(0, 3, 0)).AddComponent<ParachutModel>();
			Rigidbody fall = man.GetComponent<Rigidbody>();
			fall.isKinematic = false;
			fall.useGravity = true;
			fall.drag = 2;
			man.GetComponent<NavMeshAgent>().enabled = false;
			man.GetComponent<EnemyScript>().dontPlayDeathAnimation = true;
			man.gameObject.SetActive(false);
			jump.ParatroopersEnemyList[i] = man.gameObject;
		}
		var flight = heli.AddComponent<ClipEvents>();
		flight.flag = "HeliFly";
		flight.message = "DropEnemy";
		flight.times = new[] { 1f, 2, 3 };
		Zone("Ground", new Vector3(0, -1, 60), new Vector3(60, 1, 60)).AddComponent<ParachutLanding>();
	}

	/// <summary>
	/// A ride past a suicide bomber: he walks at the player from the start; the car's entry into the
	/// SuicideBomberTriggerer zone wakes him, and a second later he runs; close to the player he blows up.
	/// </summary>
	static void SuicideBomber()
	{
		Ride(Car("Car", 10));
		PrisonerBehaviour man = Man("Bomber", new Vector3(6, 0, 70), false);
		man.GetComponent<NavMeshAgent>().speed = 2;
		man.PanicPoint = Part("PanicPoint", null, new Vector3(0, 0, 55)).AddComponent<Point>();
		var bomber = man.gameObject.AddComponent<global::SuicideBomber>();
		bomber.Target = GameObject.FindWithTag("Player");
		bomber.minDistanceToExplode = 3;
		bomber.Explosion = Engine.MakePrefab(Blast());
		Zone("BomberTrigger", new Vector3(0, 0, 15), new Vector3(8, 2, 1)).AddComponent<SuicideBomberTriggerer>()._suicideBomber = bomber;
	}

	/// <summary>Two zombies come at the player at their walk's pace and claw once close.</summary>
	static void Zombies()
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject zombie = Character("Zombie" + i, new Vector3(8 * i - 4, 0, 20 + 6 * i), typeof(Point), typeof(ZombieBehaviour));
			zombie.GetComponent<Point>().ArrivePointAnim = Point.Transition.MALERUN;
			zombie.GetComponent<NavMeshAgent>().stoppingDistance = 2;
			zombie.GetComponentInChildren<Animator>().rootMotion = new Vector3(0, 0, 2.5f);
		}
	}

	/// <summary>A gunship flies to its hover point and fires its machine gun at the player (GenericMovementScript, GenericCannonScript).</summary>
	static void Cannon()
	{
		var gunship = new GameObject("Gunship");
		gunship.transform.position = new Vector3(40, 25, 120);
		var fly = gunship.AddComponent<GenericMovementScript>();
		fly.movementType = GenericMovementScript.MovementType.HeliHover;
		fly.speed = 15;
		fly.hoverPoint = Part("HoverPoint", null, new Vector3(10, 20, 60)).transform;
		GameObject gun = Part("Cannon", gunship, new Vector3(0, -1, 2));
		var cannon = gun.AddComponent<GenericCannonScript>();
		cannon.damage = 5;
		cannon.fireRate = 0.5f;
		cannon.fireTransform = gun.transform;
		cannon.Muzzle = Part("Muzzle", gun, Vector3.zero);
		cannon.Muzzle.SetActive(false);
	}

	/// <summary>
	/// A street of scenes: a knifeman walks up to a man and stabs him (StabModule); a bully beats his
	/// victim (BullyBehavior); a courier hands a parcel over (ManageCarryItem); a thief whose death
	/// sends the witness off and sets the guard shooting (SudoPanic, CivilianBehavior); a patrol that
	/// opens fire on reaching its post (TriggerShootingBehaviour).
	/// </summary>
	static void Street()
	{
		GameObject victim = Character("Victim", new Vector3(-12, 0, 40));
		victim.GetComponent<EnemyScript>().isCivilian = true;
		PrisonerBehaviour knifeman = Man("Knifeman", new Vector3(-20, 0, 40), false, 100, new Vector3(-12.8f, 0, 40));
		var stab = Zone("Stab", new Vector3(-13.2f, 0, 40), Vector3.one).AddComponent<StabModule>();
		stab.Civilian = victim;
		stab.Killer = knifeman.gameObject;
		stab.KillerAnimStartTime = 0.5f;
		stab.CivilianAnimStartTime = 1;

		PrisonerBehaviour bully = Man("Bully", new Vector3(-4, 0, 50), false, 3, new Vector3(-4, 0, 50), new Vector3(-8, 0, 60));
		bully.enemyTarget = Man("BullyVictim", new Vector3(-3, 0, 50), false).gameObject;
		bully.gameObject.AddComponent<BullyBehavior>().BullyTime = 4;

		PrisonerBehaviour giver = Man("Courier", new Vector3(4, 0, 45), false, 100, new Vector3(4, 0, 45), new Vector3(10, 0, 45));
		giver.CarryItem = Part("Parcel", giver.gameObject, new Vector3(0.3f, 1, 0.3f));
		giver.CarryItem.AddComponent<MeshRenderer>();
		PrisonerBehaviour taker = Man("Taker", new Vector3(4, 0, 60), false, 2, new Vector3(4, 0, 60), new Vector3(4, 0, 47));
		taker.CarryItem = Part("Parcel", taker.gameObject, new Vector3(0.3f, 1, 0.3f));
		taker.CarryItem.SetActive(false);
		Part("Hands", taker.gameObject, Vector3.zero).AddComponent<DummyScript>().tag = "CarryItemReceiver";
		var handOver = Zone("HandOver", new Vector3(4, 0, 46.5f), new Vector3(2, 1, 2)).AddComponent<ManageCarryItem>();
		handOver.Giver = giver;
		handOver.CarryItem = giver.CarryItem;

		PrisonerBehaviour thief = Man("Thief", new Vector3(12, 0, 40), false, 4, new Vector3(12, 0, 40), new Vector3(16, 0, 40));
		PrisonerBehaviour witness = Man("Witness", new Vector3(14, 0, 44), false, 1000, new Vector3(14, 0, 44), new Vector3(24, 0, 44));
		witness.gameObject.AddComponent<CivilianBehavior>().Path = witness.TargetGO.transform;
		witness.GetComponent<EnemyScript>().isCivilian = true;
		var panic = new GameObject("Panic").AddComponent<SudoPanic>();
		panic.thief = thief.GetComponent<DamageManager>();
		panic._civilian = witness;
		PrisonerBehaviour guard = Man("Guard", new Vector3(18, 0, 50), false);
		var sequence = guard.gameObject.AddComponent<SudoPanic>();
		sequence.isSequenceLevel = true;
		sequence.activateShootingOnDeathOf = thief.GetComponent<EnemyScript>();

		PrisonerBehaviour patrol = Man("Patrol", new Vector3(24, 0, 60), true, 100, new Vector3(24, 0, 50));
		Zone("Post", new Vector3(24, 0, 52), new Vector3(2, 1, 1)).AddComponent<TriggerShootingBehaviour>();
		foreach (PrisonerBehaviour man in new[] { knifeman, giver, taker, thief, witness, guard, patrol })
			man.enabled = true;
	}

	/// <summary>
	/// A bomb falls on a truck stop: its blast kills the crewman (bombHit), knocks the crate loose
	/// (BombHit) and floors the bystander (CivilianDeath); and a sentry fires pooled bullets at the
	/// player (BulletScript) that hurt on contact and go back to their pool.
	/// </summary>
	static void Airstrike()
	{
		var bomb = Body("Bomb", new Vector3(0, 40, 70), Vector3.one);
		bomb.tag = "Bomb";
		bomb.GetComponent<Rigidbody>().useGravity = true;
		GameObject blast = Part("Blast", bomb, Vector3.zero);
		blast.AddComponent<SphereCollider>().radius = 4;
		blast.GetComponent<SphereCollider>().isTrigger = true;
		blast.AddComponent<AudioSource>();
		blast.AddComponent<bombHit>();
		Character("Crewman", new Vector3(3, 0, 70));
		GameObject bystander = Character("Bystander", new Vector3(-0.6f, 0, 70), typeof(Animator), typeof(CivilianDeath));
		bystander.GetComponent<EnemyScript>().isCivilian = true;
		bystander.tag = "Civilian";
		Body("Crate", new Vector3(0.6f, 0, 71), Vector3.one, typeof(BombHit)).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		GameObject player = GameObject.FindWithTag("Player");
		player.AddComponent<CapsuleCollider>().center = Vector3.up;
		player.layer = 2;
		var impact = Engine.MakePrefab(new GameObject("Impact", typeof(FixedRotation)));
		var bullet = Engine.MakePrefab(Body("EnemyBullet", Vector3.zero, Vector3.one * 0.1f, typeof(BulletScript)));
		bullet.GetComponent<BulletScript>().damage = 3;
		bullet.GetComponent<BulletScript>().explosionParticle = impact;
		new GameObject("PoolingSystem").AddComponent<PoolingSystem>().prefabs.AddRange(new[] { bullet, impact });
		var sentry = new GameObject("Sentry").AddComponent<Launcher>();
		sentry.transform.position = new Vector3(-10, 1.5f, 50);
		sentry.bullet = bullet.name;
	}

	/// <summary>A rider crosses on a motorbike; shot, he falls off and the bike tips over and stops (VehicleEffectManager).</summary>
	static void Biker()
	{
		GameObject bike = Car("Bike", 12);
		bike.transform.position = new Vector3(-30, 0, 40);
		bike.transform.rotation = Quaternion.Euler(0, 90, 0);
		bike.AddComponent<MainMenuAIController>();
		GameObject rider = Character("Rider", Vector3.zero);
		rider.transform.SetParent(bike.transform, false);
		rider.transform.localPosition = Vector3.up;
		var fall = rider.AddComponent<VehicleEffectManager>();
		fall.isBiker = true;
		fall.bike = bike;
		fall.bikeSteeringWheel = Part("FrontWheel", bike, new Vector3(0, 0.4f, 1)).AddComponent<WheelEffects>();
		fall.bikeSteeringWheel.BikeSteering = Part("Handlebar", bike, new Vector3(0, 1, 0.8f)).transform;
	}

	// ---- the pieces ---------------------------------------------------------------------------

	/// <summary>The player and the start point ride on the vehicle.</summary>
	static void Ride(GameObject vehicle)
	{
		GameObject.Find("StartPoint").transform.SetParent(vehicle.transform, false);
		GameObject.FindWithTag("Player").transform.SetParent(vehicle.transform, false);
	}

	/// <summary>A car its AI drives down +z at mph.</summary>
	static GameObject Car(string name, float mph)
	{
		GameObject car = Vehicle(name, Vector3.zero, new Vector3(2, 1.5f, 4), typeof(CarController), typeof(CarAIControl));
		car.GetComponent<CarController>().MaxSpeed = mph;
		return car;
	}

	/// <summary>A body tagged "Vehicle", on the Ignore Raycast layer so its rider's shots pass it.</summary>
	static GameObject Vehicle(string name, Vector3 at, Vector3 size, params Type[] more)
	{
		GameObject go = Body(name, at, size, more);
		go.tag = "Vehicle";
		go.layer = 2;
		return go;
	}

	/// <summary>An object with a box collider standing on its position and a rigidbody without gravity.</summary>
	static GameObject Body(string name, Vector3 at, Vector3 size, params Type[] more)
	{
		var go = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody));
		go.transform.position = at;
		go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<BoxCollider>().center = new Vector3(0, size.y / 2, 0);
		go.GetComponent<Rigidbody>().useGravity = false;
		foreach (Type t in more) go.AddComponent(t);
		return go;
	}

	/// <summary>A trigger box standing on its position.</summary>
	static GameObject Zone(string name, Vector3 at, Vector3 size)
	{
		var go = new GameObject(name, typeof(BoxCollider)) { layer = 2 };
		go.transform.position = at;
		var box = go.GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		return go;
	}

	static GameObject Part(string name, GameObject parent, Vector3 at)
	{
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = at;
		return go;
	}

	/// <summary>
	/// A character placed in the level: body and "Head" colliders tagged "enemy" on a kinematic
	/// body, its agent, health (a headshot's worth), model animator, the given parts, then its EnemyScript.
	/// </summary>
	static GameObject Character(string name, Vector3 at, params Type[] more)
	{
		GameObject go = Body(name, at, new Vector3(0.6f, 1.45f, 0.4f), typeof(NavMeshAgent), typeof(DamageManager), typeof(ModelAnimatorScript));
		go.tag = "enemy";
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.GetComponent<DamageManager>().hp = 60;
		GameObject head = Part("Head", go, new Vector3(0, 1.6f, 0));
		head.tag = "enemy";
		head.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		Part("Model", go, Vector3.zero).AddComponent<Animator>();
		foreach (Type t in more) go.AddComponent(t);
		go.AddComponent<EnemyScript>();
		return go;
	}

	/// <summary>A placed character with its PrisonerBehaviour, off until an event turns it on, and its route of points with their stay.</summary>
	static PrisonerBehaviour Man(string name, Vector3 at, bool armed, float stay = 0, params Vector3[] route)
	{
		var man = Character(name, at).AddComponent<PrisonerBehaviour>();
		man.enabled = false;
		man.canShoot = armed;
		if (route.Length == 0) return man;
		man.TargetGO = new GameObject(name + "Route");
		foreach (Vector3 p in route) Part("Point", man.TargetGO, p).AddComponent<Point>().stayTime = stay;
		return man;
	}

	/// <summary>An explosion that swells out and shrinks away in a second.</summary>
	static GameObject Blast()
	{
		var blast = new GameObject("Explosion").AddComponent<Explosion>();
		blast.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
		blast.duration = 1;
		return blast.gameObject;
	}

	/// <summary>Stands in for an animation clip with events: once the Animator's flag is on, sends the message at each time into the clip.</summary>
	class ClipEvents : MonoBehaviour
	{
		public string flag, message;
		public float[] times;
		float clock;
		int next;

		void Update()
		{
			if (!GetComponent<Animator>().GetBool(flag)) return;
			clock += Time.deltaTime;
			for (; next < times.Length && clock >= times[next]; next++) SendMessage(message);
		}
	}

	/// <summary>An enemy gun: once the mission has begun, fires the pooled bullet at the player every two seconds, and starts its timeout.</summary>
	class Launcher : MonoBehaviour
	{
		public string bullet;
		float wait = 1;

		void Update()
		{
			if (!Constants.BeginPressed || (wait -= Time.deltaTime) > 0) return;
			wait = 2;
			Vector3 to = Methods.getPlayer().transform.position + Vector3.up;
			GameObject shot = PoolingSystem.Instance.InstantiateAPS(bullet, transform.position, Quaternion.LookRotation(to - transform.position));
			shot.GetComponent<Rigidbody>().velocity = shot.transform.forward * 40;
			shot.SendMessage("Fired");
		}
	}
}
