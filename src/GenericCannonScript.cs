/*
 * Fires an enemy aircraft's gun at the player. Helicopters loop machine-gun or rocket fire until
 * the player dies. Planes fire a counted machine-gun burst or one rocket, and PlaneRotate movement
 * uses the helicopter loop. Routines start by name so that stopFire can stop them by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenericCannonScript : MonoBehaviour {
	public enum PlaneType {
		Helicopter,
		JetPlane
	}

	public enum GunType {
		MachineGun,
		Rocket,
	}

	public PlaneType EnemyType;
	public GunType Gun;

	public Transform fireTransform;
	public GameObject Muzzle;

	[Range (1, 20)]
	public int damage;
	[Range(0.1f,2f)]
	public float fireRate;
	public int planeMgShots;

	public AudioSource fireSound;

	private PlayerScript player;
	private int gunId;
	private Vector3 MuzzleScale;

	private int startShots;

	void Awake(){
		// The player found here drives the loop conditions and takes all direct damage.
		player = Methods.getPlayer ().GetComponent<PlayerScript> ();
		MuzzleScale = Muzzle.transform.localScale;
		// The shot count the plane is set up with is what resetCannon restores, also after a pool
		// disables it with fewer shots left.
		startShots = planeMgShots;
	}

	public void resetCannon(){
		planeMgShots = startShots;

	}


	void OnEnable() {
		// Paired with OnDisable so a disabled cannon stays off the static event.
		GenericMovementScript.OnStartFiring += HandleOnStartFiring;
	}

	void OnDisable() {
		GenericMovementScript.OnStartFiring -= HandleOnStartFiring;
	}

	void HandleOnStartFiring (GenericMovementScript.MovementType movementType)
	{
	}

	void animateMuzzle() {
		Muzzle.SetActive (true);
		Muzzle.transform.localScale = MuzzleScale;
		// Each shot resets the muzzle to its stored scale before the tween shrinks it, so rapid
		// shots restart the flash.
		LeanTween.scale (Muzzle, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
	}
	void onMuzzleComplete() {
		Muzzle.SetActive (false);
	}

	IEnumerator hcMgRoutine() {
		while (!player.isPlayerDead ()) {
			animateMuzzle();
			Methods.playSound (fireSound);
			// Machine-gun hits damage the player directly each fireRate seconds; no projectile is
			// spawned.
			player.setDamage (damage);
			yield return new WaitForSeconds (fireRate);
		}
	}
	IEnumerator hcRocketRoutine() {
		while (!player.isPlayerDead ()) {
			animateMuzzle ();
			Methods.playSound (fireSound);
			// The pooled rocket spawns at the cannon itself, unlike the plane rocket, which uses
			// fireTransform.
			RocketScript rScript = PoolHandler.Instance.getRocket (transform.position);
			rScript.transform.LookAt (player.transform.position);
			rScript.fire(damage);
			yield return new WaitForSeconds (fireRate);
		}
	}
	void planeRocketRoutine() {
		animateMuzzle();
		RocketScript rScript = PoolHandler.Instance.getRocket (fireTransform.position);
		rScript.transform.LookAt (player.transform.position);
		rScript.fire(damage);
		Methods.playSound (fireSound);
	}
	IEnumerator planeMgRoutine() {
		// A count of 3 with fireRate 0.5 gives three hits 0.5 s apart; a count of 0 gives no shot.
		while (planeMgShots != 0) {
			planeMgShots--;
			animateMuzzle ();
			Methods.playSound (fireSound);
			player.setDamage (damage);
			yield return new WaitForSeconds (fireRate);
		}
	}
	public void hcFire() {
		switch (Gun) {
		case GunType.MachineGun:
			StartCoroutine ("hcMgRoutine");
			break;
		case GunType.Rocket:
			StartCoroutine ("hcRocketRoutine");
			break;
		}
	}
	public void planeFire(GenericMovementScript.MovementType mType) {
		if (mType == GenericMovementScript.MovementType.PlaneRotate) {
			StartCoroutine ("hcMgRoutine");
		} else {
			switch (Gun) {
			case GunType.MachineGun:
				StartCoroutine ("planeMgRoutine");
				break;
			case GunType.Rocket:
				planeRocketRoutine ();
				break;
			}
		}
	}
	public void stopFire() {
		// Only looping routines need stopping; the plane rocket fires once.
		if (EnemyType == PlaneType.Helicopter) {
			StopCoroutine ("hcMgRoutine");
			StopCoroutine ("hcRocketRoutine");
		}
		else {
			StopCoroutine ("planeMgRoutine");
			StopCoroutine ("hcMgRoutine");
		}
	}

}
