using UnityEngine;

/// <summary>
/// The player's controls, reached from the HUD through GameManager: fire, reload and zoom go to
/// the gun in hand and the player's camera. Through the scope the view is ScopeFOV wide; holding
/// the zoom button narrows it down to ScopeFOV over the gun's zoom.
/// </summary>
public class FPSInputController : MonoBehaviour
{
	const float ScopeFOV = 40f;
	/// <summary>Degrees a second the view narrows while the zoom button is held.</summary>
	public float zoomSpeed = 20f;

	GunHanddle guns;
	FPSController fps;
	KillShotManager killShot;
	float defaultFOV;
	bool zoomingIn;

	void Awake()
	{
		guns = GetComponent<GunHanddle>();
		fps = GetComponent<FPSController>();
		killShot = GetComponent<KillShotManager>();
		defaultFOV = fps.FPSCamera.fieldOfView;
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

	/// <summary>Follows the HUD's zoom toggle, which has already set Constants.isZoomed.</summary>
	public void Zoom()
	{
		fps.FPSCamera.fieldOfView = Constants.isZoomed ? ScopeFOV : defaultFOV;
	}

	public void onZoomDown()
	{
		zoomingIn = true;
	}

	public void onZoomUp()
	{
		zoomingIn = false;
	}

	/// <summary>The fire button let go: a shot still queued in the gun's animator is dropped.</summary>
	public void goToIdle()
	{
		guns.CurrentGun.GetComponent<Animator>().ResetTrigger("Fire");
	}

	void Update()
	{
		if (zoomingIn && Constants.isZoomed)
			fps.FPSCamera.fieldOfView = Mathf.Max(ScopeFOV / guns.CurrentGun.Zoom, fps.FPSCamera.fieldOfView - zoomSpeed * Time.unscaledDeltaTime);
	}

	void UpdateAmmo()
	{
		GameManager.Instance.hudScript.UpdateAmmo(guns.CurrentGun.Bullets, guns.CurrentGun.ClipSize);
	}
}
