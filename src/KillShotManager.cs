/*
 * Plays a slow-motion final-shot cinematic when the camera's aim ray hits an "enemy" collider
 * while exactly one enemy unit remains. playKillShot restores normal time and hands off to
 * playKillshot, which freezes the target's navigation and animation, hides the HUD and both
 * gameplay cameras, and starts the killShot coroutine. That coroutine slows time, tweens the
 * bullet object to the hit point, applies damage on arrival, restores time and then starts
 * followBody to turn the cinematic camera toward the body. WillEnemyDie, isEnemyAlive and
 * isEnemyInAim use the same camera ray and each overwrites the shared hit field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KillShotManager : MonoBehaviour
{
    /// <summary>
    /// Moved from the gun's emit point to the hit point during the cinematic.
    /// </summary>
    public GameObject killShotBullet;
    public GameObject bulletModel;
    /// <summary>
    /// Its clips are played by name from KillShotAnimations, and followBody also rotates its
    /// transform directly.
    /// </summary>
    public Animation killShotCamera;
	public Camera GunViewCam;
	public Camera PlayerCam;
	/// <summary>
	/// Indexed by the gun index; an index past the end falls back to the last entry.
	/// </summary>
	public GameObject[] EmitPoints;
	public AudioSource BulletHitSound;
    public GameObject Trail;
    /// <summary>
    /// Shared by every raycasting method here, so it holds whichever raycast ran last.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Kept between calls: when no PrisonerBehaviour is found, a non-null animator from an earlier
    /// shot is reused.
    /// </summary>
    private Animator enemyAnim;
    private int index;
    private GameObject enemy;
	private int ExpectedDamage;
	private float health;
	private DummyScript dummy;

	/// <summary>
	/// killShot only plays index 2, "ZoomedKillshotCamera".
	/// </summary>
	private string[] KillShotAnimations = {
		"KillshotCamera",
		"KillshotCamera2",
		"ZoomedKillshotCamera",
		"KillshotCamera 1",
		"KillshotCamera 2"
	};

	void Start ()
	{
		// Switched on here and off once the kill shot finishes.
		if (Trail != null) {
			Trail.SetActive (true);
		}
		index = GetComponent<GunHanddle> ().GunIndex;
	}

	void Update ()
	{
		Debug.DrawRay (GetComponent<FPSController> ().FPSCamera.transform.position, GetComponent<FPSController> ().FPSCamera.transform.forward * 1000, Color.green);
	}

	public void playKillShot ()
	{
		Time.timeScale = 1f;
		// The string must match playKillshot exactly; it differs from this method's name only by
		// case.
		Invoke ("playKillshot", 0f);
	}

	public void playKillshot ()
	{
		index = GetComponent<GunHanddle> ().GunIndex;

		// Nothing happens on a miss or while more than one enemy unit remains.
		if (Physics.Raycast (GetComponent<FPSController> ().FPSCamera.transform.position, GetComponent<FPSController> ().FPSCamera.transform.forward, out hit) && LMC.g_enemyUnitsRemaining == 1) {
			if (hit.collider.tag.Equals ("enemy")) {
				TutorialActivator.Instance.stopSlowMoEnemyRunning ();
				// Freezing the agent and, below, the animator keeps the body at the fixed hit
				// point the bullet flies to.
				hit.collider.gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				
				PrisonerBehaviour prisoner = hit.collider.GetComponentInParent<PrisonerBehaviour>();
				if (prisoner)
					enemyAnim = prisoner.animator;
				
				if (enemyAnim == null)
					enemyAnim = hit.collider.GetComponentInParent<Animator> ();

				enemyAnim.speed = 0;
				// Requires a PrisonerBehaviour in the hit collider's parents; enemy is read later
				// by killShot and followBody.
				enemy = hit.collider.GetComponentInParent<PrisonerBehaviour>().gameObject;
				GunViewCam.enabled = false;
				GameManager.Instance.hudScript.hudItems.SetActive(false);
				GameManager.Instance.hudScript.gameItems.SetActive(false);
				TutorialActivator.Instance.TutorialManager.DisableAll ();
				killShotBullet.SetActive (true);
				PlayerCam.enabled = false;
				StartCoroutine (killShot (hit));
			}
		}
	}

	/// <summary>
	/// Returns true only when the same ray-and-last-enemy gate passes and DamageManager.WillDie
	/// accepts the expected damage, which is taken from AS_BulletHiter using the player's FPSmain
	/// position, or 0 without one.
	/// </summary>
	public bool WillEnemyDie() {
		bool Die = false;
		if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit) && LMC.g_enemyUnitsRemaining == 1)
		{
			if (hit.collider.tag.Equals("enemy")) {
				AS_BulletHiter bullethitter = hit.collider.GetComponentInParent<AS_BulletHiter>();

				if (bullethitter)
					ExpectedDamage = bullethitter.GetExpectedDamage (hit, GetComponent<FPSController> ().FPSmain.transform.position);
				else
					ExpectedDamage = 0;

				Die = hit.collider.GetComponentInParent<DamageManager>().WillDie (ExpectedDamage);
			}
		}
		if (Die)
			return true;
		else
			return false;
	}

	/// <summary>
	/// False when the ray misses or hits a non-enemy.
	/// </summary>
	public bool isEnemyAlive() {
		// Reset first so a miss or a non-enemy hit returns false instead of reusing an earlier
		// reading.
		health = 0;
		if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit))
		{
			if (hit.collider.tag.Equals("enemy")) {
				health = hit.collider.GetComponentInParent<DamageManager> ().hp;
			}	
		}
		if (health > 0)
			return true;
		else
			return false;
	}

	private IEnumerator killShot (RaycastHit hit)
	{
		// disable gameplay tutorial immediately
		Sniper3DGameplayTutorialManager tutorialManager = (Sniper3DGameplayTutorialManager)GameObject.FindObjectOfType (typeof(Sniper3DGameplayTutorialManager));
		if (tutorialManager) {
			tutorialManager.gameObject.SetActive (false);
		}

		// Set here and not cleared in this class.
		Constants.KillShotActive = true;

		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance ().StopSound(SoundManager.Sound.BG_MUSIC2);
			SoundManager.GetInstance ().Play(SoundManager.Sound.FireSound);
		}

		if (killShotBullet) {
			// Example: with 3 emit points and gun index 5, the bullet starts at EmitPoints[2].
			int size = EmitPoints.Length - 1;
			if (GetComponent<GunHanddle>().GunIndex >= EmitPoints.Length) {
				killShotBullet.transform.position = EmitPoints [size].transform.position;	
			} else {
				killShotBullet.transform.position = EmitPoints [GetComponent<GunHanddle> ().GunIndex].transform.position;
			}
		}
		Constants.DontPause = true;
		// WaitForSeconds below runs on scaled time, so the 0.02 wait lasts about 0.1 real seconds
		// at this scale.
		Time.timeScale = 0.2f;

		Vector3 pos = new Vector3 (hit.point.x, hit.point.y + 0.1f, hit.point.z);
		if (killShotBullet) {
			killShotBullet.SetActive (true);
		}

		killShotCamera.Play (KillShotAnimations [2]);

		// Moving Fire Burst to the bullet's parent leaves the muzzle effect behind instead of
		// carrying it along with the bullet.
		Transform fireBurst = killShotBullet.transform.Find ("Fire Burst");
		if (fireBurst) {
			fireBurst.parent = killShotBullet.transform.parent;
		}

		yield return new WaitForSeconds (0.02f);
		// useEstimatedTime makes LeanTween ignore the 0.2 time scale, so the eased move takes
		// about 3 real seconds.
		LeanTween.move (killShotBullet, pos, 3f).setEase (LeanTweenType.easeInQuad).setOnComplete (killShotAnimFinish).useEstimatedTime = true;
		yield return new WaitForSeconds (0.002f);

		// The coroutine only continues once the bullet is within 0.1 units of pos.
		while (Vector3.Distance (killShotBullet.transform.position, pos) > 0.1f) {
			yield return null;
		}
		// Near-freeze at impact: 0.01 scaled seconds at a 0.01 scale is about one real second.
		Time.timeScale = 0.01f;
		yield return new WaitForSeconds (0.01f);
		if (BulletHitSound) {
			BulletHitSound.Play ();
		}
		Time.timeScale = 1f;
		QualitySettings.shadowDistance = 6;

		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance ().Play(SoundManager.Sound.COMPLETE);
		}

		yield return new WaitForSeconds (.1f);
		if (GetComponent<GunHanddle>()) {
			GetComponent<GunHanddle>().CurrentGun.Shoot();
		}
		if (enemy && enemy.GetComponent<DamageManager>()) {

			// A fixed 1000 damage is applied with no hit direction.
			enemy.GetComponent<DamageManager> ().ApplyDamage (1000, Vector3.zero, 0);
		}
		// Resumes the frozen animator after the damage; it is set again after the following
		// 0.1-second wait.
		if (enemyAnim) {
			enemyAnim.speed = 1;
		}
		if (bulletModel)
			bulletModel.SetActive (false);
        if (Trail != null) {
            Trail.SetActive(false);
        }
        Time.timeScale = 1f;
		Constants.DontPause = false;
        yield return new WaitForSeconds(.1f);
		if (enemyAnim) {
			enemyAnim.speed = 1;
		}

		StartCoroutine ("followBody");
	}

	/// <summary>
	/// Calls DisableAll on the gameplay tutorial manager on the zoom-in or slow-motion tutorial
	/// level while that level's tutorial is not yet marked done.
	/// </summary>
	private void disableTutorialsForKillShot() {
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum &&
			!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum &&
			!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
	}

	private void killShotAnimFinish() {
	}

	/// <summary>
	/// Unlike playKillshot, this has no enemy-count gate; on an enemy hit it stores the collider's
	/// transform in Constants.TransForBlood.
	/// </summary>
	public bool isEnemyInAim ()
	{
		if (Physics.Raycast (GetComponent<FPSController> ().FPSCamera.transform.position, GetComponent<FPSController> ().FPSCamera.transform.forward, out hit)) {
			if (hit.collider.tag.Equals ("enemy")) {
				Constants.TransForBlood = hit.collider.transform;
				return true;
			}
		}
		return false;
	}

	private IEnumerator followBody ()
	{
		dummy = GetComponentInChildren<DummyScript> ();
		// Detaches the helper one level up so its rotation is independent of this object; requires
		// a DummyScript child whose parent has a parent.
		dummy.transform.parent = dummy.transform.parent.parent;
		yield return new WaitForSeconds (1f);
		if (enemy) {
			if (enemy.GetComponentInChildren<DummyScript> ()) {
				dummy.transform.LookAt (enemy.GetComponentInChildren<DummyScript> ().transform.position);
				Vector3 dumyScrptOnEnemy = enemy.GetComponentInChildren<DummyScript> ().transform.position;
				// Turns the camera toward the body until it is within 3 degrees of the helper's
				// rotation, or it comes within 1 unit of the body's helper.
				while (Quaternion.Angle (killShotCamera.transform.rotation , dummy.transform.rotation) > 3 && Vector3.Distance (killShotCamera.transform.position , dumyScrptOnEnemy) > 1) {
					dummy.transform.LookAt (enemy.GetComponentInChildren<DummyScript> ().transform.position);
					// Example: at 60 fps the lerp factor is about 0.033, closing roughly 3.3
					// percent of the remaining angle each frame.
					killShotCamera.transform.rotation = Quaternion.Lerp (killShotCamera.transform.rotation, dummy.transform.rotation, Time.deltaTime * 2f);
					yield return new WaitForEndOfFrame ();
				}
			}
		}
		yield return new WaitForSeconds (0.5f);
	}
}
