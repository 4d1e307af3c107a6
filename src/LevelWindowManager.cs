/*
 * Runs the level-selection screen: tabs for normal, boss, assault and endless missions plus a
 * timed special-offer gun. Start brings the shared LevelInfoManager singleton up to date on boss
 * and endless unlocks, picks the opening tab, sizes the progress bars and, one frame later, reads
 * the running offer. Each tab handler hides all panels, sets the Constants flags and
 * SelectedLevelType, then calls AnimatePanelsOnScreenView, which slides the matching panel in and
 * refreshes it through UpdateLevelInfo and UpdateArrowButtons. Update runs the offer countdown and
 * starts a new offer when it ends; buying spends coins through the store script or starts an
 * in-app purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelWindowManager : MonoBehaviour
{
	public Sniper3dEpisodeInfo NormalLevelsInfo;
	public Sniper3dEpisodeInfo BossLevelInfo;
	public Sniper3dEpisodeInfo AssaultlevelInfo;

	public GameObject LevelsPanel;
	public GameObject EndlessPanel;

	public AnimateTweenUsingPositionArray   SpecialOfferPanel;
	public AnimateTweenUsingPositionArray   MissionsPanel;
	public AnimateTweenUsingPositionArray   LockedBossPanel;
	public AnimateTweenUsingPositionArray   LockedAssaultPanel;
	public AnimateTweenUsingPositionArray   LockedEndlessPanel;
	public AnimateTweenUsingPositionArray   EndlessPanelTween;

	public AnimateTweenUsingPositionArray   MissionsButtons;

	public Text MissionTitle;
	public Text MissionTarget;
	public Text MissionDescription;

	public Image PrevButton;
	public Image NextButton;

	public GameObject BossLockedButton;
	public GameObject EndlessLockedButton;

	public GameObject MissionsFillBar;
	public GameObject BossFillBar;
	
	public Text EnergyValue;
	public Text GoldValue;
	public Text XPValue;

	/// <summary>
	/// Indexed by tab: 0 missions, 1 boss, 2 endless, 3 special offer and 4 assault, matching the
	/// indices the click handlers pass; the entry for the open tab is hidden and the rest are
	/// shown.
	/// </summary>
	public GameObject[] DisabledButtons;
	/// <summary>
	/// Uses the same tab indices as DisabledButtons; only the entry for the open tab is active.
	/// </summary>
	public GameObject[] SelectedButtons;

	public GameObject menuScreenModel;
	public GameObject[] _3DModelsCameras;

	public GameObject RenderPlane;
	public GameObject bossOverlay;
	public GameObject EndlessOverlay;
	public GameObject StartButton;
	public GameObject BuyButton;
	public Text bossOverlayText;
	public Text EndlessOverlayText;

	public Text OriginalPriceText;
	public Text DiscountedPriceText;
	public Text DiscountText;
	public Text DiscountText1;
	public Text SpecialOfferTimer;

	//Special Offers Window
	public Text SniperName;
	public GameObject GunsParent;
	public GameObject[] GunsModels;

	public Sprite[] targetLevelImages;
	public Image targetImage;
	public GameObject missionUnSelected;

	public GameObject AssaultUnSelected;
	public GameObject missionSelected;

	public GameObject AssaultSelected;
	public GameObject bossUnSelected;
	public GameObject bossSelected;
	public GameObject bossLocked;
	public GameObject assaultLocked;
	private LevelInfoManager.LevelType selectedType = LevelInfoManager.LevelType.Missions;

	public AnimateTweenUsingPositionArray CongratsPanel;
	public GameObject[] RewardGuns;
	public Text RewardAmount;
	public Text RewardType;
	public Text GunBuyRewradDescription;
	public GameObject rewardIcon;
	SmartDiscountManager      discountManager;

	int LatestNormalLevel;
	private NewStoreScript storeScript;
	public MissionsScreenTutorialManager missionTutorialManager;
	public AnimateTweenUsingPositionArray RemoveAdsPanel;
	public AnimateTweenUsingPositionArray RemoveAdsPanelButton;
	public AnimateTweenUsingPositionArray RemoveAdsBarButton;
	private bool MissionTypeClicked;

	IEnumerator Start()
	{
		// Boss count from integer division: sniper level 12 gives 12 / 5 + 1 = 3 bosses, and level
		// 5 gives 2; below level 5 the stored count is left as it is.
		if (LevelInfoManager.Instance.UnlockedSniperLevel >= 5)
			LevelInfoManager.Instance.NumOfBossesUnlocked = LevelInfoManager.Instance.UnlockedSniperLevel / 5 + 1;
		SetupButtons ();
		// Runs before the unlock checks below, because SetLatestLevel may rewrite
		// UnlockedSniperLevel and those checks read it.
		SetLatestLevel ();

		// The boss threshold grows by five with the first unlock and each boss level after it:
		// with UnlockBossAt at 6 the first unlock comes at sniper level 6, boss level 2 at 11,
		// 3 at 16 and 4 at 21.
		if (LevelInfoManager.Instance.UnlockedSniperLevel >= LevelInfoManager.Instance.UnlockBossAt + 5 * (LevelInfoManager.Instance.UnlockedBossLevel - 1 + LevelInfoManager.Instance.UnlockBossFirstTime)) {
			// Setting UnlockBossFirstTime to 1 adds five to the threshold above, so the next boss
			// needs five more sniper levels; MissionTypeClicked keeps the fallback below from
			// replacing the boss tab with normal missions.
			if (LevelInfoManager.Instance.UnlockBossFirstTime == 0) {
				LevelInfoManager.Instance.UnlockBossFirstTime = 1;
				MissionTypeClicked = true;
				onBossMissionsClicked();
			} else {
				// Caps UnlockedBossLevel at 4, the same limit that UpdateArrowButtons puts on the
				// Next arrow for bosses.
				if (LevelInfoManager.Instance.UnlockedBossLevel + 1 <= 4) {
					LevelInfoManager.Instance.UnlockedBossLevel++;
				}
			}
		}

		// On the run where endless first unlocks, normal missions are opened even if the boss tab
		// was opened above; otherwise normal missions open only when no tab has been chosen yet.
		if (LevelInfoManager.Instance.UnlockedSniperLevel >= LevelInfoManager.Instance.UnlockEndlessAt && LevelInfoManager.Instance.UnlockEndlessFirstTime == 0) {
			LevelInfoManager.Instance.UnlockEndlessFirstTime = 1;
			onNormalMissionsClicked();
		} else {
			if (!MissionTypeClicked)
				onNormalMissionsClicked ();
		}

		// Normal progress over twenty levels: at sniper level 11 the bar scale is (11 - 1) / 20 =
		// 0.5, and at level 1 it is 0.
		MissionsFillBar.transform.localScale = new Vector3 ((LevelInfoManager.Instance.UnlockedSniperLevel - 1) / 20f, 1, 1);

		if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockBossAt) {
			BossFillBar.transform.localScale = new Vector3 (0,1, 1);
		} else {
			// Boss progress over four bosses: with two completed the scale is 2 / 4 = 0.5.
			BossFillBar.transform.localScale = new Vector3 (LevelInfoManager.Instance.BossLevelsCompleted / 4f, 1, 1);
		}

		discountManager = FindObjectOfType(typeof(SmartDiscountManager)) as SmartDiscountManager;
		storeScript = FindObjectOfType (typeof(NewStoreScript)) as NewStoreScript;

		// The code below runs after the first frame has finished rendering, so the offer data is
		// read one frame later than the setup above.
		yield return new WaitForEndOfFrame ();

		discountedGunData = SmartDiscountManager.Instance.RunningOfferObject;

		// With no gun to offer, the special-offer tab button (index 3) stops taking clicks and the
		// timer shows dashes.
		if (SmartDiscountManager.Instance.GunFound == 0) {
			DisabledButtons [3].GetComponent<Button> ().interactable = false;
			SpecialOfferTimer.text = "--:--";
		}

		// The remove-ads bar button appears only from sniper level 5 on, and only while ads are
		// still shown.
		if (!NORRELIATapdaqHandler.Instance.AreAdsRemoved && LevelInfoManager.Instance.UnlockedSniperLevel >= 5) {
			RemoveAdsBarButton.gameObject.SetActive (true);
		} else {
			RemoveAdsBarButton.gameObject.SetActive (false);
		}

		if (!NORRELIATapdaqHandler.Instance.AreAdsRemoved) {
			// At sniper levels 5, 9, 13 and 17 the full prompt replaces the bar button; cancelling
			// the prompt in onRemoveAdsCancel shows the bar button again.
			if (LevelInfoManager.Instance.UnlockedSniperLevel == 5 || LevelInfoManager.Instance.UnlockedSniperLevel == 9 
				|| LevelInfoManager.Instance.UnlockedSniperLevel == 13 || LevelInfoManager.Instance.UnlockedSniperLevel == 17) {
				RemoveAdsBarButton.gameObject.SetActive (false);
				showRemoveAdsPrompt ();
			}
		}
	}

	public void showRemoveAdsPrompt()
	{
		// The design event is logged even when ads are already removed; the panel moves only when
		// they are not.
		GAManager.Instance.LogDesignEvent ("RemoveAdsNew:DialougeShown");
		if (!NORRELIATapdaqHandler.Instance.AreAdsRemoved) {
				// Position 0 is the shown slot for the tweened panels in this class and position 1
				// the hidden one.
				RemoveAdsPanel.MoveToPostion (0, false, 1f);
		}
	}

	public void onRemoveAdsCancel()
	{
		GAManager.Instance.LogDesignEvent ("RemoveAdsNew:CancelPressed");

		if (RemoveAdsPanelButton && !NORRELIATapdaqHandler.Instance.AreAdsRemoved) {
			RemoveAdsBarButton.gameObject.SetActive (true);
		}
	}
	public void disableSpecialOffer()
	{
		// Index 3 is the special-offer tab in DisabledButtons.
		DisabledButtons [3].GetComponent<Button> ().interactable = false;
	}
	/// <summary>
	/// Holds the remaining offer time read in Update; it is overwritten every frame.
	/// </summary>
	System.TimeSpan ts;

	void Update()
	{
		// The countdown is read every frame, so the display and the end check below always use the
		// latest value.
		ts = SmartDiscountManager.Instance.RemainingOfferTime ();
		// With no gun to offer the timer keeps the dashes that Start set.
		if (SmartDiscountManager.Instance.GunFound != 0)
			SpecialOfferTimer.text = string.Format ("{0:00}:{1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes,ts.Seconds);
		// When the offer runs out, the ending gun is logged, a new discount is calculated and the
		// end time moves OfferDays into the future; the gun index is read again after the new
		// calculation for the start event.
		if (ts.TotalSeconds <= 0) {
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":Ended");
			SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
			SmartDiscountManager.Instance.OfferEndTime = DateTime.Now;
			// DateTime is immutable, so AddDays returns a new value that has to be assigned back;
			// the first assignment only sets the base time to now.
			SmartDiscountManager.Instance.OfferEndTime = SmartDiscountManager.Instance.OfferEndTime.AddDays (SmartDiscountManager.Instance.OfferDays);
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":Started");
		}
	}

	void SetupButtons()
	{
		// Each indicator is turned on or off from the current selection and unlock flags, so the
		// method can be called again after any tab change.
		missionSelected.SetActive (selectedType == LevelInfoManager.LevelType.Missions);
		bossSelected.SetActive (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss);
		bossLocked.SetActive (LevelInfoManager.Instance.IsBossUnlocked == false);
		AssaultSelected.SetActive(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission);
		assaultLocked.SetActive (LevelInfoManager.Instance.IsAssaultUnlocked == false);
	}

	public void onNormalMissionsClicked()
	{
		// Every tab handler begins by hiding all mission, endless and locked panels and the start
		// button, then shows only what its tab needs.
		ResetLockedPanels ();

		// Exactly one of the four Constants selection flags is set true by each tab handler.
		Constants.IsLevelSelected = true;
		Constants.IsBossLevelSelected = false;
		Constants.IsEndlessSelected = false;
		Constants.IsAssaultSelected = false;

		setDisabledButtons (0);
		setSelectedButton (0);
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Missions;

		foreach (GameObject g in _3DModelsCameras) {
			g.SetActive (false);
		}
		RenderPlane.SetActive (false);
		bossOverlay.SetActive (false);
		EndlessOverlay.SetActive (false);
		DisableSpecialOffersPanel ();
		AnimatePanelsOnScreenView ();
		// Invoke finds the method by its name string, so renaming OnStartButton stops the start
		// button from reappearing without any compile error.
		Invoke ("OnStartButton", 1.2f);
	}

	public void onAssaultMissionsClicked()
	{
		ResetLockedPanels ();

		Constants.IsLevelSelected = false;
		Constants.IsBossLevelSelected = false;
		Constants.IsEndlessSelected = false;
		Constants.IsAssaultSelected = true;

		// The assault tab uses index 4 in both button arrays.
		setDisabledButtons (4);
		setSelectedButton (4);
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.AssaultMission;
		SetupButtons ();
		Update3DModelCamera ();
		bossOverlay.SetActive (false);
		EndlessOverlay.SetActive (false);
		DisableSpecialOffersPanel ();
		AnimatePanelsOnScreenView ();
		Invoke ("OnStartButton", 1f);
	}

	public void onBossMissionsClicked()
	{
		ResetLockedPanels ();

		Constants.IsLevelSelected = false;
		Constants.IsBossLevelSelected = true;
		Constants.IsEndlessSelected = false;
		Constants.IsAssaultSelected = false;

		// The boss tab uses index 1; UpdateArrowButtons may later hide the start button and cancel
		// this pending Invoke when the selected boss is still locked.
		setDisabledButtons (1);
		setSelectedButton (1);
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
		SetupButtons ();
		Update3DModelCamera ();
		EndlessOverlay.SetActive (false);
		DisableSpecialOffersPanel ();
		AnimatePanelsOnScreenView ();

		Invoke ("OnStartButton", 1.2f);
	}

	public void Update3DModelCamera()
	{
	}
		
	public void onEndlessMissionsClicked()
	{
		ResetLockedPanels ();

		Constants.IsLevelSelected = false;
		Constants.IsBossLevelSelected = false;
		Constants.IsEndlessSelected = true;
		Constants.IsAssaultSelected = false;

		// The endless tab uses index 2 and leaves the 3D model cameras as they are.
		setDisabledButtons (2);
		setSelectedButton (2);
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Endless;
		RenderPlane.SetActive (false);
		bossOverlay.SetActive (false);
		EndlessOverlay.SetActive (false);
		DisableSpecialOffersPanel ();
		AnimatePanelsOnScreenView ();
		Invoke ("OnStartButton", 1f);
	}

	void OnStartButton()
	{
		// Called by the delayed Invoke calls in the tab handlers, after the panel slide has had
		// time to run.
		StartButton.SetActive (true);
	}

	public void OnBosslockedButton()
	{
		// Each locked-button handler slides out every panel except its own locked panel, which
		// slides in, and hides the start button.
		EndlessPanelTween.OutAnimation ();
		MissionsPanel.OutAnimation ();
		LockedBossPanel.InAnimation ();
		LockedEndlessPanel.OutAnimation ();
		LockedAssaultPanel.OutAnimation ();
		StartButton.SetActive (false);
	}

	public void OnAssaultlockedButton()
	{
		EndlessPanelTween.OutAnimation ();
		MissionsPanel.OutAnimation ();
		LockedBossPanel.OutAnimation ();
		LockedEndlessPanel.OutAnimation ();
		LockedAssaultPanel.InAnimation ();
		StartButton.SetActive (false);

	}

	public void OnEndlesslockedButton()
	{
		LockedBossPanel.OutAnimation ();
		LockedEndlessPanel.InAnimation ();
		LockedAssaultPanel.OutAnimation ();
		StartButton.SetActive (false);
		EndlessPanelTween.OutAnimation ();
		MissionsPanel.OutAnimation ();
	}

	public void ResetLockedPanels()
	{
		EndlessPanelTween.OutAnimation ();
		MissionsPanel.OutAnimation ();
		LockedBossPanel.OutAnimation ();
		LockedEndlessPanel.OutAnimation ();
		LockedAssaultPanel.OutAnimation ();
		StartButton.SetActive (false);
	}

	IEnumerator SetCanClick()
	{
		// Re-enables clicks one second after a guarded tap, so repeated taps within that second
		// are ignored.
		yield return new WaitForSeconds (1f);
		canclick = true;

	}
	/// <summary>
	/// Shared guard for onSpecialOffersClicked and GunSHopButton; it is cleared on a tap and set
	/// again by SetCanClick.
	/// </summary>
	bool canclick=true;
	/// <summary>
	/// Makes the one-time preference check in SetLatestLevel run at most once for each instance of
	/// this component.
	/// </summary>
	bool isFirstTime = true;

	public void onSpecialOffersClicked()
	{
		if (canclick) {
			canclick = false;

			StartCoroutine (SetCanClick());

			setDisabledButtons (3);
			setSelectedButton (3);
			// SpecialOffer as the selected type makes AnimatePanelsOnScreenView show the offer
			// panel and hide the missions and endless panels.
			LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.SpecialOffer;
			StartButton.SetActive (false);
			BuyButton.SetActive (true);

			discountedGunData = SmartDiscountManager.Instance.RunningOfferObject;

			// Only the model at the offer's gunModelIndex is shown; if that index is outside
			// GunsModels, every model is hidden and the price texts are not updated.
			for (int i = 0; i < GunsModels.Length; i++) {
				if (i == discountedGunData.gunModelIndex) {
					GunsModels [discountedGunData.gunModelIndex].gameObject.SetActive (true);
					UpdateSpecialOfferTextes (discountedGunData);
				} else {
					GunsModels [i].gameObject.SetActive (false);
				}
			}
			AnimatePanelsOnScreenView ();
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":LevelSelection:Show");
		}
	}

	public void DisableSpecialOffersPanel()
	{
		BuyButton.SetActive (false);
		// Moves the offer panel to its hidden position 1 and hides the buy button.
		SpecialOfferPanel.MoveToPostion (1,false,0);
	}

	public void onSpecialOfferBuyClicked()
	{
		// Enough coins buys the gun at once at the discounted price; otherwise the in-app purchase
		// named by the offer's inappString is started.
		if (Constants.getPlayerCoins () >= discountedGunData.DiscountedPrice) {

			storeScript.gunMoveCounter = discountedGunData.GunId;
			storeScript.DiscountedPrice = discountedGunData.DiscountedPrice;
			storeScript.OnBuyGun ();
			// The store's DiscountedPrice holds the offer price only during the OnBuyGun call and
			// is set back to -1 right after it.
			storeScript.DiscountedPrice = -1;
			if (FindObjectOfType<CongratsPanel> ()) {
				FindObjectOfType<CongratsPanel> ().InAnimation ();
			}

			// The reward model at the bought gun's index is turned on for the congrats panel.
			RewardGuns [discountedGunData.gunModelIndex].SetActive (true);
			storeScript.OnSelectGun ();
			onNormalMissionsClicked ();

			// After a purchase the offer rolls over the same way as in Update: counter advanced,
			// discount recalculated, end time set to now plus OfferDays.
			discountManager.LastIAPClaimed++;
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":Ended");
			SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
			SmartDiscountManager.Instance.OfferEndTime = DateTime.Now;
			SmartDiscountManager.Instance.OfferEndTime = SmartDiscountManager.Instance.OfferEndTime.AddDays (SmartDiscountManager.Instance.OfferDays);
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":Started");

			// If the recalculation found no gun to offer, the offer tab is disabled and the timer
			// shows dashes.
			if (SmartDiscountManager.Instance.GunFound == 0) {
				DisabledButtons [3].GetComponent<Button> ().interactable = false;
				SpecialOfferTimer.text = "--:--";
			}
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":BuyButton:GunPurchased");
		} else {
			GAManager.Instance.LogDesignEvent ("SpecialOffer:Gun"+SmartDiscountManager.Instance.RunningOfferObject.gunModelIndex+":BuyButton:IAPCalled");

			InAppHandler.Purchase_Gold(discountedGunData.inappString);
		}
	}

	public void GunSHopButton()
	{
		if (canclick) {
			canclick = false;
			
			StartCoroutine (SetCanClick ());
			
			BuyButton.SetActive (false);
		}
		// Returns to normal missions on every call, even when the one-second guard blocks the
		// buy-button change.
		onNormalMissionsClicked ();
	}

	public void onSpecialOfferConfirmation()
	{
		// Selects the gun and moves on to the next offer, but unlike the coin purchase it leaves
		// OfferEndTime unchanged.
		storeScript.OnSelectGun ();
		onNormalMissionsClicked ();

		discountManager.LastIAPClaimed++;
		SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
		if (SmartDiscountManager.Instance.GunFound == 0) {
			DisabledButtons [3].GetComponent<Button> ().interactable = false;
			SpecialOfferTimer.text = "--:--";
		}
	}

	/// <summary>
	/// The offer being shown; it is set in Start after the first frame and again whenever the offer
	/// tab opens, and read by the buy handler.
	/// </summary>
	SmartDiscountManager.DiscountedGunData discountedGunData;


    public void OnNextMission ()
	{
		switch (LevelInfoManager.Instance.SelectedLevelType) {
		case LevelInfoManager.LevelType.Missions:
			// Next is allowed while the selected level is below the number of levels in the first
			// episode, so with 20 levels the highest reachable level is 20.
			if (LevelInfoManager.Instance.SelectedSniperLevel < NormalLevelsInfo._EpisodeData [0]._LevelData.Length) {
				Constants.IsLevelSelected = true;
				LevelInfoManager.Instance.SelectedSniperLevel++;
				UpdateArrowButtons (); 
				UpdateLevelInfo (NormalLevelsInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
			}
			break;
		case LevelInfoManager.LevelType.Boss:
			if (LevelInfoManager.Instance.SelectedBossLevel < BossLevelInfo._EpisodeData [0]._LevelData.Length) {
				LevelInfoManager.Instance.SelectedBossLevel++;
				UpdateArrowButtons (); 
				UpdateLevelInfo (BossLevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera ();
			}
			break;
		case LevelInfoManager.LevelType.AssaultMission:
			if (LevelInfoManager.Instance.SelectedAssaultLevel < AssaultlevelInfo._EpisodeData [0]._LevelData.Length) {
				LevelInfoManager.Instance.SelectedAssaultLevel++;
				UpdateArrowButtons ();
				UpdateLevelInfo (AssaultlevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedAssaultLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera ();
			}
			break;
		}
	}

    public void OnPreviousMission ()
	{
		switch (LevelInfoManager.Instance.SelectedLevelType) {
		case LevelInfoManager.LevelType.Missions:
			// Previous is allowed down to level 1 for every level type.
			if (LevelInfoManager.Instance.SelectedSniperLevel > 1) {
				Constants.IsLevelSelected = true;
				LevelInfoManager.Instance.SelectedSniperLevel--;
				UpdateArrowButtons (); 
				UpdateLevelInfo (NormalLevelsInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
			}
			break;
		case LevelInfoManager.LevelType.Boss:
			if (LevelInfoManager.Instance.SelectedBossLevel > 1) {
				LevelInfoManager.Instance.SelectedBossLevel--;
				// The boss overlay is cleared first; UpdateArrowButtons then checks again whether
				// the newly selected boss is locked.
				bossOverlay.SetActive (false);
				UpdateArrowButtons (); 
				UpdateLevelInfo (BossLevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera ();
				StartButton.SetActive (true);
			}
			break;
		case LevelInfoManager.LevelType.AssaultMission:
			if (LevelInfoManager.Instance.SelectedAssaultLevel > 1) {
				LevelInfoManager.Instance.SelectedAssaultLevel--;
				UpdateArrowButtons (); 
				UpdateLevelInfo (AssaultlevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedAssaultLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera ();
			}
			break;
		}
	}

	public void SetLatestLevel()
	{
		// SetPreferenceForOldPlayers is a stored flag: while it is 0, the unlocked level is
		// replaced by PreferenceManager's latest level, and setting it to 1 keeps this from
		// happening again.
		if (isFirstTime) {
			if (LevelInfoManager.Instance.SetPreferenceForOldPlayers == 0) {
				if (LevelInfoManager.Instance.UnlockedSniperLevel != GetLatestLevel ())
					LevelInfoManager.Instance.UnlockedSniperLevel = GetLatestLevel ();
				LevelInfoManager.Instance.SetPreferenceForOldPlayers = 1;
			}
			isFirstTime = false;
		}
		// The missions list always opens at the highest unlocked level.
		LevelInfoManager.Instance.SelectedSniperLevel = LevelInfoManager.Instance.UnlockedSniperLevel;
	}

	public int GetLatestLevel ()
	{
		return PreferenceManager.getLatestLevel ();
	}

	public void UpdateLevelInfo (Sniper3DLevelInfo levelInfoObject, int LvlNum, Text TitleObj, Text TargetObj, Text DescObj)
	{
		// The level number is clamped to the range 1 to 20 before it is used as a 1-based index: 0
		// shows level 1 and 25 shows level 20.
		if (LvlNum <= 0)
			LvlNum = 1;
		if (LvlNum >= 20)
			LvlNum = 20;

		// The title shows the position over the total, for example 3/20 for the third of twenty
		// levels.
		TitleObj.text = LvlNum + "/" + levelInfoObject._LevelData.Length;
		TargetObj.text = levelInfoObject._LevelData [LvlNum - 1].Target; 

		DescObj.text = Constants.ResolveTextSize (levelInfoObject._LevelData [LvlNum - 1].Objective, 25);
		EnergyValue.text = levelInfoObject._LevelData [LvlNum - 1].EnergyCost.ToString ();
		GoldValue.text = levelInfoObject._LevelData [LvlNum - 1].CashCost.ToString (); 
		// The level's imageType enum value, cast to int, picks the sprite from targetLevelImages.
		targetImage.sprite = targetLevelImages [(int)levelInfoObject._LevelData [LvlNum - 1].imageType];
	}

	public void setDisabledButtons (int i)
	{
		// Only the disabled overlay for tab i is hidden; an index outside the array shows every
		// overlay.
		for (int j = 0; j < DisabledButtons.Length; j++) {
			if (j == i) {
				DisabledButtons [j].SetActive (false);
			} else
				DisabledButtons [j].SetActive (true);
		}
		// Below the unlock levels, the boss and endless overlays are hidden and their locked
		// buttons shown instead; this method never hides the locked buttons.
		if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockBossAt) {
			DisabledButtons [1].SetActive (false);
			BossLockedButton.SetActive (true);	
		}
		if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockEndlessAt) {
			DisabledButtons [2].SetActive (false);
			EndlessLockedButton.SetActive (true);	
		}
	}

	public void setSelectedButton (int i)
	{
		// Only entry i is active, so an index outside the array leaves no tab marked as selected.
		for (int j = 0; j < SelectedButtons.Length; j++) {
			if (j == i) {
				SelectedButtons [j].SetActive (true);
			} else
				SelectedButtons [j].SetActive (false);
		}
	}

	void UpdateArrowButtons ()
	{
		// Both arrows start enabled and are disabled only at the ends of the range for the current
		// level type.
		PrevButton.enabled = true;
		NextButton.enabled = true;

		if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
			if (LevelInfoManager.Instance.SelectedSniperLevel == 1)
				PrevButton.enabled = false;
			if (LevelInfoManager.Instance.SelectedSniperLevel == LevelInfoManager.Instance.UnlockedSniperLevel)
				NextButton.enabled = false;

		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
			if (LevelInfoManager.Instance.SelectedBossLevel == 1)
				PrevButton.enabled = false;
			
			// Four bosses at most: Next is disabled from boss 4 on.
			if (LevelInfoManager.Instance.SelectedBossLevel + 1 > 4)
				NextButton.enabled = false;
			

			// A boss counts as locked when it is the last unlocked one or when it is boss 4 and
			// the sniper level is still under 20.
			if (LevelInfoManager.Instance.SelectedBossLevel == LevelInfoManager.Instance.NumOfBossesUnlocked
				|| ((LevelInfoManager.Instance.SelectedBossLevel == 4) && (LevelInfoManager.Instance.UnlockedSniperLevel < 20))) {
				bossOverlay.SetActive (true);
				// The target scales with the unlocked boss count: with 3 bosses unlocked the text
				// asks for 15 sniper missions.
				bossOverlayText.text = "Play " + (5 * LevelInfoManager.Instance.NumOfBossesUnlocked).ToString () + " Sniper Missions to unlock";
				StartButton.SetActive (false);
				// A tab's delayed OnStartButton would show it again for the locked boss.
				CancelInvoke ("OnStartButton");
				NextButton.enabled = false;
			}
		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission) {
			if (LevelInfoManager.Instance.SelectedAssaultLevel == 1)
				PrevButton.enabled = false;
			
			if (LevelInfoManager.Instance.SelectedAssaultLevel == LevelInfoManager.Instance.UnlockedAssaultLevel)
				NextButton.enabled = false;
		}
	}

	public void showBossUnlockRequirementMsg ()
	{
		// Once the boss tab has been unlocked, this acts like a normal boss tab click; before that
		// it shows the overlay over the selected boss's details.
		if (LevelInfoManager.Instance.UnlockBossFirstTime == 1) {
			onBossMissionsClicked ();
		} else {
			bossOverlay.SetActive (true);
			StartButton.SetActive (false);
			UpdateLevelInfo (BossLevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
			DisableSpecialOffersPanel ();
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (1, false, 0.1f);
			}
			// The missions panel slides out and, from the callback, slides back to position 0 so
			// the boss details appear again.
			MissionsPanel.MoveToPostion(1,false,0.1f,()=>{
				MissionsPanel.MoveToPostion(0,false,0.1f);
			});
		}
	}

	public void showEndlessUnlockRequirementMsg ()
	{
		// Once endless has been unlocked, this acts like a normal endless tab click; before that
		// it shows the overlay with the requirement.
		if (LevelInfoManager.Instance.UnlockEndlessFirstTime == 1) {
			onEndlessMissionsClicked ();
		} else {
			EndlessOverlay.SetActive (true);
			// The count is one less than the unlock level: with UnlockEndlessAt at 10 the text
			// asks for 9 missions.
			EndlessOverlayText.text = "Play " + (LevelInfoManager.Instance.UnlockEndlessAt - 1).ToString () + " Missions to unlock";
			StartButton.SetActive (false);
			DisableSpecialOffersPanel ();
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			MissionsPanel.MoveToPostion(1,false,0.1f);
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (0, false, 0.1f);
			}
		}
	}
		
	public void UpdateSpecialOfferTextes (SmartDiscountManager.DiscountedGunData discountedGunData)
	{
		// Both prices are shown as plain numbers, with no currency formatting.
		OriginalPriceText.text = discountedGunData.OriginalPrice.ToString ();
		DiscountedPriceText.text = discountedGunData.DiscountedPrice.ToString ();
		// The last opening's tween is cancelled and the scale reset before the ping-pong tween
		// starts, so each opening pulses from normal size between 1 and 2.
		LeanTween.cancel(DiscountedPriceText.gameObject);
		DiscountedPriceText.transform.localScale = Vector3.one;
		LeanTween.scale(DiscountedPriceText.gameObject,Vector2.one*2,0.5f).setLoopPingPong();
		// Both discount labels show the same percentage, for example 30%.
		DiscountText.text = discountedGunData.DiscountPercentage.ToString () + "%";
		DiscountText1.text = discountedGunData.DiscountPercentage.ToString () + "%";
		SniperName.text = discountedGunData.GunName;
	}
		
	public void AnimatePanelsOnScreenView()
	{
		// Each level type slides its own panel to position 0 and the others to 1; a type not
		// listed here moves nothing.
		if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			// The level texts and arrows are written from the callback of the slide-out, and the
			// panel is then moved back to position 0, so the new details show up as it returns.
			MissionsPanel.MoveToPostion (1,false,0f,()=>{
				UpdateLevelInfo (NormalLevelsInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
				UpdateArrowButtons (); 
				MissionsPanel.MoveToPostion (0,false,0f);
			});
			// The endless panel tween is used only while EndlessPanel is active in the hierarchy.
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (1, false, 0.1f);
			}
		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (1, false, 0.1f);
			}
			MissionsPanel.MoveToPostion(1,false,0.1f,()=>{
				UpdateLevelInfo (BossLevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
				UpdateArrowButtons (); 
				MissionsPanel.MoveToPostion(0,false,0.1f);
			});
		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission) {
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (1, false, 0.1f);
			}
			MissionsPanel.MoveToPostion(1,false,0.1f,()=>{
				UpdateLevelInfo (AssaultlevelInfo._EpisodeData [0], LevelInfoManager.Instance.SelectedAssaultLevel, MissionTitle, MissionTarget, MissionDescription);
				UpdateArrowButtons (); 
				MissionsPanel.MoveToPostion(0,false,0.1f);
			});
		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			SpecialOfferPanel.MoveToPostion (1,false,0.1f);
			MissionsPanel.MoveToPostion(1,false,0.1f);
			// For endless, the endless panel is the one moved to the shown position 0.
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (0, false, 0.1f);
			}
		} else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.SpecialOffer) {
			MissionsPanel.MoveToPostion(1,false,0.1f);
			if (EndlessPanel.activeInHierarchy) {
				EndlessPanelTween.MoveToPostion (1, false, 0.1f);
			}
			// For the special offer, the missions and endless panels are hidden and the offer
			// panel is moved to position 0.
			SpecialOfferPanel.MoveToPostion (0,false,0.1f);
		}
	}

	public void testRemoveAds()
	{
		// Hides the remove-ads panel and sets the ad handler's AreAdsRemoved flag to true.
		RemoveAdsPanel.MoveToPostion (1,false,0);
		NORRELIATapdaqHandler.Instance.AreAdsRemoved = true;
	}
}
