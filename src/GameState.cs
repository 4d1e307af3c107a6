/*
 * Bootstrap object that survives scene loads. Awake logs a splash event and schedules a weapons
 * request 0.1 s later. Start shows launch content after the first frame. A successful weapons
 * response loads the environment loader scene with Menu as its target. Update also maps Escape and
 * P to pausing or unpausing gameplay.
 */
using UnityEngine;
using System.Collections;
using MoPub;
using System;
using GooglePlayGames;
using Sniper3DConstants;
using Sniper3DConstantsAndroid;
using GoogleMobileAds.Api;
using GoogleMobileAds.Placement;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds;

public class GameState : MonoBehaviour {

    bool doneInit = false;
    bool shownOnce = false;
    const float INIT_TIME = 25f;

    void Awake() {
        Input.multiTouchEnabled = true;
        // Invoke resolves SwitchScene by this name at run time, so renaming the method means
        // changing the string too.
        Invoke ("SwitchScene", 0.1f);

        GooglePlayGames.OurUtils.Logger.DebugLogEnabled = true;

        if (!PreferenceManager.AdsRemoved)
        {
        }

        DontDestroyOnLoad(this.gameObject);

		Constants.EventFlowString2 = "SplashStart";
		Constants.LogGAEvent (Constants.EventFlowString2);
    }
		
    IEnumerator Start() {
        yield return new WaitForEndOfFrame();
        AdManager.ShowPHContent("game_launch");
    }

    void SwitchScene() {
        ServerCallHandler.GetWeapons (this, (code, msg) => {
            // Only a success code moves on; any other code leaves the game on this scene.
            if (code == ServerConstants.ResponceStatusCodes.Success) {
                this.WeaponsLoadedSuccess ();
                return;
            }
        });
    }

    void WeaponsLoadedSuccess() {
        SwitchScreenScript.Target = "Menu";
        UnityEngine.Application.LoadLevel ("EnvironmentLoader1");
    }

    void OnEnable() {
    }

    void OnDisable() {
        // Flushes PlayerPrefs to disk whenever this persistent object is disabled.
        PlayerPrefs.Save();
    }

    void onInterstitialFailedEvent() {
        Debug.Log("Mopub Failed to load interstitial.");
    }

    void onAdLoaded(object sender, EventArgs args) {
    }

    #region Pause on back key
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
        {
            // The guards run in order and each returns early: player moving, loading scene,
            // gameplay tutorial unfinished, and then within gameplay DontPause set or Begin not
            // yet pressed.
            if(Constants.isPlayerMoving){
                return;
            }
            if (Constants.Current_Scene == Constants.Android_Scene.LOADING) {
                return;
            }
            if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() ){
                return;
            }
            if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY) {
                if(Constants.DontPause || !Constants.BeginPressed){
                    return;
                }
                // Acts as a toggle: an unpaused game is paused and the HUD is told; a paused one
                // is handed to the HudScript's onPauseNo.
                if (!Methods.isPaused()) {
                    Methods.pauseGame();
                    Constants.getHud().onPause ();
                } else if (Methods.isPaused()) {
					UnityEngine.Object.FindObjectOfType<HudScript>().onPauseNo ();;
                }
            } else {
            }
        }
    }
    #endregion

}
