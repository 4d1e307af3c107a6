/*
 * Draws an on-screen marker texture over a child transform of this enemy, clamped to the screen
 * area. Start waits one second, finds the child, sets the initialized flag and can start a
 * coroutine that pulses the marker size. OnGUI draws only after that flag is set, while game-state
 * flags allow it, and while enemy units remain.
 */
using UnityEngine;
using System.Collections;

public class EnemyIndicator1 : MonoBehaviour
{
	private const string PointerTargetTag = "PointerTargetTag";

	private Transform _PointerTarget;
	public Texture Indicator;
	public Vector2 TargetDimension;
	public Vector3 Offset;
	private bool is_Initialized;
	private DamageManager _dm;

	public float scaleChangeTime = 0.1f;
	public bool shouldScale;
	public Vector2 TargetToScale;
	public Vector2 TargetFromScale;


	/// <summary>
	/// Height of the vertical band the marker is clamped to, scaled from 375 at 800 px wide, so 750
	/// at 1600 px.
	/// </summary>
	private float Radial = 375.0f * Screen.width / 800.0f;
	private MouseLook _Cam;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);

		_Cam = FindObjectOfType<MouseLook> ();

		// Transform.Find searches direct children by this name; OnGUI reads the result every
		// frame.
		_PointerTarget = transform.Find (PointerTargetTag);

		is_Initialized = true;

		_dm = GetComponent<DamageManager> ();

		if (shouldScale) {

			StartCoroutine (changeScale ());

		}
	}

	void Update()
	{

	}

	IEnumerator changeScale()
	{

		// Grows TargetDimension by 2 per step up to TargetFromScale, then shrinks it to
		// TargetToScale. For example, width 20, from 30 and to 20 gives 22, 24 … 30 and then back
		// to 20, one step every scaleChangeTime.
		while (TargetDimension.x < TargetFromScale.x || TargetDimension.y < TargetFromScale.y) {

			if (TargetDimension.x < TargetFromScale.x) {
				TargetDimension.x += 2f;
			}

			if (TargetDimension.y < TargetFromScale.y) {
				TargetDimension.y += 2f;
			}

			yield return new WaitForSeconds (scaleChangeTime);
		}

		while (TargetDimension.x > TargetToScale.x || TargetDimension.y > TargetToScale.y) {

			if (TargetDimension.x > TargetToScale.x) {
				TargetDimension.x -= 2f;
			}

			if (TargetDimension.y > TargetToScale.y) {
				TargetDimension.y -= 2f;
			}

			yield return new WaitForSeconds (scaleChangeTime);
		}
			

		// A new run starts as each one ends, so the pulse repeats while the object lives.
		StartCoroutine (changeScale());
	}

	void OnGUI()
	{
		if (Constants.BeginPressed && is_Initialized && Camera.main != null && Indicator && !Constants.isGameOver && !Methods.isPausedVar && !Constants.LevelFail && !Constants.MenuFromPause)
		{
			if (LMC.g_enemyUnitsRemaining <= 0) {
				return;
			}

			Vector3 screenPos = Camera.main.WorldToScreenPoint(this._PointerTarget.transform.position);

			// GUI y runs downward while screen-point y runs upward, hence the flip before clamping
			// y to the Radial band; x stays 5 px inside the edges.
			Vector3 pos = new Vector3 (
				              Mathf.Clamp (screenPos.x, 5, Screen.width - 5),
				              Mathf.Clamp (Screen.height - screenPos.y, (Screen.height / 2f) - (Radial / 2), (Screen.height / 2f) + (Radial / 2)),
				              screenPos.z
			              );

			Vector2 toCentre = new Vector2(
				                   Screen.width / 2f - pos.x,
				                   Screen.height / 2f - pos.y
			                   );
			Rect markerRect;

			if (Screen.dpi != 0) {
				// Screen.width / 2 − toCentre.x is pos.x, so the rect is centred on pos; size
				// scales by dpi / 150, e.g. 40 at 300 dpi draws 80 px.
				markerRect = new Rect(
					Screen.width / 2f - toCentre.x - ((TargetDimension.x * Screen.dpi) / 150) / 2, 
					Screen.height / 2f - toCentre.y - ((TargetDimension.y * Screen.dpi) / 150) / 2, 
					((TargetDimension.x * Screen.dpi) / 150), 
					((TargetDimension.y * Screen.dpi) / 150));
			} else {
				markerRect = new Rect (Screen.width / 2f - toCentre.x - TargetDimension.x / 2, Screen.height / 2f - toCentre.y - TargetDimension.y / 2, TargetDimension.x, TargetDimension.y);
			}

			Debug.Log ("TargetDimension X: " + markerRect.x + " : TargetDimension Y: " + markerRect.y);	

			// A negative dot product means the target is behind the camera, so the marker is drawn
			// only within 90 degrees of the view direction.
			float facing = Vector3.Dot ((this._PointerTarget.transform.position - Camera.main.gameObject.transform.position).normalized, Camera.main.gameObject.transform.forward);

			if (facing >= 0.0)
				GUI.DrawTexture (markerRect, this.Indicator);
		}
	}
}
