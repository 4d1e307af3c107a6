/*
 * Checks menu and store rules: a purchase the wallet cannot cover, the special offer's renewal,
 * what removed ads switch off, and energy refill during play and while closed. Each test writes
 * preferences or singleton state, calls Open, then drives the engine by frames or seconds and
 * reads balances, logs, analytics events and manager fields. Every test ends with NoExceptions.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules under the menu and store jobs: funds checks, offer renewal, ads once removed, energy over time.</summary>
public class JobRulesTests : MenuTest
{
	[Fact]
	public void TooLittleGoldOrCashAsksBillingForTheSmallestPackThatCoversThePriceAndBuysNothing()
	{
		// The preferences are written before Open, so the menu starts up with them already set.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
		PreferenceManager.setLatestLevel(3);
		Open();
		// The balances are set after Open. The last checks expect exactly 30 and 500 again after
		// both buy attempts.
		Constants.setPlayerCoins(30);
		Constants.setPlayerCash(500);
		OpenStore();
		// Two guns are chosen and a buy is tried on each. The unlock check below uses indexes 2
		// and 3, not the button arguments 4 and 3.
		Tap("NewStoreScript", "onSniperButton", "4");
		Tap("NewStoreScript", "OnBuyGun");
		Tap("NewStoreScript", "onSniperButton", "3");
		Tap("NewStoreScript", "OnBuyGun");
		Assert.True(Billed("szsgems1") && Billed("szsgold1"));
		// Counting log lines with the billing purchase prefix requires exactly two requests: one
		// for each failed buy.
		Assert.Equal(2, Engine.Logs.FindAll(l => l.StartsWith("[billing] purchase")).Count);
		Assert.Equal((30, 500), (Constants.getPlayerCoins(), Constants.getPlayerCash()));
		Assert.False(Constants.getIsGunUnLocked(2) || Constants.getIsGunUnLocked(3));
		NoExceptions();
	}

	[Fact]
	public void AnEndedOfferGivesWayToTwoDaysOnTheNextUnownedGoldGun()
	{
		Open();
		SmartDiscountManager offer = SingeltonBase<SmartDiscountManager>.Instance;
		// A fresh offer runs for close to 48 hours. The 0.1 hour margin covers the time between
		// starting it and reading it.
		Assert.InRange(offer.RemainingOfferTime().TotalHours, 47.9, 48);
		// Gun 1 is owned before the offer expires. The renewed offer is then expected on the Semi
		// automatic gun, with the Gun3 start event.
		Constants.setIsGunUnLocked(1, true);
		// An end time one second in the past expires the offer. A single frame step must be enough
		// for the manager to put a new one in its place.
		offer.OfferEndTime = DateTime.Now.AddSeconds(-1);
		Engine.Step(Engine.FrameTime);
		Assert.InRange(offer.RemainingOfferTime().TotalHours, 47.9, 48);
		Assert.Equal("Semi automatic", offer.RunningOfferObject.GunName);
		Assert.Contains("design:SpecialOffer:Gun3:Started", GameAnalyticsSDK.GameAnalytics.Events);
		NoExceptions();
	}

	[Fact]
	public void OnceAdsAreRemovedNoAdLoadsOrShowsAndNoRemoveAdsPromptComes()
	{
		SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel = 5;
		PreferenceManager.setLatestLevel(5);
		Open();
		// Position 0 of the panel's tween is expected while ads are on, and position 1 once
		// AdsRemoved is set. Open runs again so the panel reads the new preference.
		Assert.Equal(0, Find("Menu/LevelModes/RemoveAdsPanel").GetComponent<AnimateTweenUsingPositionArray>().CurrentPosID);
		PreferenceManager.AdsRemoved = true;
		Open();
		Assert.Equal(1, Find("Menu/LevelModes/RemoveAdsPanel").GetComponent<AnimateTweenUsingPositionArray>().CurrentPosID);
		// Every ad request and show is triggered, and none may write a log line with the Tapdaq
		// prefix.
		AskForEveryAd();
		AdManager.RequestAdMobInterstitial();
		AdManager.ShowAdmonInterstitial();
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("[Tapdaq]"));
		NoExceptions();
	}

	[Fact]
	public void EnergyComesBackAUnitEveryTenMinutesInPlayAndWhileClosedUpToFull()
	{
		// Five units and a close time twenty minutes back: at one unit per ten minutes, 5 + 2 = 7.
		PlayerPrefs.SetFloat("current_energy", 5);
		PlayerPrefs.SetString("time_app_close", DateTime.Now.AddMinutes(-20).ToBinary().ToString());
		// At launch the engine sends the unpause after Awake and before Start: 20 minutes count once.
		EnergyManagerNew energy = SingeltonBase<EnergyManagerNew>.Instance;
		Engine.ApplicationPause(false);
		Open();
		Assert.InRange(energy.CurrentEnergy, 7f, 7.01f);
		// One minute of play adds 60 / 600 = 0.1 unit, so 7 becomes about 7.1.
		Engine.Run(60);
		Assert.InRange(energy.CurrentEnergy, 7.09f, 7.11f);
		Engine.ApplicationPause(true);
		// An hour away would add six units to 7.1, but the result must be capped at exactly 10.
		energy.TimeAtAppClose = DateTime.Now.AddHours(-1);
		Engine.ApplicationPause(false);
		Assert.Equal(10f, energy.CurrentEnergy);
		// A step in play from just under full stops at full.
		energy.CurrentEnergy = 9.999f;
		Engine.Run(2);
		Assert.True(energy.IsEnergyFull());
		NoExceptions();
	}
}
