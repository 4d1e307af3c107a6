/*
 * Forwards a pointer press to the linked ScrollRectScript, as a down or up button press depending
 * on isDownButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollButtonDownScript : MonoBehaviour, IPointerDownHandler
{
	[SerializeField]
	private bool isDownButton;

	[SerializeField]
	private ScrollRectScript scrollRectScript;

	public void OnPointerDown(PointerEventData eventData)
	{
		if(isDownButton)
		{
			scrollRectScript.ButtonDownIsPressed();
		}
		else
		{
			scrollRectScript.ButtonUpIsPressed();
		}
	}
}
