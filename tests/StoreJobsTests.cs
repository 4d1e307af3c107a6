/*
 * Drives the store, offers, purchases, ads and reminders through the Menu scene that MenuTest
 * opens. Each step taps a handler by component and method name, then checks scene objects, texts
 * and the values in Constants and PreferenceManager. Several tests call Engine.Reset and then
 * reopen the menu or load the splash, so whatever is read back afterwards must have been saved
 * before the reset. Billing, the server, analytics, logs and scheduled notifications are checked
 * through the lists they record: Billed, Server.Calls, GameAnalytics.Events, Engine.Logs and
 * LocalNotification.Scheduled.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The store's jobs, ads and reminders, from the Menu scene as the host builds it.</summary>
public class StoreJobsTests : MenuTest
{
	/// <summary>
	/// Both shortcuts are expression-bodied, so each use reads the current singleton instead of one
	/// captured before Engine.Reset.
	/// </summary>
	static LoadGunData Guns => SingeltonBase<LoadGunData>.Instance;
	static SmartDiscountManager Offer => SingeltonBase<SmartDiscountManager>.Instance;

	[Fact]
	public void BuyingWithGoldOrCashUnlocksTheGunForGoodAndEquippingShowsIt()
	{
		// Marks the buy-gun tutorial as already seen, so the store taps below follow the normal
		// flow and not the tutorial steps.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
		PreferenceManager.setLatestLevel(3);
		// The server's promotion on the Sharp Shooter (10 gold instead of 20) runs for an hour.
		PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddHours(1).ToBinary().ToString());
		Open();
		OpenStore();
		// The extra argument is the button parameter passed to the handler as a string.
		Tap("NewStoreScript", "onSniperButton", "2");
		Assert.Equal("20", Text("Menu/Store/GunPage/Price"));
		Assert.True(Find("Menu/Store/GunPage/Buy/Gold").activeInHierarchy);
		Tap("NewStoreScript", "OnBuyGun");
		// The balance falls by the shown price of 20 to 980, and the top bar text must show the
		// same number.
		Assert.Equal(980, Constants.getPlayerCoins());
		Assert.Equal("980", Text("Menu/TopBar/_PlayerCoins"));
		// Once bought, the equip button replaces the buy group.
		Assert.True(Find("Menu/Store/ButtonquipGun").activeSelf && !Find("Menu/Store/GunPage/Buy").activeSelf);
		Tap("NewStoreScript", "OnSelectGun");
		Assert.True(Find("MenuGun/Sniper1").activeSelf && !Find("MenuGun/Sniper0").activeSelf);
		// Equipping leaves the gun page and returns to the level modes.
		Assert.True(In("Menu/LevelModes") && !In("Menu/Store/GunPage"));

		Tap("LevelScreenBottomBarScript", "OnStoreButton");
		Tap("NewStoreScript", "OnMachineGun", "3");
		Assert.True(Find("Menu/Store/GunPage/Buy/Cash").activeInHierarchy);
		Tap("NewStoreScript", "OnBuyGun");
		// This gun is paid in cash, and the balance drops by 750.
		Assert.Equal(98550 - 750, Constants.getPlayerCash());
		// Steps one frame before the restart. The checks after Open then confirm that both
		// purchases and the equipped gun persist.
		Engine.Step(Engine.FrameTime);

		Engine.Reset();
		Open();
		Assert.True(Guns.GunDataList[1].isUnlocked && Guns.GunDataList[2].isUnlocked && !Guns.GunDataList[3].isUnlocked);
		Assert.True(Find("MenuGun/Sniper1").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void BuyGunTutorialWalksFromWelcomeToPlayAndIsDoneForGood()
	{
		// Mission 1's tutorial played, mission 3 won, and Next back to the menu.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		// Mission 3 is won after the gameplay tutorial; pressing Next and running brings the menu
		// up with the tutorial's Welcome step showing.
		LevelTest.Win(3);
		Program.Press("Next");
		Engine.Run(6);
		Assert.True(Find("GunBuyTutorial/Welcome").activeSelf);
		int coins = Constants.getPlayerCoins();
		Tap("NewStoreScript", "ForceStore");
		Assert.True(In("Menu/Store/GunPage") && Find("GunBuyTutorial/ChooseGun").activeSelf && !Find("GunBuyTutorial/Welcome").activeSelf);
		// GunButton0 stays hidden while the tutorial runs and appears once it completes.
		Assert.False(Find("GunBuyTutorial/GunButton0").activeSelf);
		// Each entry is "handler:step": tapping the handler must bring up that tutorial step. The
		// entry is passed as the assert message, so a failure names its step.
		foreach (string step in new[] { "Sniper2Tutorial:BuyGun", "OnBuyGun:EquipGun", "OnSelectGun:Confirmation", "GunBuyTutorialComplete:Play" })
		{
			string[] s = step.Split(':');
			Tap("NewStoreScript", s[0]);
			Assert.True(Find("GunBuyTutorial/" + s[1]).activeSelf, step);
		}
		// The tuple compares both values at once: 20 coins were spent and gun 1 is selected.
		Assert.Equal((coins - 20, 1), (Constants.getPlayerCoins(), PreferenceManager.getSelectedGun()));
		Assert.True(Find("GunBuyTutorial/GunButton0").activeSelf);
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun());
		NoExceptions();
	}

	[Fact]
	public void WatchingAVideoLendsTheGunShownForAMission()
	{
		Open();
		OpenStore();
		Assert.True(Find("Menu/Store/RewardedBuyGun").activeSelf);
		// TryThisGun opens the video offer that names the gun being lent.
		Tap("NewStoreScript", "TryThisGun");
		Assert.True(In("Menu/TryGun"));
		Assert.Equal("Watch video to try \"Sharp Shooter\" gun for 1 mission", Text("Menu/TryGun/SniperName"));
		Tap("NewStoreScript", "OnRewardedVideoGun");
		Assert.True(Constants.GotGunFromRewardedVideo);
		Assert.True(Find("MenuGun/Sniper1").activeSelf && !Find("MenuGun/Sniper0").activeSelf);
		Assert.True(In("Menu/Congrats") && !In("Menu/TryGun") && !In("Menu/Store/GunPage"));
		// The lent gun is equipped and shown, but it is not unlocked.
		Assert.False(Constants.getIsGunUnLocked(1));

		// The next mission is played with the lent gun; back on the menu the equipped gun is shown.
		Tap("LevelPlayScript", "OnLevelPlay");
		Engine.Run(2);
		// The mission's gun deals the damage of entry 1 in the gun list, which is the lent gun.
		Assert.Equal(LoadGunData.Instance.GunDataList[1].GunDamage, UnityEngine.Object.FindObjectOfType<GunHanddle>().CurrentGun.Damage);
		Open();
		// Back on the menu, Sniper0 shows again, because the loan lasted one mission.
		Assert.True(Find("MenuGun/Sniper0").activeSelf && !Find("MenuGun/Sniper1").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void PurchasesThatBillingOrTheServerRefusesGrantNothing()
	{
		Open();
		Tap("TopBarScript", "OnAddCoinsButtonPressed");
		Assert.True(In("Menu/IAPScreen/CoinsPanel"));
		// Choosing a gold pack shows the Wait overlay, and running half a unit of time hides it
		// again.
		Engine.Call("IAPScreenManager", "GoldOfferSelected", "2");
		Assert.True(Find("NORRELIATapdaqHandler/Wait").activeSelf);
		Engine.Run(0.5f);
		Assert.False(Find("NORRELIATapdaqHandler/Wait").activeSelf);
		Tap("IAPScreenManager", "removeAdsSelected");
		// Both product ids reach billing, and the cancelled remove-ads purchase is logged as a
		// design event.
		Assert.True(Billed("szsgems3") && Billed("removeads"));
		Assert.Contains("design:InAppCanceled:removeads", GameAnalyticsSDK.GameAnalytics.Events);

		// Billing reports both purchases as complete, yet after the restore the balance reads 990,
		// ads are not removed, and no thank-you panel appears.
		GoogleIAB.TestCompletePurchase("szsgems3");
		GoogleIAB.TestCompletePurchase("removeads");
		Engine.Run(1);
		Tap("IAPScreenManager", "RestorePurchases");
		Assert.Equal(990, Constants.getPlayerCoins());
		Assert.False(PreferenceManager.AdsRemoved);
		// Verification is asked of the server four times in all.
		Assert.Equal(4, Array.FindAll(Server.Calls, c => c == "inapp/verify").Length);
		Assert.False(Find("NORRELIATapdaqHandler/ThankYou").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void SpecialOfferCountsDownAndIsBoughtWithCoinsOrSentToBillingThenANewOneFollows()
	{
		Open();
		Tap("MainMenuManager", "OnPlayNew");
		Tap("LevelWindowManager", "onSpecialOffersClicked");
		Assert.True(In("Menu/LevelModes/SpecialOfferPanel"));
		// The offer price of 10 is half of the listed 20, which gives the shown 50%.
		Assert.Equal(("Sharp Shooter", "20", "10", "50%"), (Text("Menu/LevelModes/SpecialOfferPanel/Gun"), Text("Menu/LevelModes/SpecialOfferPanel/Price"), Text("Menu/LevelModes/SpecialOfferPanel/Offer"), Text("Menu/LevelModes/SpecialOfferPanel/Discount")));
		Assert.StartsWith("01:23:59:", Text("Menu/LevelModes/SpecialOfferTimer"));
		Tap("LevelWindowManager", "onSpecialOfferBuyClicked");
		Assert.Equal(980, Constants.getPlayerCoins());
		Assert.True(Constants.getIsGunUnLocked(1) && PreferenceManager.getSelectedGun() == 1);
		Assert.True(In("Menu/Congrats") && Find("Menu/LevelModes/RewardGun1").activeSelf);
		// After the buy, a new offer for another gun runs, and LastIAPClaimed records 1.
		Assert.Equal(("Semi automatic", 1), (Offer.RunningOfferObject.GunName, Offer.LastIAPClaimed));
		Tap("CongratsPanel", "OutAnimation");
		Assert.False(In("Menu/Congrats"));
		Tap("LevelScreenBottomBarScript", "OnStoreButton");
		Tap("NewStoreScript", "onSniperButton", "7");
		Tap("NewStoreScript", "OnBuyGun");
		// This gun costs 130 coins in the store.
		Assert.Equal(980 - 130, Constants.getPlayerCoins());

		// The app restarted while the offer runs: the splash opens the menu, whose offer tab still offers it.
		Engine.Step(Engine.FrameTime);
		Engine.Reset();
		// Loading the splash, rather than the menu, checks that the running offer survives the app
		// start path.
		Load("Splash", 5);
		Tap("MainMenuManager", "OnPlayNew");
		Tap("LevelWindowManager", "onSpecialOffersClicked");
		Assert.Equal("Semi automatic", Text("Menu/LevelModes/SpecialOfferPanel/Gun"));

		// With only 5 coins, the buy goes to billing as specialoffer3, so coins and unlocks stay
		// as they were.
		Constants.setPlayerCoins(5);
		Tap("MainMenuManager", "OnPlayNew");
		Tap("LevelWindowManager", "onSpecialOffersClicked");
		Tap("LevelWindowManager", "onSpecialOfferBuyClicked");
		Assert.True(Billed("specialoffer3"));
		Assert.Equal(5, Constants.getPlayerCoins());
		Assert.False(Constants.getIsGunUnLocked(3));

		// The in-game offer, after the third win, bought with coins: the next offer is a gun not owned.
		Offer.NormalMissionCompleteTimes = 2;
		Constants.setPlayerCoins(100);
		LevelTest.Win(1);
		Assert.Equal("Semi automatic", Text("Hud/SpecialOffer/GunName"));
		Engine.Call("GameplaySpecialOfferUIHandler", "onBuyPressed");
		Engine.Run(1);
		Assert.True(Constants.getIsGunUnLocked(3));
		// The offer that follows is for a gun the player does not own.
		Assert.False(Constants.getIsGunUnLocked(Offer.RunningOfferObject.GunId));
		NoExceptions();
	}

	[Fact]
	public void FreeGemForAWatchedVideo()
	{
		Open();
		Tap("TopBarScript", "OnRewardedVideoButton");
		Assert.True(In("Menu/TopBar/RewardPanel"));
		Tap("TopBarScript", "moveRewardPanelBack");
		Assert.False(In("Menu/TopBar/RewardPanel"));
		// Closing the panel after the video adds one to the shown balance, which reads 991.
		Assert.Equal("991", Text("Menu/TopBar/_PlayerCoins"));
		NoExceptions();
	}

	[Fact]
	public void AdsLoadAndShowAndTheBannerHidesOnPlay()
	{
		Open();
		Tap("BottomBarScript", "onPlay");
		Assert.Contains("Banner is now Hide", Engine.Logs);
		AskForEveryAd();
		// Only the Tapdaq lines are kept, and they must appear in exactly this order.
		Assert.Equal(new[] { "[Tapdaq] Video ad loaded", "[Tapdaq] video ad shown", "[Tapdaq] Interstitial ad loaded", "[Tapdaq] interstitial ad shown" }, Engine.Logs.FindAll(l => l.StartsWith("[Tapdaq]")));
		NoExceptions();
	}

	[Fact]
	public void RemindersAreScheduledOnPauseAndClearedOnResume()
	{
		PlayerPrefs.SetFloat("current_energy", 8);
		Open();
		Engine.ApplicationPause(true);
		// Pausing schedules five reminders with ids 1 to 5; the first fires just under 1200000 ms,
		// which is 20 minutes, from the pause.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, LocalNotification.Scheduled.ConvertAll(n => n.Id));
		Assert.InRange(LocalNotification.Scheduled[0].DelayMs, 1190000, 1200000);
		Assert.Equal("Seems to be stuck at Mission 1", LocalNotification.Scheduled[2].Message);
		Engine.ApplicationPause(false);
		// Resuming cancels every scheduled reminder.
		Assert.Empty(LocalNotification.Scheduled);
		// An offer ending within the hour gets no reminder.
		Offer.OfferEndTime = DateTime.Now.AddMinutes(30);
		// Pausing again reschedules the reminders, now with the offer ending 30 minutes out.
		Engine.ApplicationPause(true);
		Assert.DoesNotContain(LocalNotification.Scheduled, n => n.Message.StartsWith("Hurry"));
		NoExceptions();
	}
}
