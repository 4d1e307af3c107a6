/*
 * Sets up and coordinates one mission scene, and other scripts reach it through the static
 * Instance. Awake publishes Instance, resets Constants and schedules setReferences 0.1 s later,
 * which fills in the tutorial manager, FPSController and camerashake links. Start also fills those
 * links straight away in non-endless levels, and in endless ones it zeroes the wave and score
 * counters. HUD buttons call the pass-through methods (Shoot, Zoom, ReloadGun and others) that
 * forward to InputController or fpsController. OnBeginPressed starts the mission timer and logs
 * analytics, and setMissionEndTime closes that timer.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static GameManager Instance;
	public HudScript hudScript;
	public FPSInputController InputController;
	public FPSController fpsController;
	public camerashake CameraShake;

	float Speed = 0.5f;
    float missionStartTime;
    float missionEndTime;
    /// <summary>
    /// Counts only shots that go through Shoot below, and is never reset within this component's
    /// lifetime.
    /// </summary>
    int bulletsFired;

	float dragX = 0,dragY = 0;

	public bool MovementTutorialOverride = false;

	public bool isEndless;
	public bool isPathAnimatorMission;
	public GameObject PathAnimatorObject;

	void Start()
	{
		
		if (hudScript != null) {
			TutorialActivator.Instance.TutorialManager = hudScript.TutorialManager;
		}

		// Instance is assigned in Awake, so here it is this same object and Instance.isEndless
		// equals isEndless.
		if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType != LevelInfoManager.LevelType.Endless && !Instance.isEndless)
		{
			fpsController = InputController.gameObject.GetComponent<FPSController>();
			CameraShake = InputController.gameObject.GetComponentInChildren<camerashake>();
		}

		if (isEndless) {
			Constants.waveNum = 0;
			Constants.globalWaveNum = 0;
			Constants.waveEnemiesRemaining = 0;
			Constants.TotalEnemiesAlive = 0;
			Constants.EndlessScore = 0;
		}

	}
	private bool cameraPathsEnabled = false;
	void Update()
	{

		if (isPathAnimatorMission) {
			// cameraPathsEnabled makes sure the camera path animators are enabled only once, on the first
			// frame BeginPressed is seen.
			if (Constants.BeginPressed && cameraPathsEnabled == false) {
				cameraPathsEnabled = true;
				// The single-object lookup acts as a cheap existence check, so the array search
				// only runs when at least one animator is in the scene.
				if (FindObjectOfType<CameraPathAnimator> ()) {
					CameraPathAnimator[] camPath = FindObjectsOfType<CameraPathAnimator> ();
					foreach (CameraPathAnimator cam in camPath) {
						cam.GetComponent<CameraPathAnimator> ().enabled = true;
					}
				}
			} 
		}
	}

	void playTruckMovingSound()
	{
		if (SoundManager.GetInstance ())
		{
			SoundManager.GetInstance ().Play (SoundManager.Sound.TRUCK_ENGINE_SOUND);
		}
	}

	/// <summary>
	/// Despite its name, this stops TRUCK_ENGINE_SOUND rather than playing it.
	/// </summary>
	public void playTruckEngineSound()
	{
		if (SoundManager.GetInstance ())
		{
			SoundManager.GetInstance ().StopSound (SoundManager.Sound.TRUCK_ENGINE_SOUND);
		}
	}

	/// <summary>
	/// Runs 0.1 s after Awake, giving other objects time to initialise. Each link is filled only if
	/// it is still missing, so a value Start already set is kept.
	/// </summary>
	public void setReferences()
	{
		if (TutorialActivator.Instance != null) {
			TutorialActivator.Instance.TutorialManager = hudScript.TutorialManager;
		}

		if (fpsController == null) {
			fpsController = InputController.gameObject.GetComponent<FPSController> ();
		}

		if (CameraShake == null) {
			
			CameraShake = InputController.gameObject.GetComponentInChildren<camerashake> ();

		}

	}


	void Awake()
	{
		Instance = this;
		Constants.reset();
		
		// Invoke calls by name, so renaming setReferences silently stops this delayed call.
		Invoke ("setReferences", .1f);
	}

	public Vector2 GetDragAxis()
	{
		return new Vector2 (dragX, dragY);
	}

	public void Shoot()
	{
		InputController.Shoot ();
		bulletsFired++;
	}

	public void goToIdle() {
		InputController.goToIdle ();
	}
	
	public void Zoom()
	{
		InputController.Zoom ();
	}

	public void OnZoomUp()
	{
		InputController.onZoomUp ();
	}

	public void OnZoomDown()
	{
		InputController.onZoomDown ();
	}

	public void HideGun()
	{
		fpsController.HideGun (!Constants.isZoomed);
	}

	public void setMissionEndTime()
	{
		missionEndTime = Time.time;
	}

	/// <summary>
	/// Elapsed seconds between OnBeginPressed and setMissionEndTime; for example, a start of 12.0
	/// and an end of 95.5 gives 83.5.
	/// </summary>
	public float getMissionCompleteTime()
	{
		return (missionEndTime - missionStartTime);
	}

	public int getBulletsFired()
	{
		return bulletsFired;
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// The player object must be activated first, because the KillShotManager handed to the
	/// tutorial is read from it. missionStartTime is set here rather than at scene load, so the
	/// time spent before Begin is not counted.
	/// </summary>
	public void OnBeginPressed(){

		fpsController.gameObject.SetActive (true);
		TutorialActivator.Instance.killShotManager = fpsController.gameObject.GetComponent<KillShotManager> ();
		TutorialActivator.Instance.TUtorialAim ();
		missionStartTime = Time.time;
		TutorialActivator.Instance.ActivateTutorialOnBegin ();
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
			// With Selected_Level 5 the design event reads "Mission5:Details:Start" and the
			// progression id reads "Mission5".
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + Constants.Selected_Level.ToString() + ":Details:Start");
			SingeltonBase<GAManager>.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "CartoonEnv", "Start", "Mission" + Constants.Selected_Level, 0);
		} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("NewBoss:Mission" + Constants.Boss_Selected_Level.ToString () + ":Start");
			SingeltonBase<GAManager>.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "CartoonEnv", "Start", "Boss" + Constants.Boss_Selected_Level, 0);
		}
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("ENDLESS:Start");
		}

	}

	public void InstantiateNextWave(){
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {

			endlessManager.instantiateWave ();
		}
	}


	public EndlessManager endlessManager;

	void OnApplicationPause(bool pauseStatus)
	{
		// Logs a quit only when an endless run is going to the background before game over. For
		// example, at global wave 7 the second event is "ENDLESS:Left:Quit:Wave7".
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless && pauseStatus && !Constants.isGameOver) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("ENDLESS:Left:Quit:Count");
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("ENDLESS:Left:Quit:Wave" + Constants.globalWaveNum);
		}
	}

	public void revivePlayer(){
		fpsController.GetComponent<PlayerScript>().revive();
		hudScript.ContinueAfterRevive();
	}

	public void ReloadGun()
	{
		InputController.Reload();
	}

}
