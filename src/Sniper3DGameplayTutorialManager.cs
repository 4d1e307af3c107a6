using UnityEngine;

/// <summary>
/// The gameplay tutorials' prompts on the HUD. Mission ZoomShootTutorialNum teaches drag, zoom and
/// fire, ZoomInShootTutorialNum the zoom slider, SlowMoTutorialNum slow motion. Forcing a step
/// shows that one prompt and hides the others; DisableAll releases them all.
/// </summary>
public class Sniper3DGameplayTutorialManager : MonoBehaviour
{
	public static int ZoomShootTutorialNum = 1;
	public static int ZoomInShootTutorialNum = 2;
	public static int SlowMoTutorialNum = 3;

	public GameObject FireButton, ZoomButton, DragPrompt, SlowMoButton, SquadButton, EnemyPointer;
	/// <summary>Set once slow motion has been pressed on the slow-motion tutorial.</summary>
	public bool TutorialIsSlowMoPressed;

	public void ForceFireButton()
	{
		force(FireButton);
	}

	public void ForceZoomButton()
	{
		force(ZoomButton);
	}

	public void ForceDrag()
	{
		force(DragPrompt);
	}

	public void ForceSlowMoButton()
	{
		force(SlowMoButton);
	}

	public void ForceSquadMemberChangeButton()
	{
		force(SquadButton);
	}

	/// <summary>Shows or hides the pointer that follows the enemy.</summary>
	public void followEnemy(bool follow)
	{
		EnemyPointer.SetActive(follow);
	}

	/// <summary>Slow motion was pressed: the tutorial goes back to zoom and fire.</summary>
	public void slowMo()
	{
		ReInforceZoom();
	}

	/// <summary>The next prompt for the present zoom.</summary>
	public void ReInforceZoom()
	{
		Prompt(Constants.isZoomed);
	}

	/// <summary>
	/// Not zoomed: zoom. Zoomed: fire, or on the slow-motion tutorial slow motion first, until it
	/// has been pressed.
	/// </summary>
	public void Prompt(bool zoomed)
	{
		if (!zoomed)
			ForceZoomButton();
		else if (Constants.Selected_Level == SlowMoTutorialNum && !TutorialIsSlowMoPressed)
			ForceSlowMoButton();
		else
			ForceFireButton();
	}

	public void DisableAll()
	{
		foreach (GameObject prompt in new[] { FireButton, ZoomButton, DragPrompt, SlowMoButton, SquadButton, EnemyPointer })
			if (prompt)
				prompt.SetActive(false);
	}

	void force(GameObject prompt)
	{
		DisableAll();
		prompt.SetActive(true);
	}
}
