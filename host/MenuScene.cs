/*
 * Builds the Menu scene's object tree in one pass of Build. The persistent services come first,
 * then the root menu object. The panels, level window, gun store, in-app screen, menu gun,
 * tutorials and popups are made as named children and assigned to the fields their scripts read.
 * Some objects are shared rather than rebuilt: the top bar's coin and cash labels serve the store
 * too, and the IAP screen, congrats panel and special offer panel are each assigned to more than
 * one script. The Guns constant sizes the special offer's models, the reward guns, both store
 * lists and the menu gun's snipers, so those arrays always have matching lengths.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The Menu scene: the main menu and its bars, the mission window, the gun shop, the in-app store,
/// the popups and tutorials, each screen a panel that slides in (place 0) and out (place 1), and
/// the persistent services the splash would have made, when absent. Here are the arrays and the
/// objects the code looks up by component or name; SceneFill gives the rest.
/// </summary>
public static class MenuScene
{
	/// <summary>Guns in the store: the server's catalogue.</summary>
	const int Guns = 29;

	/// <summary>
	/// Order matters: each object is created before any script is handed a reference to it. For
	/// example, menu.IAPScreen exists before the store and the IAP manager both receive it further
	/// down.
	/// </summary>
	public static void Build()
	{
		Persistent<InAppHandler>();
		// Unlike the other persistent services, this one is given Ads as a second argument.
		Persistent<NORRELIATapdaqHandler>(Ads);
		Persistent<SmartDiscountManager>();
		Persistent<LocalPushNotificationManager>();
		Root<Sniper3DLevelManager>("LevelManager");

		var menu = Root<MainMenuManager>("Menu");
		Transform ui = menu.transform;
		menu.TopBar = Panel("TopBar", ui, typeof(TopBarScript));
		// The coin and cash labels made here are later assigned to the store's txtPlayerCoins and
		// txtPlayerCash, so both scripts write to the same text objects.
		TopBarScript top = menu.TopBar.GetComponent<TopBarScript>();
		top._PlayerCoins = Label("_PlayerCoins", top.transform, "0");
		top._PlayerCash = Label("_PlayerCash", top.transform, "0");
		menu.MainMenuBottomBar = Panel("BottomBar", ui, typeof(BottomBarScript));
		// The Play button is a child of the bottom bar and calls its onPlay, and the glow is a
		// child of that button.
		Child("Glow", Btn("Play", menu.MainMenuBottomBar.transform, menu.MainMenuBottomBar.GetComponent<BottomBarScript>().onPlay).transform, typeof(Image), typeof(UGUISpriteGlowAnimation));
		menu.BackButton = Panel("BackButton", ui, typeof(BackButtonScript));
		// The back handler is attached to the BackButton panel's own object rather than to a
		// separate child.
		Press(null, null, menu.BackButton.GetComponent<BackButtonScript>().OnBack, menu.BackButton.gameObject);
		menu.LevelScreenBottomBar = Panel("LevelScreenBottomBar", ui, typeof(LevelScreenBottomBarScript));
		menu.Energy = Panel("Energy", ui, typeof(GetMoreEnergyScript));
		// This timer is a field of the top bar script, yet its object sits under the Energy panel.
		top.EnergyTimer2 = Label("EnergyTimer2", menu.Energy.transform);
		menu.RateUs = Panel("RateUs", ui, typeof(RateUsScript), typeof(AudioSource));
		menu.LevelUp = Panel("LevelUp", ui, typeof(LevelUpScript));
		menu.IAPScreen = Panel("IAPScreen", ui, typeof(IAPScreenManager));
		menu.CongratsPanel = Panel("Congrats", ui, typeof(CongratsPanel));
		menu.SnierNameOnCongratsPanel = Label("SniperName", menu.CongratsPanel.transform);
		menu.RewardedVideoAcceptancePanel = Panel("TryGun", ui);
		// This label and the congrats panel's label share the name SniperName but have different
		// parents, so their paths differ.
		menu.SniperNameOnRewardedVideoPanel = Label("SniperName", menu.RewardedVideoAcceptancePanel.transform);
		menu.LevelModes = Panel("LevelModes", ui, typeof(LevelWindowManager));
		// The effects: the background slides in; the free-gem button pulses, rays turning behind its
		// flip-book gem; the wallet's coin pops and its cash wobbles.
		menu.BG = Panel("BG", ui, typeof(Tweener));
		menu.rewardedAdButton = Panel("rewardedAdButton", ui, typeof(ScaleUpDown));
		Child("Rays", menu.rewardedAdButton.transform, typeof(Image), typeof(UIRotate));
		// Four placeholder sprites give the flip-book frames to cycle; Program's Effect reports
		// the current frame as an index into this array.
		Child("Gem", menu.rewardedAdButton.transform, typeof(SpriteAnimation)).GetComponent<SpriteAnimation>().animationFrames = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		// PingPong with oneTime false makes the coin move between full size and 1.2 times rather
		// than once; completeAction gets an empty event.
		var pop = Child("CoinIcon", top.transform, typeof(Image), typeof(TransitionScale)).GetComponent<TransitionScale>();
		(pop.from, pop.to, pop.type, pop.oneTime, pop.completeAction) = (Vector3.one, Vector3.one * 1.2f, TweenType.PingPong, false, new UnityEvent());
		// The cash icon swings between -15 and 15 degrees in the same repeating PingPong fashion.
		var wobble = Child("CashIcon", top.transform, typeof(Image), typeof(TransitionRotate)).GetComponent<TransitionRotate>();
		(wobble.from, wobble.to, wobble.type, wobble.oneTime, wobble.completeAction) = (-15, 15, TweenType.PingPong, false, new UnityEvent());

		LevelWindowManager window = menu.LevelModes.GetComponent<LevelWindowManager>();
		Transform w = window.transform;
		window.NormalLevelsInfo = Episode("Missions", w);
		window.BossLevelInfo = Episode("Bosses", w);
		window.AssaultlevelInfo = Episode("Assaults", w);
		window.LevelsPanel = Panel("LevelsPanel", w).gameObject;
		window.MissionsPanel = Panel("MissionsPanel", w);
		Transform m = window.MissionsPanel.transform;
		window.MissionTitle = Label("Title", m);
		window.MissionTarget = Label("Target", m);
		window.MissionDescription = Label("Description", m);
		window.EnergyValue = Label("Energy", m);
		window.GoldValue = Label("Reward", m);
		window.bossOverlay = Off("BossOverlay", w);
		window.bossOverlayText = Label("Text", window.bossOverlay.transform);
		window.EndlessOverlay = Off("EndlessOverlay", w);
		window.EndlessOverlayText = Label("Text", window.EndlessOverlay.transform);
		// One special offer panel is assigned to both the menu and the level window.
		menu.SpeciaOfferPanel = window.SpecialOfferPanel = Panel("SpecialOfferPanel", w);
		Transform o = window.SpecialOfferPanel.transform;
		window.SniperName = Label("Gun", o);
		window.OriginalPriceText = Label("Price", o);
		window.DiscountedPriceText = Label("Offer", o);
		window.DiscountText = Label("Discount", o);
		window.DiscountText1 = Label("Discount1", o);
		// One offer model per catalogue gun, 29 in all, the same count as the store's lists.
		window.GunsModels = Many("Gun", Guns, o);
		window.StartButton = Off("StartButton", w, typeof(LevelPlayScript));
		Press(null, null, window.StartButton.GetComponent<LevelPlayScript>().OnLevelPlay, window.StartButton);
		window.BuyButton = Press(null, null, window.onSpecialOfferBuyClicked, Off("BuyButton", w));
		// The mode tabs (0 missions, 1 boss, 2 endless, 3 special offer, 4 assault) and the locked boss and endless tabs.
		window.DisabledButtons = new UnityAction[] { window.onNormalMissionsClicked, window.onBossMissionsClicked, window.onEndlessMissionsClicked, window.onSpecialOffersClicked, window.onAssaultMissionsClicked }
			.Select((tab, i) => Btn("Disabled" + i, w, tab)).ToArray();
		window.BossLockedButton = Off(Btn("BossLockedButton", w, window.OnBosslockedButton));
		window.EndlessLockedButton = Off(Btn("EndlessLockedButton", w, window.OnEndlesslockedButton));
		// Over the assault tab, so a tap on it lands here while assault is locked.
		window.assaultLocked = Off(Btn("assaultLocked", window.DisabledButtons[4].transform, window.OnAssaultlockedButton));
		// Five selected markers, one for each of the five mode tabs in DisabledButtons.
		window.SelectedButtons = Many("Selected", 5, w);
		// An empty array, so the window has no model cameras to go through.
		window._3DModelsCameras = new GameObject[0];
		window.RewardGuns = Enumerable.Range(0, Guns).Select(i => Off("RewardGun" + i, w)).ToArray();
		// One placeholder sprite per ImageType value, so the array's length follows that enum.
		window.targetLevelImages = Enum.GetValues(typeof(Sniper3DLevelData.ImageType)).Cast<object>().Select(_ => new Sprite()).ToArray();
		// The window gets the same congrats panel the menu holds, not a second one.
		window.CongratsPanel = menu.CongratsPanel;
		// Only the Episode2 button is built, with a collider and a Lock child.
		var episode = Child("Episode2", w, typeof(EpisodeButtonScript), typeof(BoxCollider)).GetComponent<EpisodeButtonScript>();
		episode.lockSprite = Off("Lock", episode.transform);

		var store = Child("Store", ui, typeof(NewStoreScript)).GetComponent<NewStoreScript>();
		Transform s = store.transform;
		menu.StoreMenu = store;
		store.GunsModel = Panel("GunsModel", s);
		store.RiflesModel = Panel("RiflesModel", s);
		store.CategoryScreenUpgrdaesection = Panel("GunPage", s);
		Transform page = store.CategoryScreenUpgrdaesection.transform;
		// The gun and rifle lists both have Guns entries, each under its own model panel.
		store.Guns = Many("Gun", Guns, store.GunsModel.transform);
		store.Rifles = Many("Rifle", Guns, store.RiflesModel.transform);
		// Each name is the Name label under the matching gun, so GunNames[i] belongs to Guns[i];
		// RifleNames follows the same rule.
		store.GunNames = store.Guns.Select(g => Label("Name", g.transform)).ToArray();
		store.RifleNames = store.Rifles.Select(g => Label("Name", g.transform)).ToArray();
		store.txtPlayerCoins = top._PlayerCoins;
		store.txtPlayerCash = top._PlayerCash;
		store.GunPrice = Label("Price", page);
		store.DamageText = Label("Damage", page);
		store.StabilityText = Label("Stability", page);
		store.ZoomText = Label("Zoom", page);
		store.ClipSize = Label("ClipSize", page);
		store.ButtonBuyGun = Child("Buy", page);
		Child("Gold", store.ButtonBuyGun.transform);
		Child("Cash", store.ButtonBuyGun.transform);
		store.LevelNeededGO = Off("LevelNeeded", page);
		Child("LvlNumber", store.LevelNeededGO.transform, typeof(TextMesh));
		// The gun section is a ScrollRect child of the store, and the store keeps its transform.
		store.SniperGunSection = Child("SniperGunSection", s, typeof(ScrollRect)).transform;
		store.IAPScreen = menu.IAPScreen;

		IAPScreenManager iap = menu.IAPScreen.GetComponent<IAPScreenManager>();
		iap.IAPScreen = menu.IAPScreen;
		iap.CoinsPanel = Panel("CoinsPanel", iap.transform);
		iap.CashPanel = Panel("CashPanel", iap.transform);
		// Products are listed as gold IDs, then cash IDs, then ad removal last. Each price label
		// is named by its product ID and sits under its panel. With 3 gold and 3 cash IDs the
		// array holds 7 entries, the last with its label directly under the IAP screen.
		iap.inAppPrices = InAppHandler.InAppIDsGold.Select(id => Product(id, iap.CoinsPanel.transform)).Concat(InAppHandler.InAppIDsCash.Select(id => Product(id, iap.CashPanel.transform)))
			.Append(Product(InAppHandler.InAppID_AdRemoval, iap.transform)).ToArray();

		var gun = Root<MenuPlayerGunEquipment>("MenuGun");
		gun.Snipers = Many("Sniper", Guns, gun.transform);
		// The snipers join SceneFill.Hidden, whose entries Program.Show reports once they are
		// active and on screen.
		SceneFill.Hidden.AddRange(gun.Snipers); // `show` lists the gun shown

		var buyTutorial = Root<GunBuyStoreTutorial>("GunBuyTutorial");
		Transform t = buyTutorial.transform;
		buyTutorial.WelcomeDialogue = Off("Welcome", t);
		buyTutorial.GunSelection = Off("ChooseGun", t);
		buyTutorial.GunBuy = Off("BuyGun", t);
		buyTutorial.GunEquip = Off("EquipGun", t);
		buyTutorial.BuyConfirmation = Off("Confirmation", t);
		buyTutorial.Play = Off("Play", t);
		// The purchase tutorial gets four gun buttons.
		buyTutorial.GunsButtons = Many("GunButton", 4, t);
		var swipe = Root<Sniper3DMenuTutorialManager>("StoreTutorial");
		swipe.WeaponSwipeHint = Off("SwipeHint", swipe.transform);
		// The missions tutorial, like MissionList and ScrollUp, needs no field filled here.
		Root<MissionsScreenTutorialManager>("MissionsTutorial");
		var boss = Root<BossPoPup>("BossPopup");
		// The boss, assault and endless popups each get their own PromptBG child made through Off.
		boss.BossPromptBG = Off("PromptBG", boss.transform);
		var assault = Root<AssaultMissionPopup>("AssaultPopup");
		assault.AssaultPromptBG = Off("PromptBG", assault.transform);
		var endless = Root<EndlessTutorialManager>("EndlessPopup");
		endless.EndlessPromptBG = Off("PromptBG", endless.transform);
		Root<ScrollRectScript>("MissionList");
		Root<ScrollButtonDownScript>("ScrollUp");
	}

	/// <summary>An in-app product on the store screen, with its price label.</summary>
	static IAPScreenManager.InappProduct Product(string id, Transform parent) =>
		new IAPScreenManager.InappProduct { productId = id, priceText = Label(id, parent).gameObject };

	/// <summary>The missions of one mode, from Resources/LevelInfo.</summary>
	static Sniper3dEpisodeInfo Episode(string name, Transform parent)
	{
		var info = Child(name, parent, typeof(Sniper3dEpisodeInfo)).GetComponent<Sniper3dEpisodeInfo>();
		// Each episode holds a single level info asset, loaded from LevelInfo/ plus the given
		// name; for example, "Bosses" reads LevelInfo/Bosses. If the asset is absent,
		// Resources.Load returns null for that entry.
		info._EpisodeData = new[] { Resources.Load<Sniper3DLevelInfo>("LevelInfo/" + name) };
		return info;
	}
}
