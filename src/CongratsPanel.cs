using UnityEngine;

/// <summary>
/// The panel that congratulates the player on a gun just got (a special offer bought in the
/// mission window); it slides in on the position tween of its object.
/// </summary>
public class CongratsPanel : MonoBehaviour
{
	public void InAnimation()
	{
		GetComponent<AnimateTweenUsingPositionArray>().InAnimation();
	}

	/// <summary>The panel's OK button: it slides out.</summary>
	public void OutAnimation()
	{
		GetComponent<AnimateTweenUsingPositionArray>().OutAnimation();
	}
}
