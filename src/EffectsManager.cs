using System.Collections;
using UnityEngine;

public class EffectsManager : MonoBehaviour{
	
	/* Singleton! */
	public static EffectsManager INSTANCE;
	/* Rain Particle Effect Transform */
	public Transform Rain;
	/* Array of Lightning FX Gameobjects */
	public Transform[] Lightnings;
	/* Gameobjects */
	public GameObject SheetReference;
	public GameObject LightReference;
	/* Player GameObject */
	private GameObject Player;
	/* Player Camera GameObject */
	private GameObject PlayerCamera;
	/* Lightning Light Sheet GameObject */
	private GameObject SheetInstance;
	/* Lightning Light GameObject */
	private GameObject LightInstance;
	/* Light Specific Variables */
	private float MaxLight=4.00f, MaxAlpha=50f;
	
	
	public static EffectsManager GetInstance() {
		if (INSTANCE == null) {
			INSTANCE = FindObjectOfType<EffectsManager> ();
		}
		return INSTANCE;
	}
	
	/* Start called on Scene Initialisation */
	void Start () {
		
	}
	
	/* Run by Unity once Per Frame */
	void Update () {
	
	}
	
	public void AnimateEffects(){
		/* Reference to The Player and Camera */
		Player = GameObject.FindGameObjectWithTag ("Player");
		if (Player != null) {
			// The Player must have a Camera on itself or a child, or this line throws.
			PlayerCamera = Player.GetComponentInChildren <Camera>().gameObject;
			
			/* Create Instances of Sheet/Light GameObjects */
			SheetInstance = UnityEngine.Object.Instantiate (
				SheetReference, PlayerCamera.transform.position, PlayerCamera.transform.rotation);
			SheetInstance.transform.parent = PlayerCamera.transform;
			// Moving after parenting puts the sheet two units ahead of the camera along its own
			// forward axis, and it then moves with the camera.
			SheetInstance.transform.Translate (Vector3.forward * 2.0f, Space.Self);
			
			LightInstance = UnityEngine.Object.Instantiate (
				LightReference, PlayerCamera.transform.position, PlayerCamera.transform.rotation);
			LightInstance.transform.parent = PlayerCamera.transform;
			
			/* Initialize Light GameObjects with Alpha Levels 0 */
			SheetInstance.GetComponent <tk2dSprite> ().color = new Color (1, 1, 1, 0);
			LightInstance.GetComponent <Light> ().intensity = 0;
			
		}
		AnimateLightning ();
		AnimateRain ();
	}
	
	/* Init and Animate Lightning Effect */
	void AnimateLightning () {
		StartCoroutine("AnimateLightningRoutine");
	}
	
	IEnumerator AnimateLightningRoutine() {
		while (true) {
			/* Flash Lightning */
			foreach (Transform lightning in Lightnings){
				// Turning each bolt off before on makes the activation take effect even when it is
				// already active, so the bolt replays every cycle.
				lightning.gameObject.SetActive (false);
				lightning.gameObject.SetActive (true);
			}
			/* Play Lightning Light */
			if (Player != null) {
				StartCoroutine ("AnimateLit");
			}
			
			/* Wait for 'Natural' Time */
			yield return new WaitForSeconds (Random.Range (12, 20));
		}
	}
	
	IEnumerator AnimateLit () {
		/* Till the end of the lighting */
		float time = 0.0f;
		// Steps of 0.01 to 0.04 seconds add up to just over one second, about 25 to 100 flickers.
		while (time <= 1.0f) {
			/* Set Random Timeframes and Alpha Values */
			float randomTime = Random.Range (0.01f, 0.04f);
			// MaxAlpha of 50 gives 25 to 50 on a 0-255 scale, about 0.098 to 0.196 after dividing.
			float randomAlpha = Random.Range (MaxAlpha / 2.00f, MaxAlpha);
			randomAlpha /= 255.0f;
			
			/* Set Random Alpha for Light Alpha Plane */
			if (SheetInstance != null) {
				SheetInstance.GetComponent <tk2dSprite> ().color = new Color (1, 1, 1, randomAlpha);
			}
			
			/* Set Random Intensity for Light */
			if (LightInstance != null) {
				// Undoing the division gives 25 to 50, times MaxLight 4, for an intensity of 100
				// to 200.
				LightInstance.GetComponent <Light> ().intensity = (randomAlpha * 255.0f * MaxLight);
			}
			
			/* Wait for Random Amount of Time */
			time += randomTime;
			yield return new WaitForSeconds (randomTime);
		}
		
		/* After Animation, Reset Alpha Levels. */
		if (SheetInstance != null) {
			SheetInstance.GetComponent <tk2dSprite> ().color = new Color (1, 1, 1, 0);
		}
		if (LightInstance != null) {
			LightInstance.GetComponent <Light> ().intensity = 0;
		}
	}
	
	/* Move Rain and Perform Particle Effect */
	void AnimateRain () {
		/* Move Rain with Player */
		if (Player != null) {
			// Rain keeps its own height and is placed once, not each frame.
			Rain.position = new Vector3 (Player.transform.position.x, 
                                        Rain.position.y, 
                                        Player.transform.position.z);
		}
		
		/* Perform Rain Effect */
		Rain.gameObject.SetActive (true);
	}
}
