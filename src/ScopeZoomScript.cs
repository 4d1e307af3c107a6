/*
 * Converts the zoom handle's local y position into look.zoomLevel and plays the zoom sound while
 * the level is changing. During specific tutorial levels it also forces the fire button once the
 * handle passes a threshold. UpdateZoomLevelStraight uses an inverted mapping and UpdateZoomLevel
 * a direct one. Both use topZRot as the divisor for the y position.
 */
using UnityEngine;
using Holoville.HOTween.Core.Easing;

public class ScopeZoomScript : MonoBehaviour
{
    public float lowZRot;
    public float lowPos;
    public float topZRot = 60.0f;
    private float topYPos = 100.0f;

    public float rotTol = 1.0f;


    public int TimesZoomed = 1;

    public MouseLook look;

    private float tempX;
    private float tempY;
    private float prevZoomLevel;
    public bool ZoomInLogged;

    public void ButtonUp() {
		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance ().StopSound (SoundManager.Sound.ZOOMIN);
		}
    }

    public void ButtonDown() {
		Constants.ZoomControllerPressed = true;
    }

    public void UpdateZoomLevelStraight() {


        prevZoomLevel = look.zoomLevel;

        // Inverted mapping: with topZRot 60, y = 0 gives 1, y = 30 gives 0.5 and y = 60 gives 0.
        look.zoomLevel = 1f - transform.localPosition.y / topZRot;

        // The sound plays only when the level moved more than 0.0005 since the last call, and it
        // pauses only when the level is exactly unchanged. Changes between those two leave the
        // sound as it was.
        if (SoundManager.GetInstance () && Mathf.Abs (prevZoomLevel - look.zoomLevel) > 0.0005f)
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMIN);
        } 
        else if (Mathf.Abs(prevZoomLevel - look.zoomLevel) == 0 && SoundManager.GetInstance())
        {
            SoundManager.GetInstance().ZoomIn.Pause();
        }

		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
        {
            // Reaching topZRot means a zoomLevel of 0 or less under this mapping. The button is
            // forced only if it is not already active.
            if (transform.localPosition.y >= topZRot && !FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
            }
        }
		else if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            // The slow-mo tutorial threshold is topZRot / 1.5, which is 40 by default, or a
            // zoomLevel below about 0.33.
            if (transform.localPosition.y > topZRot / 1.5f && !FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
            }
        }

	    if ((Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		|| (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
	    || (Constants.Selected_Level == 5 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial()))
	    {
		    // The event is logged only while ZoomInLogged is false, and this file never clears the
		    // flag. TimesZoomed numbers each logged event, and MouseLook.szs is pointed at this
		    // script.
		    if (!ZoomInLogged)
		    {
			    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Tutorial:Zoom2:" + TimesZoomed);
			    TimesZoomed++;
			    FindObjectOfType<MouseLook>().szs = this;
			    ZoomInLogged = true;
		    }
	    }

    }


    public void UpdateZoomLevel() {

	    prevZoomLevel = look.zoomLevel;

	    // Direct mapping: with topZRot 60, y = 30 gives 0.5.
	    look.zoomLevel = transform.localPosition.y / topZRot;

		if (SoundManager.GetInstance () && Mathf.Abs(prevZoomLevel - look.zoomLevel) > 0.0005f) {
			SoundManager.GetInstance ().Play (SoundManager.Sound.ZOOMIN);
		} else if ((prevZoomLevel - look.zoomLevel) == 0 && SoundManager.GetInstance ()) {
			SoundManager.GetInstance ().ZoomIn.Pause ();
		}

		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
        {
            // This checks the z euler rotation against topZRot / 2 (30 by default). It forces the
            // fire button without checking whether the button is already active.
            if (transform.localRotation.eulerAngles.z < topZRot / 2)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
            }
        }
	}
}
