using System.Collections;
using UnityEngine;

/// <summary>
/// The player's view: FPSmain turns to aim, FPSCamera (under it) looks along the crosshair and
/// GunView shows the gun in hand. Once the mission has begun, a one-finger drag turns the view;
/// each pixel turns it by the camera's field of view over the screen height, so the aim keeps
/// pace with the finger when zoomed. While the crosshair is on a civilian, the HUD warns.
/// </summary>
public class FPSController : MonoBehaviour
{
	public Camera FPSCamera;
	public GameObject FPSmain;
	public GameObject GunView;
	public float minimumY = -60f, maximumY = 60f;

	float yaw, pitch;

	/// <summary>Takes up the view's present angles, which others may have set while this was off.</summary>
	void OnEnable()
	{
		Vector3 angles = FPSmain.transform.localEulerAngles;
		yaw = angles.y;
		pitch = Mathf.DeltaAngle(0, angles.x);
	}

	/// <summary>Every 0.1 s the HUD's civilian warning shows whether the crosshair is on a civilian, as MouseLook's WarnCivilianAim does.</summary>
	IEnumerator Start()
	{
		while (true)
		{
			RaycastHit hit;
			EnemyScript aimed = Physics.Raycast(FPSCamera.transform.position, FPSCamera.transform.forward, out hit) ? hit.transform.GetComponentInParent<EnemyScript>() : null;
			GameManager.Instance.hudScript.ShowCivilianWarning(aimed && aimed.isCivilian);
			yield return new WaitForSeconds(0.1f);
		}
	}

	void Update()
	{
		if (!Constants.BeginPressed || Input.touchCount != 1 || Input.GetTouch(0).phase != TouchPhase.Moved)
			return;
		Vector2 drag = Input.GetTouch(0).deltaPosition;
		float degreesPerPixel = FPSCamera.fieldOfView / Screen.height;
		yaw += drag.x * degreesPerPixel;
		pitch = Mathf.Clamp(pitch - drag.y * degreesPerPixel, minimumY, maximumY);
		FPSmain.transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
	}

	/// <summary>Shows the gun (the argument is true when not zoomed) or hides it behind the scope.</summary>
	public void HideGun(bool show)
	{
		GunView.SetActive(show);
	}
}
