/*
 * Drives a first-person sniper camera and its shooting. Fire input from the Space key or the
 * public onDown, onDownSticky and onUp methods sets isPressed, and Update then calls OnTap every
 * frame while it stays set. OnTap fires only when canFire is set and bullets remain, raycasts from
 * bulletCastPoint along the camera's forward axis, and applies head or body damage to any
 * EnemyScript it hits. Each shot clears canFire, enableFireWRTRateOfFire restores it, and
 * Constants.Bullet_Fired counts shots against AirGunCapacity until reloadBullets resets it. Zoom
 * runs through OnScopeViewActive and Update, and slow motion runs through SloMoScale together with
 * Time.timeScale. When the last enemy falls, PlayKillShot starts the killShot coroutine, which
 * flies killShotBullet to the hit point under slowed time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[AddComponentMenu("Camera-Control/Mouse Look")]
/// <summary>
/// Mouse look.
/// </summary>
public class MouseLook : MonoBehaviour
{
	/// <summary>
	/// Starts as an empty lambda, so raising it with no subscribers does not throw. onDown,
	/// onDownSticky and TriggerPanic raise it.
	/// </summary>
	public static event System.Action PlayerFire = () => { };
	/// <summary>
	/// Of these prefabs, this class only instantiates StickbulletLight, which it attaches to an
	/// enemy on sticky hits.
	/// </summary>
	[System.Serializable]
	public struct BulletType {
		public GameObject NormalBullet;
		public GameObject StickyBullet;
		public GameObject StickyBulletExplosion;
		public GameObject StickbulletLight;
	}
	private bool isTouchOver = true;
		/// <summary>
		/// The bullet type.
		/// </summary>
	public BulletType _bulletType;
	/// <summary>
	/// The bullet hit sound.
	/// </summary>
	public AudioSource BulletHitSound;
	/// <summary>
	/// StartSloMo and ConsumeSloMo play this at pitch 0.3, and ConsumeSloMo raises the pitch while
	/// slow motion lasts.
	/// </summary>
	public AudioSource SloMoSound;
		/// <summary>
		/// The rotation axes.
		/// </summary>
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	/// <summary>
	/// Start waits this long, 0.2 seconds, before it initialises, and disableBloodSplat uses the
	/// same delay.
	/// </summary>
	private const float BLOODSPLAT_DISABLE_TIME = 0.2f;
	private bool SwitchMuzzle = true;
	/// <summary>
	/// The axes.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;
		/// <summary>
		/// The no zoom sensitivity.
		/// </summary>
	public float noZoomSensitivity;
		/// <summary>
		/// The zoom sensitivity.
		/// </summary>
	public float zoomSensitivity;
		/// <summary>
		/// The current sensitivity.
		/// </summary>
	float currentSensitivity;
		/// <summary>
		/// The _ sniper animator.
		/// </summary>
		public Animator _SniperAnimator;
		/// <summary>
		/// minimum y for mouse lookzz
		/// </summary>
	public float minimumY = -60f;
		/// <summary>
		/// maximum y for mouse look
		/// </summary>
	public float maximumY = 60f;
		/// <summary>
		/// The rotation y.
		/// </summary>
	private float rotationY = 0f;
		/// <summary>
		/// The b2width.
		/// </summary>
	float b2width=80;
		/// <summary>
		/// The b2height.
		/// </summary>
	float b2height=40;
		/// <summary>
		/// The is down.
		/// </summary>
		bool isDown=false;
		/// <summary>
		/// The can fire.
		/// </summary>
	public bool canFire=false;
		/// <summary>
		/// The HitYes.
		/// </summary>
		bool HitYes=false;
		/// <summary>
		/// The min F.
		/// </summary>
	public float minFOV=10;
		/// <summary>
		/// The max F.
		/// </summary>
	public float maxFOV=45;
		/// <summary>
		/// The zoom level.
		/// </summary>
	[Range(0f,1f)]
	public float zoomLevel=0.1f;
		/// <summary>
		/// The default F.
		/// </summary>
	public float defaultFOV = 60;
		/// <summary>
		/// The GunP osition.
		/// </summary>
	private Vector3 GunPosition = new Vector3(0,0,-0.96f);

		/// <summary>
		/// The stability.
		/// </summary>
	[Range(0f,1f)]
	public float Stability=0.5f;
		/// <summary>
		/// The maximum offset.
		/// </summary>
	public float maxStabilityOffset=5;
		/// <summary>
		/// The minimum offset.
		/// </summary>
	public float minStabilityOffset=0;
		/// <summary>
		/// The rotation x.
		/// </summary>
	private float rotationX = 0f;
		/// <summary>
		/// The rate of fire.
		/// </summary>
	float rateOfFire=1.0f;
		/// <summary>
		/// The FIR e_ RAT.
		/// </summary>
	private float FIRE_RATE;
	/// <summary>
	/// The recoil threshold
	/// </summary>
	public float recoilThreshold = 0.4f;
	/// <summary>
	/// A zoomed shot pitches the camera up by recoilThreshold degrees, and LeanTween then rotates
	/// it back over recoilTime seconds.
	/// </summary>
	public float recoilTime = 0.2f;
	/// <summary>
	/// When this is true, updateGun and updateGunAndSquadMember keep the inspector's
	/// maxStabilityOffset instead of deriving it from gun data.
	/// </summary>
	public bool overrideStability = false;
		/// <summary>
		/// The m grenade launcher re loading time.
		/// </summary>
	private int mGrenadeLauncherReLoadingTime;

		/// <summary>
		/// The m grenade launcher total delay.
		/// </summary>
	private int mGrenadeLauncherTotalDelay;
		/// <summary>
		/// The drag x.
		/// </summary>
		float dragX;
		/// <summary>
		/// The drag y.
		/// </summary>
		float dragY;
		/// <summary>
		/// The mission start time.
		/// </summary>
		float missionStartTime;
		/// <summary>
		/// The mission end time.
		/// </summary>
		float missionEndTime;
		/// <summary>
		/// The guns section.
		/// </summary>
		public GameObject[] GunsSection;
		/// <summary>
		/// The hit.
		/// </summary>
		RaycastHit hit;
		/// <summary>
		/// The hit1.
		/// </summary>
		RaycastHit hit1;
		/// <summary>
		/// The hit2.
		/// </summary>
		RaycastHit hit2;
		/// <summary>
		/// The hit3.
		/// </summary>
		RaycastHit hit3;
		/// <summary>
		/// The hit4.
		/// </summary>
		RaycastHit hit4;
		/// <summary>
		/// The bullet cast point.
		/// </summary>
		public Transform bulletCastPoint;
		/// <summary>
		/// The m bullet damage.
		/// </summary>
		float mBulletDamage;
		/// <summary>
		/// The speed.
		/// </summary>
	private float Speed=3;
		/// <summary>
		/// The blood splat.
		/// </summary>
		public GameObject BloodSplat;
		/// <summary>
		/// current selected gun.
		/// </summary>
		int CurrentGun;

		/// <summary>
		/// killShotAnimFinish clears this when a kill-shot bullet tween completes.
		/// </summary>
		bool waiting = true;

		/// <summary>
		/// Is movement enabled/disabled
		/// </summary>
		public bool isMovementDisabled = false;
		/// <summary>
		/// player zooming on firing.
		/// </summary>
		public bool isZoomSlider = false;
		/// <summary>
		/// loadGunSound indexes this by CurrentGun - 1. setSound reads it in pairs, at (gun - 1) *
		/// 2 and the entry after that.
		/// </summary>
		public AudioSource[] gunSounds;
		private AudioSource cg1Sound;
		private AudioSource cg2Sound;
		/// <summary>
		/// Start finds this by the "Hud" tag, and OnBeginPressed looks it up again if it is still
		/// null.
		/// </summary>
		HudScript hud;
		/// <summary>
		/// Clip size. OnTap can fire while this exceeds Constants.Bullet_Fired.
		/// </summary>
		float AirGunCapacity;
		float AirGunReloadtime;
		int Count=0;
		float progress = 0;
		/// <summary>
		/// True during the reloadBullets wait. OnTap does not start a second reload while it is
		/// set.
		/// </summary>
		bool loading=false;
		public GameObject Guns;
		/// <summary>
		/// Fire key down or not
		/// </summary>
		private bool isPressed = false;
		/// <summary>
		/// onDownSticky sets this and onUp clears it. Update passes it to OnTap, which selects the
		/// sticky effects and the delayed headshot text.
		/// </summary>
		private bool isStickyBullet = false;
		/// <summary>
		/// unavailable
		/// </summary>
		Rect box2;
		/// <summary>
		/// unavailable
		/// </summary>
		GameObject[] gos;
		/// <summary>
		/// sound when gun is empty
		/// </summary>
		private AudioSource emptyGunSound;
		/// <summary>
		/// index of fire effect
		/// </summary>
		int firePtIndex=0;
		/// <summary>
		/// sound index
		/// </summary>
		int fireMaterialId=0;
		/// <summary>
		/// OnScopeViewActive sets this after a short delay, and
		/// setPlayerAndGunPositionInZoomOutMode clears it. Update lerps the field of view and runs
		/// ShakeZoom only while it is true.
		/// </summary>
		public bool isZoomed=false;
		/// <summary>
		/// List of killshot animations
		/// </summary>
		private string[] KillShotAnimations = { "KillshotCamera", "KillshotCamera2" , "ZoomedKillshotCamera" , "KillshotCamera 1", "KillshotCamera 2"};
		/// <summary>
		/// Is 1 normally and 15 during slow motion. Coroutine waits divide by it and lerp rates
		/// multiply by it, which shortens scaled waits while Time.timeScale is 0.1.
		/// </summary>
		public float SloMoScale = 1.0f;
		/// <summary>
		/// ConsumeSloMo drains this by deltaTime * SloMoScale. At timeScale 0.1 with scale 15, that
		/// drains 1.5 per real second, so 15 lasts about 10 real seconds.
		/// </summary>
		private float SloMoTime = 15.0f;
		/// <summary>
		/// RefillSloMo runs after StopSloMo has reset SloMoScale to 1, so it takes about 10 seconds
		/// before hud.AllowSloMo is called.
		/// </summary>
		private float SloMoRefillTime = 10.0f;
		/// <summary>
		/// True while a ShakeZoom tween runs, so Update does not stack a new tween on top of it.
		/// </summary>
		private bool isTweening =false;
		public GameObject CameraParent;
		public ScopeZoomScript scopeSlider;

		public GameObject beginScreen;

		public Text gunCapacity;
		public Text gunBullets;

		#region Levle Score Parameters	
		/// <summary>
		/// Goes up by one per shot and is read by getTotalBulletsFired. Unlike
		/// Constants.Bullet_Fired, reloads do not reset it.
		/// </summary>
		int bulletsFired=0;
		#endregion
		public Text MissionObjective;
		int totalEnemyCount;

		public Transform shellTransform;
		public GameObject currentMuzzle;
		public GameObject killshotShell;
		public GameObject bloodHitEffect;
		public GameObject promoPanel;
		public bool MovementTutorialOverride;
		public Animation KillShotCamera;
		private bool fDown;
		/// <summary>
		/// Start captures the gun's local position here. Zoom-in copies it with y set to -40, and
		/// zoom-out restores it.
		/// </summary>
		private Vector3 orignalPosBeforeAnim;
		public ScopeZoomScript szs;
		private bool found;
		public Transform TransForBlood;
		/// <summary>
		/// Set when an empty clip forces a reload while zoomed. reloadBullets then toggles the zoom
		/// back on once the reload finishes.
		/// </summary>
		private bool ZoomBack;
		private float TargetX;
		private float TargetY;
		private float LastX;
		private float LastY;
		public GameObject killShotBullet;
		public GameObject stickmanModel;
		public GameObject stickmanModelZoom;
		/// <summary>
		/// PlayKillShot stores the finishing target here, and killShot and followBody read it.
		/// </summary>
		private EnemyScript enemy;
		private RaycastHit PosForKillShot;
		/// <summary>
		/// killShot sets this, which stops OnTap from applying the zoomed recoil during the kill
		/// shot.
		/// </summary>
		private bool KillshotPlaying;
		public bool KillshotEnded;
		/// <summary>
		/// Set when PlayKillShot has to leave zoom before the kill shot starts.
		/// </summary>
		private bool isPlayZoomedAnimation;
		private DummyScript dummy;
		private GameObject enemytoLook;
		private EmptyScript es;
		public GameObject binoculour;
		private PoolingSystem poolingSystem;
		/// <summary>
		/// loadGunSound assigns this. OnTap plays it only when it is set and has an AudioSource.
		/// </summary>
		private GameObject currentGunSound;

		/// <summary>
		/// hit is shared: WarnCivilianAim rewrites it every 0.1 seconds, and OnTap and
		/// PerformRaycast rewrite it too. The returned transform may therefore come from the aim
		/// check rather than from the last shot.
		/// </summary>
		public Transform getBulletHitTransform()
		{
			return hit.transform;
		}

		/// <summary>
		/// Runs as a coroutine and waits 0.2 seconds before it initialises. missionStartTime is
		/// taken before that wait, so the mission time includes it.
		/// </summary>
		IEnumerator Start()
		{
			missionStartTime = Time.time;
            yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
			Constants.KillShotActive = false;
			GetComponent<CameraFade>().Fade ();
			Constants.SNIPER_3D_GAMEPLAY_TUTORIAL = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial ();	
			_SniperAnimator.SetTrigger("DrawGunPose");
			// Seeds the look angles from the current local rotation, with the pitch negated, so
			// the view does not jump when the look angles are first applied.
			rotationX = transform.localEulerAngles.y;
			rotationY = -transform.localEulerAngles.x;
			TargetX = rotationX;
			TargetY = rotationY;
			if (LMC.currentLevelData != null)
			{
				totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
			}
			GunPosition = Guns.transform.localPosition;
			// Centres an 80 by 40 rectangle on the screen. On a 1920 by 1080 screen, for example,
			// it starts at (920, 520).
			box2 = new Rect(Screen.width / 2 - b2width / 2, Screen.height / 2 - b2height / 2, b2width, b2height);
			hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
			StartCoroutine(WarnCivilianAim ());
			setGunsFiringRate();
			// Freezing rotation keeps physics from turning the camera.
			if (GetComponent<Rigidbody>())
				GetComponent<Rigidbody>().freezeRotation = true;
			AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);
			currentSensitivity = noZoomSensitivity;
			// updateGun replaces the preference capacity read just above with the selected gun's
			// clip size. The texts set after it therefore show the clip size.
			updateGun();
			gunCapacity.text = "/"+AirGunCapacity.ToString();
			gunBullets.text = AirGunCapacity.ToString();

			orignalPosBeforeAnim = Guns.transform.localPosition;
			Constants.missionEnded = false;
			// Weapon sway stays off until the third gameplay tutorial has been completed.
			if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() && GetComponentInChildren<WeaponSway>())
				GetComponentInChildren<WeaponSway>().enabled = false;
		}		
		/// <summary>
		/// Spawns the fire effect.
		/// </summary>
		void spawnFireEffect()
		{}
		/// <summary>
		/// Takes the zoom factor from the gun at index GunSelected, not from its argument. minFOV
		/// is 40 / GunZoom, so a zoom of 4 gives a field of view range of 10 to 40.
		/// </summary>
		void CalculateZoomMin(int Gun)
		{
			float max = 40;
			float zMax = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunZoom;
			float min = max * (1f/zMax);
			minFOV = min;
			maxFOV = 40;
		}
		/// <summary>
		/// Activates GunsSection[x] and deactivates the other entries among the first 12.
		/// GunsSection needs at least 12 entries, and an x outside 0 to 11 leaves every entry
		/// inactive.
		/// </summary>
		public void setSpecificGun(int x)	{
			for (int i = 0; i < 12; i++)
			{
				if (i == x)
					GunsSection[i].SetActive(true);
				else
					GunsSection[i].SetActive(false);
			}
		}
		int GunSelected=0;
		/// <summary>
		/// GunSelected is a zero-based index into GunDataList and GunsSection. CurrentGun is the
		/// same gun counted from 1, which gunSounds, playReloadSound and getAirgunRate expect. The
		/// gun sound is only loaded one second later.
		/// </summary>
		private void updateGun()
		{
			GunSelected = PreferenceManager.getSelectedGun();
			if(promoPanel)
				promoPanel.SetActive(false);
			CurrentGun = GunSelected + 1;
			Invoke("loadGunSound", 1.0f);
			AirGunCapacity = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunClipSize;
			AirGunReloadtime = 2;
			fireMaterialId = GunSelected + 1;
			mBulletDamage = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunDamage;
			// Higher stability gives less drift. A stability of 100 gives an offset of 0, and a
			// stability of 0 gives 5.
			if(!overrideStability) maxStabilityOffset = 5*(1-SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunStability/100);
			
			CalculateZoomMin(GunSelected);
			rateOfFire = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunRateOfFire;
			for (int i = 0; i < 12; i++)
			{
				if (i == GunSelected)
					GunsSection[i].SetActive(true);
				else				
					GunsSection[i].SetActive(false);
			}
			setGunsFiringRate();
		}

	/// <summary>
	/// Same as the other overload, but with a caller-supplied maximum. For example, a maximum of 30
	/// and a GunZoom of 3 give minFOV 10.
	/// </summary>
	void CalculateZoomMin(int Gun, float _maxFOV)
		{
			float max = _maxFOV;
			float zMax = SingeltonBase<LoadGunData>.Instance.GunDataList[Gun].GunZoom;
			float min = max * (1f/zMax);
			minFOV = min;
			maxFOV = _maxFOV;
		}
		/// <summary>
		/// Squad gun ids count from 1, hence the -1. Stability here is the gun's preference
		/// stability scaled by the squad member's accuracy before the 5 * (1 - x / 100) mapping.
		/// The field of view limit comes from the member.
		/// </summary>
		public void updateGunAndSquadMember(SquadMembersStats.SquadMember SquadMemberId,float _currentHealth)
		{
			PlayerScript player=GetComponentInParent<PlayerScript>();
			player.MaxHealth=SquadMembersStats.getInstance().getSquadMembersHealth(SquadMemberId);
			player.playerCurrentHealth =_currentHealth;

            GunSelected = SquadMembersStats.getInstance().getSelectedGun(SquadMemberId) - 1;
			CurrentGun = GunSelected + 1;
			// The sound loads in the same frame's invoke here. updateGun waits one second instead,
			// and until then currentGunSound can still be unset, so a shot plays no gun sound.
			Invoke("loadGunSound", 0.0f);
			AirGunCapacity = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunClipSize;
			AirGunReloadtime = 2;
			fireMaterialId = GunSelected + 1;
			mBulletDamage = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunDamage;
			if(!overrideStability)
				maxStabilityOffset = 5*(1-PreferenceManager.getAirGunStability(GunSelected)*SquadMembersStats.getInstance().getSquadMembersAccuracy(SquadMemberId)/100);
			CalculateZoomMin(GunSelected, SquadMembersStats.getInstance().getSquadMembersMaxFOV(SquadMemberId));
			rateOfFire = PreferenceManager.getAirGunRateOfFire(GunSelected);
			for (int i = 0; i < 12; i++)
			{
				if (i == GunSelected)
					GunsSection[i].SetActive(true);
				else				
					GunsSection[i].SetActive(false);
			}
			setGunsFiringRate();
		}

	/// <summary>
	/// Shows the muzzle flash for 0.05 scaled seconds.
	/// </summary>
	IEnumerator animateMuzzle(){
		currentMuzzle.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		currentMuzzle.SetActive(false);
	}
	void OnFingerUp()
        {
		}
		/// <summary>
		/// Re-enabling the component allows firing again.
		/// </summary>
		void OnEnable()
		{
			canFire = true;
		}
		/// <summary>
		/// Resets the 0.5 pitch that ConsumeSloMo applies, in case the component is disabled while
		/// slow motion is running.
		/// </summary>
		void OnDisable()
		{
			if(currentGunSound)
				currentGunSound.GetComponent<AudioSource>().pitch = 1;
		}

		/// <summary>
		/// Picks a random drift rotation for the camera parent. The x amplitude range is narrowed
		/// by Stability at both ends: with offsets 0 and 5 and Stability 0.5, it is
		/// Random.Range(0.5, 4.5) scaled by sin(time * 0.5). The tween lasts 5 seconds on
		/// LeanTween's estimated unscaled time.
		/// </summary>
		void ShakeZoom()
		{
			isTweening = true;
        Vector2 posToLook = new Vector2(Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset + Stability, maxStabilityOffset - Stability), Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset, maxStabilityOffset));
        LeanTween.rotateLocal(CameraParent,posToLook,5)
            .setOnComplete(ShakeDone).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true);
		}

        void ShakeDone()
        {
            isTweening = false;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
		void Update()
		{

        // The Space key mirrors the touch fire button. fDown ensures onUp only runs after a
        // keyboard onDown.
        if (Input.GetKeyDown(KeyCode.Space))
		{
			onDown();
				fDown=true;
			}
	 
			if (fDown && Input.GetKeyUp(KeyCode.Space))		
			{
				onUp();
					fDown=false;
			}

        if (isZoomed)
		{
			// The target field of view is minFOV + (maxFOV - minFOV) * zoomLevel. With 10, 40 and
			// 0.1 that is 13. The lerp speeds up by SloMoScale during slow motion.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView,((maxFOV - minFOV)*zoomLevel)+minFOV, Time.deltaTime *SloMoScale*2);
		}
		// Starts a new drift whenever the previous one has finished and zoom is still on. Leaving
		// zoom cancels any drift in progress.
		if (isZoomed && !isTweening)
		{
			ShakeZoom();
		}
		else if (!isZoomed && isTweening)
		{
			LeanTween.cancel(CameraParent);
			isTweening = false;
		}
		
		// Holding the button calls OnTap every frame. canFire then limits the actual shots to the
		// rate of fire, which gives automatic fire.
		if (isPressed)
			{				
				if (Methods.isPaused())
				{
					return;
				}
				if (isMovementDisabled)
				{
				return;
				}
				if (isStickyBullet)
				{
					OnTap(isStickyBullet);
				}
				else
				{
					OnTap(false);
				}
			}
		}
	public void disableIsPressed()
	{
		isPressed = false;
	}
	/// <summary>
	/// Both delays are divided by SloMoScale, so zoom-in is quicker in slow motion. The gun is
	/// moved down to y = -40 and the player model is hidden. The field of view starts at defaultFOV
	/// - 5 (55 for 60), and Update then lerps it toward the zoom target.
	/// </summary>
	IEnumerator OnScopeViewActive()
	{
		yield return new WaitForSeconds(0.1f/SloMoScale);
		
		isZoomed = true;
		yield return new WaitForSeconds(0.3f/SloMoScale);

		Guns.transform.localPosition = new Vector3(0, -40,-0.96f);
		SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
		if (model != null)
			model.enabled = false;
		Vector3 pos =  orignalPosBeforeAnim;
		pos.y = -40;
		Guns.transform.localPosition = pos;
		currentSensitivity = zoomSensitivity;
		Constants.ZoomPressed=true;
		GetComponent<Camera>().fieldOfView = defaultFOV-5;

    }
	/// <summary>
	/// Reverses OnScopeViewActive: it shows the model, restores the gun's position and sensitivity,
	/// and resets the field of view.
	/// </summary>
	public void setPlayerAndGunPositionInZoomOutMode()
	{
		SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
		model.enabled = true;
		Guns.transform.localPosition = orignalPosBeforeAnim;
		currentSensitivity = noZoomSensitivity;
		isZoomed = false;
		GetComponent<Camera>().fieldOfView = defaultFOV;
	}

	public void setSniperAnimation(string State, bool value){
		_SniperAnimator.SetBool(State, value);
	}

	/// <summary>
	/// Zoom state changes pass through the HUD. reloadBullets, OnTap and PlayKillShot all use this
	/// to leave or re-enter zoom.
	/// </summary>
	public void ToggleZoom()
	{
		hud.ToggleZoom();
	}
	/// <summary>
	/// Does nothing while already zoomed. On early levels without the tutorial, it first forces the
	/// tutorial's fire button.
	/// </summary>
	public void ZoomIn()
	{
		if (isZoomed )
		{
			return;
		}
		
			if(!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL && Constants.Selected_Level < 5)
			{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
			}
			StartCoroutine("OnScopeViewActive");
			
		
	}

	public void TriggerPanic()
	{
		PlayerFire();
	}


	/// <summary>
	/// Raises the on down event.
	/// </summary>
	public void onDownSticky(){
		hud.setStickyPressedSprite();
		isPressed = true;
		isStickyBullet = true;
        PlayerFire();
		if(!isZoomed)
		_SniperAnimator.SetTrigger("Fire");
        else
        {
            
            if (LMC.g_enemyUnitsRemaining > 1)
                hud.RecoilScope();
        }
		if(!canFire){
			return;
		}
	}
		
		/// <summary>
		/// Raises the on down event.
		/// </summary>
		public void onDown(){
		isPressed = true;
            PlayerFire();
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().ReInforceZoom();
        }
        else if (LMC.g_enemyUnitsRemaining > 1)
        {
            //this recoil will come,only if zoom level tutorial activity has been finished
            hud.RecoilScope();
        }
			if(!canFire)
				return;
		}
		/// <summary>
		/// Clears both flags, which stops Update from calling OnTap. The sticky sprite is only
		/// reset when the press was sticky.
		/// </summary>
		public void onUp(){
        if (isStickyBullet){
			hud.setStickyUpSprite();
			}
			isTouchOver = true;
			isPressed = false;
			isStickyBullet = false;
		}
		void setGunsFiringRate()
		{
			float fireRate = getAirgunRate(CurrentGun);

			if (fireRate < 90)
			{
				FIRE_RATE = 1.0f - (float)(fireRate * 0.01);
			}
			else
			{
				FIRE_RATE = 0.1f;
			}
			
			FIRE_RATE = BLOODSPLAT_DISABLE_TIME;
		}
		/// <summary>
		/// Waits rof / SloMoScale scaled seconds in two halves before allowing the next shot. For a
		/// rof of 1 in slow motion, that is 1/15 scaled seconds, about 0.67 real seconds at
		/// timeScale 0.1.
		/// </summary>
		IEnumerator enableFireWRTRateOfFire(float rof)
		{
			yield return new WaitForSeconds(rof/(2*SloMoScale));
			yield return new WaitForSeconds(rof/(2 * SloMoScale));
			canFire = true;
		}
		IEnumerator drawNow()
		{
			yield return new WaitForSeconds(0.1f);
			while (Count < 5)
			{
				if (Count == 5)
					yield return true;
				yield return new WaitForSeconds(AirGunReloadtime / 5);
			}
		}
		/// <summary>
		/// The wait is multiplied by the current timeScale, which keeps the real duration near
		/// AirGunReloadtime. At timeScale 0.1 it waits 0.2 scaled seconds, which is 2 real seconds.
		/// It then resets the shot count, restores zoom if requested and refreshes the ammo text.
		/// </summary>
		IEnumerator reloadBullets()
		{
		_SniperAnimator.SetTrigger("Reload");
		loading = true;
			yield return new WaitForSeconds(AirGunReloadtime *Time.timeScale);
			Constants.Bullet_Fired = 0;
			loading = false;
			Count = 0;
		if (ZoomBack)
		{
			ZoomBack = false;
			ToggleZoom();
		}
		gunCapacity.text = "/"+AirGunCapacity.ToString();
		gunBullets.text = AirGunCapacity.ToString();

	}
	/// <summary>
	/// Chooses the reload sound from the one-based CurrentGun. Guns 5 to 7 and 16 to 19 play the
	/// automatic sound at once, and the other listed ranges play the sniper sound one second later.
	/// For example, gun 6 plays AutoReload, and ids outside 0 to 27 play nothing.
	/// </summary>
	void playReloadSound()
	{
			if( CurrentGun >= 0 &&  CurrentGun <= 4  ||  CurrentGun >= 12 && CurrentGun <= 15)
			{
			StartCoroutine("PlayDelayedReloadSound");
			}
		else if (CurrentGun >= 5 && CurrentGun <= 7 || CurrentGun >= 16 && CurrentGun <= 19)
			{
			Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
			}
		else if (CurrentGun >= 8 && CurrentGun <= 11 || CurrentGun >= 20 && CurrentGun <= 27)
			{
			StartCoroutine("PlayDelayedReloadSound");
			}
		
	}

	/// <summary>
	/// Every 0.1 seconds it raycasts the aim line. It shows the civilian warning only when a Head
	/// collider or an "enemy" tagged object with an EnemyScript marked isCivilian is hit, and hides
	/// it otherwise. In the first level with the tutorial not yet done, it runs TutorialAim instead
	/// and never loops.
	/// </summary>
	IEnumerator WarnCivilianAim()
	{
		bool Break = false;
		if (!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL && (Constants.Selected_Level-1)==0)
		{
			StartCoroutine(TutorialAim());
			Break = true;
		}

		while (!Break)
		{
			if (Physics.Raycast (bulletCastPoint.position, transform.forward, out hit)) {
				if (hit.collider.gameObject.name.Equals("Head")||hit.transform.tag.Equals("enemy")) {
					EnemyScript enemyScript=	hit.transform.GetComponent<EnemyScript> ();
				if(enemyScript){
					if (enemyScript.isCivilian) {
						hud.ShowCivilianWarning (true);
					} else {
						hud.ShowCivilianWarning (false);
					}
				} else {
					hud.ShowCivilianWarning (false);
				}
			} else {
					hud.ShowCivilianWarning (false);
			}
			} else {
				hud.ShowCivilianWarning (false);
			}
			yield return new WaitForSeconds (0.1f);
		}


	}

	/// <summary>
	/// Polls every 0.1 seconds until the aim line crosses a TutorialEnemy collider. It then turns
	/// the camera toward a point 3 units above that collider and forces the zoom button. It
	/// deactivates the collider's object so the tutorial step happens once. The loop variable hides
	/// the hit field, so the field is left untouched.
	/// </summary>
	IEnumerator TutorialAim()
	{
		bool Break = false;
		while (!Break)
		{
			RaycastHit[] hits = Physics.RaycastAll(bulletCastPoint.position,transform.forward);
			
			
			foreach (RaycastHit hit in hits)
			{			
				
				if (hit.collider.tag.Equals("TutorialEnemy"))
				{
					if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
				    {
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + Constants.Selected_Level.ToString () + ":Tutorial:Drag");
					}
					transform.LookAt(hit.collider.gameObject.transform.position + new Vector3(0,3,0.02f));
					
					FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
								
					Break = true;
					hit.collider.gameObject.SetActive(false);
					break;
				}

			}
			yield return new WaitForSeconds(0.1f);

			}
	}

	IEnumerator PlayDelayedReloadSound()
	{
		yield return new WaitForSeconds(1.0f);
		Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
	}

	/// <summary>
	/// OnTap invokes this 1 or 4 seconds after a headshot to count it and show the text.
	/// </summary>
	void ShowDelayedHeadShotText()
	{
		Constants.HeadShots++;
		hud.ShowHeadShot();
	}

	/// <summary>
	/// OnTap invokes this 2 seconds after every shot.
	/// </summary>
	void CrowdPanic()
	{
		if(SoundManager.GetInstance()!=null)
			SoundManager.GetInstance().Play(SoundManager.Sound.PANIC);
	}
		/// <summary>
		/// Ons the tap.
		/// </summary>
		/// <param name="isSticky">If set to <c>true</c> is sticky.</param>
		public void OnTap(bool isSticky = false){
		// With a capacity of 5, shots 1 to 5 pass this check. On the next call Bullet_Fired equals
		// 5, so the else branch reloads.
		if (AirGunCapacity > Constants.Bullet_Fired) {

			// With one enemy left, weapon sway is snapped back to its default rotations, whether
			// or not a shot is fired.
			if (LMC.g_enemyUnitsRemaining == 1) {
				WeaponSway[] mWeaponSway = Guns.GetComponentsInChildren<WeaponSway>();
				foreach (WeaponSway ws in mWeaponSway) {
					ws.transform.localRotation=Quaternion.Euler(ws.defaultRotations.x,ws.defaultRotations.y,ws.defaultRotations.z);
				}
			}
				// canFire is consumed here and restored by enableFireWRTRateOfFire after the
				// rate-of-fire delay.
				if (canFire) {
					isDown = true;
					canFire = false;
					Constants.IsFirstBulletFired = true;
					Invoke ("CrowdPanic", 2.0f);
				PoolHandler.Instance.spawnShell(shellTransform.position);
					StartCoroutine (enableFireWRTRateOfFire (rateOfFire));
					Constants.Bullet_Fired++;

				if (currentMuzzle != null)
					StartCoroutine(animateMuzzle());

					if (currentGunSound && currentGunSound.GetComponent<AudioSource>())
						currentGunSound.GetComponent<AudioSource>().Play();
					if (SoundManager.GetInstance())
					SoundManager.GetInstance().StopSound(SoundManager.Sound.MENU_BG);
					if (SoundManager.GetInstance())
					SoundManager.GetInstance().Play(SoundManager.Sound.BG_MUSIC2);
					// Shows the bullets left: capacity 5 after 1 shot gives 4.
					gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired).ToString();
					bulletsFired++;
					if (!isZoomed)
						_SniperAnimator.SetTrigger("Fire");
				// Writes the shared hit field. hit.transform is the hit rigidbody's transform when
				// there is one, so a Head collider on a child can still reach the enemy's
				// EnemyScript.
				if (Physics.Raycast (bulletCastPoint.position, base.transform.forward, out hit)) {
					TransForBlood = hit.collider.transform;
					if (hit.collider.gameObject.name.Equals("Head")) {
						if(hit.transform.GetComponent<EnemyScript>()){
								hit.transform.GetComponent<EnemyScript>().SetIsHeadShot(true);
						}
					} else {
						if (hit.transform.GetComponent<EnemyScript>())
						{
								hit.transform.GetComponent<EnemyScript>().SetIsHeadShot(false);
						}
					}

					// Subtracting from the x euler angle pitches the camera up, for example from
					// 10 to 9.6, and the tween then returns it over recoilTime.
					if (isZoomed && !KillshotPlaying)
					{
						float previousX = base.transform.rotation.eulerAngles.x;
						float previousY = base.transform.rotation.eulerAngles.y;
						base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x- recoilThreshold, base.transform.rotation.eulerAngles.y, base.transform.rotation.eulerAngles.z);
						LeanTween.rotate(this.gameObject, new Vector3(previousX,previousY,base.transform.rotation.eulerAngles.z), recoilTime)
						.setEase(LeanTweenType.easeOutSine);
					}


					if (hit.collider.gameObject.tag.Equals("TutorialEnemy") && LMC.g_enemyUnitsRemaining < 2)
					{
						Invoke("ShowDelayedHeadShotText", 1);
					}
					// Headshot text timing: with the last enemy, it appears after 1 second, or 4
					// seconds for sticky shots. Otherwise it appears at once, or after 1 second
					// for sticky shots.
					if (hit.collider.gameObject.name.Equals("Head") && LMC.g_enemyUnitsRemaining >= 1) {
						if (LMC.g_enemyUnitsRemaining == 1)
						{
							if (!isSticky)
							{
								Invoke("ShowDelayedHeadShotText", 1);
							}
							else
							{
								Invoke("ShowDelayedHeadShotText", 4);
							}
						}
						else
						{
							if (!isSticky)
							{
								Constants.HeadShots++;
								hud.ShowHeadShot();
							}
							else
							{
								Invoke("ShowDelayedHeadShotText", 1);
							}
						}
						// Head hits assume an EnemyScript on hit.transform and deal double damage,
						// for example 100 for a gun damage of 50.
						EnemyScript enemyScript=	hit.transform.GetComponent<EnemyScript> ();
						enemyScript.setColoredExplosionPosition (hit.point);
						if (enemyScript.isCivilian) {
							Constants.IsKilledByPlayer = true;
						}
						// If setDamage returns true for a soldier that is neither a civilian nor a
						// vehicle, PlayKillShot decides between the finishing kill shot and plain
						// hit effects.
						if (enemyScript.setDamage (mBulletDamage*2, bulletCastPoint.position, isSticky)) {
							
							if (enemyScript.isSoldier && !enemyScript.isCivilian && !enemyScript.isVehical) {
								if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
								PlayKillShot (hit,enemyScript, isSticky);
							}
						}else {
							// Otherwise, non-vehicle targets get hit effects: a sticky light and
							// explosion plus an electric effect for robots, or a blood splat,
							// which animateBloodSplat shows only for soldiers.
							if(!enemyScript.isVehical){
							if(enemyScript.isRobotEnemy)
							{
								if(isSticky)
								{
									GameObject stickyBullet = GameObject.Instantiate(_bulletType.StickbulletLight, 
								                                                 new Vector3(hit.point.x,hit.point.y,hit.point.z),
								                                                 Quaternion.identity);
									stickyBullet.transform.parent=enemyScript.transform;
									GameObject.Destroy(stickyBullet,2f);
									StartCoroutine(StickyBulletExplosion(new Vector3(hit.point.x,hit.point.y,hit.point.z),enemyScript));
								}
								GameObject electric=PoolHandler.Instance.CreateElectricEffect(Vector3.zero);
								electric.transform.parent=enemyScript.gameObject.GetComponentInChildren<DummyScript>().transform;
								electric.transform.localPosition=Vector3.zero;
								electric.gameObject.SetActive(true);
								GameObject.Destroy(electric,2f);
							}else{
									animateBloodSplat(hit.point, enemyScript.isSoldier);
								}
							}
						}
						// Spawns at the enemy's transform, not the hit point, and only while
						// enemies remain.
						if (LMC.g_enemyUnitsRemaining > 0 && bloodHitEffect)
							Instantiate(bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);

					}
					// A head hit while enemies remain has taken the head damage above, so it does
					// not take this body damage as well.
					else if ( hit.transform && hit.transform.tag.Equals("enemy")) {
						EnemyScript enemyScript=	hit.transform.GetComponent<EnemyScript> ();
					enemyScript.setColoredExplosionPosition (hit.point);
					if (enemyScript.isCivilian) {
						Constants.IsKilledByPlayer = true;
					}
					// Body hits use the gun's base damage.
					if (enemyScript.setDamage (mBulletDamage, bulletCastPoint.position, isSticky)) {
						if (enemyScript.isSoldier && !enemyScript.isCivilian && !enemyScript.isVehical) {
							PlayKillShot (hit,enemyScript, isSticky);
							if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
						} else if (enemyScript.isVehical) {
							Instantiate(PoolHandler.Instance.bulletExplode,hit.point-Vector3.up*5,PoolHandler.Instance.bulletExplode.transform.rotation);
						}
					} else {

						if( !enemyScript.isVehical){
							if(isSticky)
							{
								GameObject stickyBullet = GameObject.Instantiate(_bulletType.StickbulletLight, 
							                                                 new Vector3(hit.point.x,hit.point.y,hit.point.z),
							                                                 Quaternion.identity);
								stickyBullet.transform.parent=enemyScript.transform;
								GameObject.Destroy(stickyBullet,2f);
								StartCoroutine(StickyBulletExplosion(new Vector3(hit.point.x,hit.point.y,hit.point.z),enemyScript));
							}
							if(enemyScript.isRobotEnemy)
							{
								GameObject electric=PoolHandler.Instance.CreateElectricEffect(Vector3.zero);
								electric.transform.parent=enemyScript.gameObject.GetComponentInChildren<DummyScript>().transform;
								electric.transform.localPosition=Vector3.zero;
								electric.gameObject.SetActive(true);
								GameObject.Destroy(electric,2f);
							}else{
								animateBloodSplat(hit.point, enemyScript.isSoldier);
							}
						}
						else if(enemyScript.isVehical){
								Instantiate(PoolHandler.Instance.bulletHit,hit.point,Quaternion.identity);
						}

					}
					if (LMC.g_enemyUnitsRemaining > 0 && bloodHitEffect)
						Instantiate(bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);
					}
				}
				}
		} else {

			// The empty clip starts a reload once; the loading flag blocks repeats while fire is
			// held. The reload sound is invoked after 1.5 seconds. If zoomed, zoom closes, and
			// ZoomBack reopens it when the reload ends.
			if (!loading) {
				StartCoroutine (drawNow ());
				StartCoroutine ("reloadBullets");
				
				Invoke ("playReloadSound", 1.5F);
				if(isZoomed)
				{
					ToggleZoom();
					ZoomBack = true;
				}
			
			}
		}
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()
		   || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() 
		   || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() 
		   || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial()
		   )
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + Constants.Selected_Level.ToString () + ":Tutorial:Fire");
		}
	}

		public void showGuns()
	{
		Guns.SetActive (true);
	}
		/// <summary>
		/// Only soldiers show a blood splat; other targets get no effect here.
		/// </summary>
		private void animateBloodSplat(Vector3 pos, bool isSoldier){
			if(isSoldier)
			PoolHandler.Instance.showSplat(pos);
    }
		private IEnumerator disableBloodSplat(){
			yield return new WaitForSeconds (BLOODSPLAT_DISABLE_TIME);
			BloodSplat.SetActive (false);
		}
		public void disableFireControl(){
			canFire = false;
		}
		public void enableFireControl(){
			canFire = true;
		}
		/// <summary>
		/// Maps gun ids 1 to 4 to their preference rates. Any other id returns -1.
		/// </summary>
		public int getAirgunRate(int id){
			if (id == 1) {
				return PreferenceManager.getAirGunRate1 ();
			}else if(id==2){
				return PreferenceManager.getAirGunRate2 ();
			}else if(id==3){
				return PreferenceManager.getAirGunRate3 ();
			}else if(id==4){
				return PreferenceManager.getAirGunRate4 ();
			}
			return -1;
		}
		public void resetRotations(){
			rotationX = rotationY = 0;
		}
		/// <summary>
		/// Gun ids count from 1, and each gun has two sounds. Gun 3, for example, uses gunSounds[4]
		/// and gunSounds[5].
		/// </summary>
		public void setSound(int selectedGun){
			selectedGun--;
			cg1Sound = gunSounds [(selectedGun) * 2];
			cg2Sound = gunSounds [(selectedGun) * 2+1];
		}
	
	/// <summary>
	/// With no enemies left, it ends the mission and leaves zoom. StopAllCoroutines stops the
	/// fire-rate, aim-warning and slow-motion coroutines, and time is reset to normal before the
	/// kill shot starts and the HUD hides. Otherwise it plays the sticky, electric or blood effect
	/// at the shared hit field's point. That point is the same raycast when OnTap is the caller.
	/// </summary>
	public void PlayKillShot(RaycastHit pos, EnemyScript enemy, bool isSticky = false)
	{
        if (LMC.g_enemyUnitsRemaining < 1)
        {
            Constants.missionEnded = true;
			if(isZoomed)
			{
				ToggleZoom();
				isPlayZoomedAnimation = true;
			}
			
            StopAllCoroutines();
			// Chained assignment: both timeScale and SloMoScale become 1, which cancels any slow
			// motion.
			Time.timeScale = SloMoScale = 1;
			
			stickmanModel.gameObject.SetActive(true);
			this.enemy = enemy;
			missionEndTime = Time.time;
			PosForKillShot = pos;
			killShotTrigger();
			hud.hudItems.SetActive(false);
        }
        else
        {
            if (!isZoomed)
                _SniperAnimator.SetTrigger("Fire");
            if (isSticky)
            {
                GameObject stickyBullet = GameObject.Instantiate(_bulletType.StickbulletLight,
                                                     new Vector3(hit.point.x,hit.point.y,hit.point.z),
                                                     Quaternion.identity);
                stickyBullet.transform.parent = enemy.transform;
                GameObject.Destroy(stickyBullet,2f);
				StartCoroutine(StickyBulletExplosion(new Vector3(hit.point.x,hit.point.y,hit.point.z),enemy));
            }
            else if (enemy.isRobotEnemy)
            {
                GameObject electric = PoolHandler.Instance.CreateElectricEffect(hit.point);
                electric.transform.parent = enemy.gameObject.GetComponentInChildren<DummyScript>().transform;
                electric.transform.localPosition = Vector3.zero;
                electric.gameObject.SetActive(true);
                GameObject.Destroy(electric, 2f);
            }
            else
            {
                
                BloodSplatScript splat = PoolHandler.Instance.CreateSplat(hit.point);
                splat.transform.parent = enemy.transform;
                splat.gameObject.SetActive(true);
                splat.playSplat();
            }
        }
    }

	void killShotTrigger(){
		StartCoroutine(killShot(PosForKillShot,false));
	}
	/// <summary>
	/// For example, a start at 2.0 seconds and an end at 12.5 seconds gives 10.5. The end time is
	/// only set when the kill shot begins.
	/// </summary>
	public float getMissionCompleteTime()
	{
		return missionEndTime - missionStartTime;
	}

	public int getTotalBulletsFired(){
		return bulletsFired;
	}

	
	/// <summary>
	/// Explodes the light 1.8 seconds after the hit. That is before the 2-second Destroy on the
	/// sticky light that was attached to the enemy.
	/// </summary>
	IEnumerator StickyBulletExplosion(Vector3 _position,EnemyScript enemy){
		yield return new WaitForSeconds(1.8f);
		enemy.GetComponentInChildren<StickyBulletLight>().explode();
	}
		/// <summary>
		/// Hands the view to the KillShotCamera animation, since this camera is disabled, under a
		/// timeScale of 0.2. DontPause stays set until the end of the sequence. killShotBullet
		/// flies to 0.1 units above the hit point on unscaled time. Once it is within 0.1 units,
		/// time drops to 0.01, and the 0.01 scaled-second wait there lasts about one real second.
		/// The hit sound and camera shake follow, then time returns to 1 and the enemy plays its
		/// death animation.
		/// </summary>
		IEnumerator killShot(RaycastHit hit, bool isSticky = false)
		{
		Constants.KillShotActive = true;
		GameObject maincamera =  GameObject.FindGameObjectWithTag("MainCamera");
		maincamera.GetComponent<Camera>().farClipPlane = 1;
		maincamera.GetComponent<Camera>().nearClipPlane = 0.3f;
        KillshotPlaying = true;
			isMovementDisabled = true;
			

			#region disable all tutorials if killshot playing
	
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			FindObjectOfType<Sniper3DGameplayTutorialManager> ().DisableAll ();
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
			}
			#endregion
			if(SoundManager.GetInstance())
				SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);	

			Sniper3DCannonEmitPoint cannonEmission = this.GetComponentInChildren<Sniper3DCannonEmitPoint>();
			cannonEmission.SetCannonEmitPoint();

        Constants.DontPause = true;
        Time.timeScale = 0.2f;
        Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
        Vector3 origPos = killShotBullet.transform.position;
        GetComponent<Camera>().enabled = false;
        killShotBullet.SetActive(true);
        if (!isSticky)
        {
            if (isPlayZoomedAnimation == false)
            {

                KillShotCamera.Play(KillShotAnimations[2]);
            }
            else
            {
                KillShotCamera.Play(KillShotAnimations[2]);
            }
        }

        Transform fireBurst = killShotBullet.transform.Find("Fire Burst");
        // Detaching the burst effect leaves it at the muzzle while the bullet moves.
        fireBurst.parent = killShotBullet.transform.parent;
            yield return new WaitForSeconds(0.02f);
        LeanTween.move(killShotBullet, pos, 3f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
        yield return new WaitForSeconds(0.002f);
        Vector3 initialEulers = enemy.transform.rotation.eulerAngles;
        float OneThirdDistance = Vector3.Distance(killShotBullet.transform.position, pos) / 3;
		while (Vector3.Distance(killShotBullet.transform.position,pos)> 0.1f) 
		{
			yield return null;
		}
		LeanTween.cancel(killShotBullet);
        LeanTween.move(killShotBullet, pos, 4f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
        #region change time scale
        Time.timeScale = 0.01f;
		yield return new WaitForSeconds(0.01f);
		BulletHitSound.Play();
		KillShotCamera.GetComponentInChildren<CameraShake>().enabled = true;
		LeanTween.cancel(killShotBullet);

		Time.timeScale = 1;
        QualitySettings.shadowDistance = 6;

        #endregion

        enemy.playDeathAnimation();

        KillshotEnded = true;
        if (bloodHitEffect)
        {
            Instantiate(bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);
        }
        StartCoroutine("followBody");
		killshotShell.gameObject.GetComponent<Renderer> ().enabled = false;
		if(SoundManager.GetInstance())
		SoundManager.GetInstance ().Play (SoundManager.Sound.COMPLETE);
			yield return new WaitForSeconds(0.1f);
			Time.timeScale = 1;
			Constants.DontPause = false;	
    }
	void disableTutorialsForKillShot(){
		
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
			}
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
			}
	}
	
	/// <summary>
	/// Moves the DummyScript helper up one level so its LookAt no longer inherits this camera's
	/// rotation. After 1 second, it turns KillShotCamera toward the helper's rotation each frame.
	/// It stops when the euler angles are within 3 degrees or the camera comes within 1 unit of the
	/// enemy's DummyScript.
	/// </summary>
	IEnumerator followBody(){
		dummy=GetComponentInChildren<DummyScript>();
		dummy.transform.parent=dummy.transform.parent.parent;
		yield return new WaitForSeconds (1f);
        dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
        Vector3 dumyScrptOnEnemy = enemy.GetComponentInChildren<DummyScript>().transform.position;
        while (Vector3.Distance(KillShotCamera.transform.rotation.eulerAngles, dummy.transform.rotation.eulerAngles) > 3f
               && Vector3.Distance(KillShotCamera.transform.position, dumyScrptOnEnemy) > 1f)
        {
            dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
            KillShotCamera.transform.rotation = Quaternion.Lerp(KillShotCamera.transform.rotation, dummy.transform.rotation,
            Time.deltaTime * 2);
            yield return new WaitForEndOfFrame();
        }



        yield return new WaitForSeconds(0.5f);
	}
	/// <summary>
	/// Targets the first BoxCollider found in the given object's children.
	/// </summary>
	public void LookAtEnemy(GameObject go){
		enemytoLook = go.GetComponentInChildren<BoxCollider>().gameObject;
		StartCoroutine("LookAtEnemyCoRoutine");
	}
	/// <summary>
	/// Uses the EmptyScript helper, detached from this transform, as a look target. It rotates this
	/// transform toward the target and slides its local x toward 0.44. It stops within 0.5 degrees
	/// of euler difference, or when the target is deactivated.
	/// </summary>
	IEnumerator LookAtEnemyCoRoutine(){
		es = GetComponentInChildren<EmptyScript> ();
		es.transform.parent = es.transform.parent.parent;
		es.transform.LookAt (enemytoLook.transform.position);
		while (Vector3.Distance(transform.rotation.eulerAngles,es.transform.rotation.eulerAngles)>0.5f && enemytoLook.activeInHierarchy) {
			transform.rotation = Quaternion.Lerp (transform.rotation, es.transform.rotation,Time.deltaTime*3);
			transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(0.44f,transform.localPosition.y,transform.localPosition.z),
		                                       Time.deltaTime*3);
			es.transform.LookAt (enemytoLook.transform.position);
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
	}
	void killShotAnimFinish(){
		waiting = false;
		}

	/// <summary>
	/// Starts play from the begin screen. It logs the mission or boss start and draws the gun. When
	/// DoubleFoldBegin is set, it shows the mission details dialog and returns before the tutorial
	/// and HUD setup. Otherwise it forces the tutorial step for the current tutorial level, enables
	/// movement and shows the HUD.
	/// </summary>
	public void OnBeginPressed()
	{
		beginScreen.SetActive(false);
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Details:Start");
            Debug.Log("Mission" + Constants.Selected_Level.ToString() + ":Details:Start");
        }
		
		
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("NewBoss" + ":Mission" + Constants.Boss_Selected_Level.ToString() + ":Details:Start");	
            Debug.Log("NewBoss" + ":Mission" + Constants.Boss_Selected_Level.ToString() + ":Details:Start");
        }
		_SniperAnimator.SetTrigger("DrawGun");
		if (Constants.DoubleFoldBegin)
		{
			promoPanel.gameObject.SetActive(false);
			Constants.DoubleFoldBegin = false;
			FindObjectOfType<HudScript>().ShowMissionDetailDialog(true);
			return;
		}

		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceDrag();
			}
		else if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
			}
		else if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
		}
		Constants.BeginPressed = false;
		Constants.BeginPressed = true;
		isMovementDisabled = false;
		beginScreen.SetActive(false);
		if (hud == null) {
			hud = GameObject.FindGameObjectWithTag ("Hud").GetComponent <HudScript> ();
		}
		hud.hudItems.SetActive (true);
		hud.gameItems.SetActive (true);
		hud.updateHUD ();

			Constants.AppendIfContainsAndLog (ref Constants.EventTutorialString, ":Begin", "Welcome");
			Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Begin", ":Play");
			Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":PlayArea", ":Play");
		if (Constants.LevelType != null) {
			// For example, a LevelType of "Missions" on Selected_Level 3 logs
			// "Missions:Mission2:Begin". A LevelType of "Survival" gives "Survival:Mission:Begin".
			string s = string.Format ("{0}:Mission{1}:Begin", Constants.LevelType, !Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? (Constants.Selected_Level - 1).ToString() : string.Empty);
			Constants.LogGAEvent (s);
		}

		}
		void enableSniperShootMode()
	{
		//enable the animation to shoot again with the selected gun
		_SniperAnimator.SetTrigger("DrawGun");
		//call the reload sound
		Invoke("playReloadSound",1.5f);
	}

		public void OnBeginPressedOld()
		{
		}

		/// <summary>
		/// These eight ids also fall in the delayed sniper reload-sound ranges of playReloadSound.
		/// </summary>
		public bool isSpecialGun(int gunId){
			return gunId==8 || gunId==9 || gunId==10 || gunId==11 || gunId==20 || gunId==21 || gunId==22 || gunId==23;
		}

		/// <summary>
		/// CurrentGun counts from 1, so gunSounds needs at least CurrentGun entries.
		/// </summary>
		private void loadGunSound()
		{
			currentGunSound = gunSounds[CurrentGun-1].gameObject;
		}

		/// <summary>
		/// The forward vector is flattened but not normalised, so the push weakens as aim steepens.
		/// At a 60 degree pitch the horizontal length is 0.5, which gives an impulse of 50. A
		/// jointed part takes the force directly; otherwise the ragdoll's first Rigidbody does.
		/// </summary>
		public void PerformRaycast(GameObject ragDoll)
		{
			if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
			{
				Vector3 forwardDirection = transform.forward;
				forwardDirection = new Vector3(forwardDirection.x, 0.0f, forwardDirection.z);
				if (hit.collider.gameObject.GetComponent<CharacterJoint>())
				{
					hit.rigidbody.AddForce(forwardDirection * 100, ForceMode.Impulse);
				}
				else if (ragDoll && ragDoll.GetComponentInChildren<Rigidbody>())
				{
					ragDoll.GetComponentInChildren<Rigidbody>().AddForce(forwardDirection * 100, ForceMode.Impulse);
				}
			}
		}
		/// <summary>
		/// The sniper animator switches to unscaled time so it keeps normal speed while time runs
		/// at 0.1. After tutorial 3, ConsumeSloMo ends slow motion. Otherwise only the sound stops:
		/// Invoke counts scaled time, so at 0.1 the sound stops after about 20 real seconds.
		/// </summary>
		public void StartSloMo()
		{
			_SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
			Time.timeScale = 0.1f;
			SloMoScale = 15;

			if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
			{
				StartCoroutine("ConsumeSloMo");
			}
			else
			{
				SloMoSound.pitch = 0.3f;
				SloMoSound.Play();
				Invoke("PauseSloMoSound", 2);
			}
			
		}

		void PauseSloMoSound()
		{
			SloMoSound.Stop();
		}
		/// <summary>
		/// The pitch rises by one fortieth of what the timer loses, so draining 15 takes it from
		/// 0.3 to about 0.675. The gun sound plays at half pitch until StopSloMo is called.
		/// </summary>
		IEnumerator ConsumeSloMo()
		{
            // change the pitch of shooting while in zoom slomo
            currentGunSound.GetComponent<AudioSource>().pitch = 0.5f;
			SloMoSound.pitch = 0.3f;
			SloMoSound.Play();
			float timer = SloMoTime;
			while (timer > 0)
			{
				SloMoSound.pitch+=(Time.deltaTime*SloMoScale)/40;
				timer -= Time.deltaTime * SloMoScale;
				yield return new WaitForEndOfFrame();
			}
			StopSloMo();
            currentGunSound.GetComponent<AudioSource>().pitch = 1f;
        }

		IEnumerator RefillSloMo()
		{
			float timer = 0;
			while (timer < SloMoRefillTime)
			{
				timer += Time.deltaTime*SloMoScale;
				yield return new WaitForEndOfFrame();
			}
			hud.AllowSloMo();
		}

		/// <summary>
		/// Restores normal time and animator timing, then starts the refill countdown before slow
		/// motion can be used again.
		/// </summary>
		public void StopSloMo()
		{
			_SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
			Time.timeScale = 1;
			SloMoScale = 1;
			StartCoroutine("RefillSloMo");
		}
		/// <summary>
		/// A manual reload. Unlike OnTap, it neither checks the loading flag nor closes zoom.
		/// </summary>
		public void reloadTheGun()
		{
			StartCoroutine(drawNow());
			StartCoroutine("reloadBullets");
		}
		public Vector2 GetDragAxis()
		{
			return new Vector2(dragX, dragY);
		}
	}
