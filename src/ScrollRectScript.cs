using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a list one step per press of its arrow buttons (ScrollButtonDownScript).
/// </summary>
public class ScrollRectScript : MonoBehaviour
{
	public ScrollRect scrollRect;
	/// <summary>The share of the list moved per press.</summary>
	public float step = 0.2f;

	public void ButtonDownIsPressed()
	{
		scrollRect.verticalNormalizedPosition -= step;
	}

	public void ButtonUpIsPressed()
	{
		scrollRect.verticalNormalizedPosition += step;
	}
}
