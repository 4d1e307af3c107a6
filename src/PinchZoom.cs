using UnityEngine;

public class PinchZoom : MonoBehaviour 
{

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	private float initialZoom;

	private Camera camera;
	private bool canSwitchZoom=true;

	int lastPhaseHappened=0;

	float startTouchTime;
	float EndTouchTime;
	float TouchTime;

	int SCount;
	int MCount;
	int ECount;
	
	bool isSwipe;

	public Camera FPSCamera;

	public GameObject FPSmain;

	public FPSController FPScontroller;

	bool ZoomOn;
	private bool canZoomIn;

	void Start()
	{	
		camera = GetComponent<Camera>();
		initialZoom= camera.fieldOfView;
	}

	/// <summary>
	/// With one finger, a tap under 1 s that does not move toggles the scope. A tap in the outer
	/// quarters of the screen restores initialZoom. Any other tap aims at the touch and zooms in.
	/// With two fingers, a pinch adjusts the zoom, but only once a tap zoom-in has set canZoomIn.
	/// </summary>
	void Update()
	{
		if(Input.touchCount==1)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				// lastPhaseHappened stores the last handled phase (1 began, 2 moved, 3 ended, 4
				// stationary), so a phase that repeats across frames is handled only once.
				if(lastPhaseHappened!=1)
				{
					SCount++;

					startTouchTime=Time.realtimeSinceStartup;

					isSwipe=false;
					Debug.Log("XXCONTROLSXX:Inside Began");
				}
				lastPhaseHappened=1;
			}
			else if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				if(lastPhaseHappened !=2)
				{
					Debug.Log("XXCONTROLSXX:Inside IsSwipe");

					isSwipe=true;
				}
				lastPhaseHappened=2;

			}
			else if(Input.GetTouch(0).phase==TouchPhase.Stationary)
			{
				if(lastPhaseHappened !=4)
				{
					Debug.Log("XXCONTROLSXX:Inside Stationary");
				}
				lastPhaseHappened=4;
			}
			else if(Input.GetTouch(0).phase==TouchPhase.Ended)
			{
				if(lastPhaseHappened !=3)
				{
					ECount++;
					EndTouchTime=Time.realtimeSinceStartup;
					TouchTime=EndTouchTime-startTouchTime;
					
					// ZoomOn flips on every release, so each new tap picks the opposite branch
					// below.
					ZoomOn = !ZoomOn;
					Debug.Log("XXCONTROLSXX:Inside Ended:ZoomON:" +ZoomOn);
				}
				lastPhaseHappened=3;
			}


		
			if(SCount==ECount && ZoomOn && TouchTime<1)
			{
				if(Input.GetTouch(0).position.x/Screen.width < 0.25f || Input.GetTouch(0).position.x/Screen.width > 0.75f )
				{
					Debug.Log("XXCONTROLSXX:Inside ZoomOut:ZoomON:" +ZoomOn);

					if(isSwipe){}
				else
					{
						
						canZoomIn=false;
						camera.fieldOfView = initialZoom;
						Debug.Log("XXCONTROLSXX:Inside ZoomOut Else");

					}
					
				}
	
			}
			else if(SCount==ECount && TouchTime<1 && !ZoomOn)
			{
				Debug.Log("XXCONTROLSXX:Inside ZoomIn");



				if(isSwipe){}
				else
				{
					FPScontroller.gameObject.GetComponent<FPSController>().enabled=false;
					Vector3 hitPos=-Vector3.one;
		
					// A depth of 10 puts the aim point 10 units in front of FPSCamera, under the
					// finger.
					hitPos = FPSCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10f));			
					
					FPSmain.transform.LookAt(hitPos);
					FPScontroller.gameObject.GetComponent<FPSController>().enabled=true;
					canZoomIn=true;
					// Tap zoom narrows the field of view by 15 degrees, e.g. 60 becomes 45.
					camera.fieldOfView = initialZoom -15.0f ;
					Debug.Log("XXCONTROLSXX:Inside ZoomIn Else");
				}
			}

		}
		else if(canZoomIn &&Input.touchCount==2)
		{

			// Both fingers must be between 25% and 75% of the screen width.
			if(Input.GetTouch(0).position.x/Screen.width > 0.25f && Input.GetTouch(0).position.x/Screen.width < 0.75f && Input.GetTouch(1).position.x/Screen.width > 0.25f && Input.GetTouch(1).position.x/Screen.width < 0.75f ){
				Debug.Log("XXCONTROLSXX:Inside Pinch zoom");
				
				// If there are two touches on the device...

				// Store both touches.
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
				
				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
				
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
				
				// If the camera is orthographic...
				if (camera.orthographic)
				{
					// ... change the orthographic size based on the change in distance between the touches.
					camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
					
					// Make sure the orthographic size never drops below zero.
					camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
					
				}
				else
				{
					// Otherwise change the field of view based on the change in distance between the touches.
					camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;


				// Fingers moving apart make the change negative and narrow the view. The result is
				// clamped between the selected gun's GunZoom and the tap zoom-in value,
				// initialZoom - 15.
				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView,SingeltonBase<LoadGunData>.Instance.GunDataList[PreferenceManager.getSelectedGun()].GunZoom, initialZoom -15f);
					
				}
			}
			
		}
		
	}

	void EnableSwitchZoom()
	{
		canSwitchZoom=true;
	}

}
