using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the gameplay tutorial steps of a tutorial mission, until the mission's tutorial is done:
/// at Begin the first prompt, while aiming the drag step, and on each zoom the next prompt.
/// </summary>
public class TutorialActivator : MonoBehaviour
{
	public static TutorialActivator Instance;

	public Sniper3DGameplayTutorialManager TutorialManager;
	public KillShotManager killShotManager;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>Whether this mission still teaches a tutorial.</summary>
	bool onTutorial()
	{
		int level = Constants.Selected_Level;
		return level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()
			|| level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()
			|| level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3();
	}

	/// <summary>The first tutorial starts with the drag; the others with the zoom button.</summary>
	public void ActivateTutorialOnBegin()
	{
		if (!onTutorial())
			return;
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum)
			TutorialManager.ForceDrag();
		else
			TutorialManager.ForceZoomButton();
	}

	/// <summary>On the first tutorial, the drag step lasts until the crosshair is on an enemy.</summary>
	public void TUtorialAim()
	{
		if (onTutorial() && Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum)
			StartCoroutine(aimed());
	}

	IEnumerator aimed()
	{
		while (!killShotManager.isEnemyInAim())
			yield return new WaitForSeconds(0.1f);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughDragTutorial(true);
		TutorialManager.ForceZoomButton();
	}

	/// <summary>Called as the HUD toggles the zoom, before Constants.isZoomed changes.</summary>
	public void ActivateTutorialOnZoom()
	{
		if (onTutorial())
			TutorialManager.Prompt(!Constants.isZoomed);
	}

	/// <summary>The kill shot takes over: the pointer stops following the enemy.</summary>
	public void stopSlowMoEnemyRunning()
	{
		TutorialManager.followEnemy(false);
	}
}
