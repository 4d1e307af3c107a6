/*
 * Each frame it projects every tracked object to screen space. An object inside the screen and in
 * front of the camera moves the on-screen image onto it. Any other object moves the off-screen
 * image to its clamped position, 10 pixels in from the edge. Both images are shared, so each ends
 * the frame at the last object that used it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour
{
	public Image OnScreenSprite;
	public Image OffScreenSprite;

	public  List<GameObject> objects;
	public Vector3 objectPoolPos;

	Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0) * 0.5f;

	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < objects.Count; i++)
		{

		}
	}
	
	// Update is called once per frame
	void Update()
	{
		PlaceIndicators();
	}


	void PlaceIndicators()
	{
		foreach (GameObject obj in objects)
		{
			Vector3 pos = Camera.main.WorldToScreenPoint(obj.transform.position);
			if (pos.z > 0 && pos.x < Screen.width && pos.x > 0 && pos.y < Screen.height && pos.y > 0)//on screen
			{
				OnScreenSprite.rectTransform.position = pos;
			}
			else
			{
				PlaceOffscreen(pos);
			}
		}
	}
	void PlaceOffscreen(Vector3 screenpos)
	{
		float margin = 10;
		// Negating the projection of a point behind the camera puts the indicator on the side
		// where the object actually lies.
		if (screenpos.z < 0) //for objects behind the camera properly indicate position
			screenpos = -screenpos;
		float x = screenpos.x, y = screenpos.y;
		if (screenpos.x > Screen.width)
		{
			x = Screen.width - margin;
		}
		if (screenpos.x < 0)
		{
			x = margin;
		}
		if (screenpos.y > Screen.height)
		{
			y = Screen.height - margin;
		}
		if (screenpos.y < 0)
		{
			y = margin;
		}
		Debug.Log(screenpos.x + " " + screenpos.y);
		OffScreenSprite.rectTransform.position = new Vector3(x, y, 0);
	}
}
