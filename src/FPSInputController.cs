using UnityEngine;

/// <summary>
/// The player's controls, reached from the HUD through GameManager: fire, reload and zoom go to
/// the gun in hand and the player's camera. Through the scope the view is ScopeFOV wide; the zoom
/// slider's knob narrows it down to ScopeFOV over the gun's zoom, as far as the knob's level says.
/// </summary>
public class FPSInputController : MonoBehaviour
{
	const float ScopeFOV = 40f;
	/// <summary>The camera script whose zoomLevel the zoom slider's knob sets: 1 at the bottom, 0 at the top.</summary>
	public MouseLook look;

	GunHanddle guns;
	FPSController fps;
	KillShotManager killShot;
	float defaultFOV;
	float knobLevel;

	void Awake()
	{
		guns = GetComponent<GunHanddle>();
		fps = GetComponent<FPSController>();
		killShot = GetComponent<KillShotManager>();
		defaultFOV = fps.FPSCamera.fieldOfView;
		knobLevel = look.zoomLevel;
	}

	/// <summary>
	/// The fire button. A shot that would kill the last enemy plays the kill shot, which fires the
	/// gun itself; any other shot fires at once and the HUD shows the clip and any headshot.
	/// </summary>
	public void Shoot()
	{
		if (killShot && !Constants.KillShotActive && killShot.WillEnemyDie())
		{
			killShot.playKillShot();
			return;
		}
		int headShots = Constants.HeadShots;
		guns.CurrentGun.Shoot();
		UpdateAmmo();
		if (Constants.HeadShots > headShots)
			GameManager.Instance.hudScript.ShowHeadShot();
	}

	public void Reload()
	{
		guns.CurrentGun.Reload();
		UpdateAmmo();
	}

	/// <summary>Follows the HUD's zoom toggle, which has already set Constants.isZoomed; zooming in goes to the knob's level.</summary>
	public void Zoom()
	{
		fps.FPSCamera.fieldOfView = Constants.isZoomed ? Mathf.Lerp(ScopeFOV / guns.CurrentGun.Zoom, ScopeFOV, look.zoomLevel) : defaultFOV;
	}

	/// <summary>The knob held and let go; the view follows the knob's level in Update.</summary>
	public void onZoomDown()
	{
	}

	public void onZoomUp()
	{
	}

	/// <summary>The fire button let go: a shot still queued in the gun's animator is dropped.</summary>
	public void goToIdle()
	{
		guns.CurrentGun.GetComponent<Animator>().ResetTrigger("Fire");
	}

	/// <summary>Once the knob moves, the zoomed view is between ScopeFOV over the gun's zoom (level 0) and ScopeFOV (level 1), as MouseLook has it.</summary>
	void Update()
	{
		if (Constants.isZoomed && look.zoomLevel != knobLevel)
			Zoom();
		knobLevel = look.zoomLevel;
	}

	void UpdateAmmo()
	{
		GameManager.Instance.hudScript.UpdateAmmo(guns.CurrentGun.Bullets, guns.CurrentGun.ClipSize);
	}
}
