/*
 * Runs a player slow-motion mode backed by a meter drawn in BreatherBar. StartSloMo, while
 * allowed, blocks further starts and sets the time scale to 0.1. Once gameplay tutorial 3 is done
 * it drains the meter through ConsumeSloMo; before that it only plays a brief sound. StopSloMo
 * acts only when Constants.SlomoPressed is set: it restores normal time and runs RefillSloMo,
 * which re-allows slow motion and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlowMotionManager : MonoBehaviour
{
	public Image BreatherBar;
	private Animator _SniperAnimator;

	/// <summary>
	/// Scales the meter's drain and refill speed: 0.1 time scale times 15 is 1.5 meter units per
	/// real second, so the 15-unit meter lasts 10 real seconds.
	/// </summary>
	public float SloMoScale = 1f;

	private float SloMoTime = 15f;
	private float SloMoRefillTime = 10f;

	private bool SloMo = true;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void StartSloMo ()
	{
		if (_SniperAnimator == null)
			_SniperAnimator = GameManager.Instance.fpsController.GetComponent<GunHanddle>().CurrentGun.GetComponent<Animator>();

		// Unscaled time keeps the gun's animations at normal speed while the game is slowed.
		_SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

		if (SloMo) {
			BlockSloMo ();
			Time.timeScale = 0.1f;
			SloMoScale = 15f;

			if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
				StartCoroutine ("ConsumeSloMo");
			} else {
				if (SoundManager.GetInstance ()) {
					SoundManager.GetInstance ().SlowMo.pitch = 0.3f;
					SoundManager.GetInstance().Play (SoundManager.Sound.SLOWMO);
				}
				// Invoke delays use scaled time: 2 × 0.1 = 0.2 scaled seconds, which is about 2
				// real seconds.
				Invoke ("PauseSloMoSound", 2f * Time.timeScale);
				
			}
		}
	}

	private void PauseSloMoSound() {
		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance().StopSound (SoundManager.Sound.SLOWMO);
		}
	}

	private IEnumerator ConsumeSloMo ()
	{
		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance().Play (SoundManager.Sound.SLOWMO);
		}
		float timer = SloMoTime;
		while (timer > 0) {
			if (SoundManager.GetInstance ())
				SoundManager.GetInstance ().SlowMo.pitch += (Time.deltaTime * SloMoScale) / 40;
			timer -= Time.deltaTime*SloMoScale;
			BreatherBar.fillAmount = (timer) / SloMoTime;
			yield return new WaitForEndOfFrame ();
		}
		StopSloMo ();
	}

	private IEnumerator RefillSloMo ()
	{
		float timer = 0;
		while (timer < SloMoRefillTime) {
			// At scale 1 and normal time, refilling 10 units takes about 10 seconds.
			timer += Time.deltaTime*SloMoScale;
			BreatherBar.fillAmount = timer / SloMoRefillTime;
			yield return new WaitForEndOfFrame ();
		}
		AllowSloMo ();
		Constants.SlomoPressed = false;
	}

	public void StopSloMo ()
	{
			if (Constants.SlomoPressed) {
				_SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
				Time.timeScale = 1f;
				SloMoScale = 1f;
				StartCoroutine ("RefillSloMo");
			}
	}

	public void BlockSloMo ()
	{
		SloMo = false;
	}

	public void AllowSloMo ()
	{
		SloMo = true;
	}
}
