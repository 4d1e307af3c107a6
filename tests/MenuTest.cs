using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts as `dotnet run --project host -- Menu` does: the server stand-in (on a free port), the
/// scene table, the weapon catalogue fetched as the splash does, then the Menu scene. Taps are the
/// host's `call`; each waits out the menu's one-second tap gate.
/// </summary>
public abstract class MenuTest : SceneTest
{
	protected MenuTest()
	{
		Constants.isComingFromGameplay = Constants.isComingFromLevels = Constants.ShouldShowLevelUp = Constants.GotGunFromRewardedVideo = false;
		Constants.CanClickButton = Constants.isSniperShopSelected = true;
		Constants.ShouldRateUsShow = 0;
	}

	/// <summary>Opens the menu as it opens after the splash (or after a mission) and runs its first seconds.</summary>
	protected void Open(float seconds = 2)
	{
		if (SingeltonBase<LoadGunData>.Instance.GunDataList.Count == 0) Assert.True(Scenes.FetchWeapons());
		SwitchScreenScript.Target = "Menu";
		Engine.LoadScene("Menu");
		Engine.Run(seconds);
	}

	/// <summary>Taps a button: calls the method as the host's `call` does, then waits past the tap gate.</summary>
	protected static void Tap(string type, string method, params string[] args)
	{
		Engine.Call(type, method, args);
		Engine.Run(1.1f);
	}

	/// <summary>The gun shop, from the mission window's store button.</summary>
	protected static void OpenStore()
	{
		Tap("MainMenuManager", "OnPlayNew");
		Tap("LevelScreenBottomBarScript", "OnStoreButton");
	}

	/// <summary>Whether billing was asked for the product (and, as it always does here, said it was not paid).</summary>
	protected static bool Billed(string sku) => Engine.Logs.Contains($"[billing] purchase {sku}: cancelled, nothing is paid");

	/// <summary>The object at the path from its root (e.g. "Menu/TopBar/_PlayerCoins"), shown or hidden.</summary>
	protected static GameObject Find(string path)
	{
		string[] parts = path.Split('/', 2);
		foreach (GameObject root in Engine.AllObjects())
			if (root.transform.parent == null && root.name == parts[0] && (parts.Length == 1 ? root.transform : root.transform.Find(parts[1])) is Transform t && t)
				return t.gameObject;
		return null;
	}

	/// <summary>The text of the label (a UI Text or a TextMesh) at the path.</summary>
	protected static string Text(string path) => Find(path).GetComponent<Text>()?.text ?? Find(path).GetComponent<TextMesh>().text;

	/// <summary>A tap on the button at the path, as the host's `press` does (no frames run).</summary>
	protected static void Press(string path) => Find(path).GetComponent<Button>().Press();
	/// <summary>Asks for every ad the game shows: an interstitial, a level-end ad and the cross-promotion.</summary>
	protected static void AskForEveryAd()
	{
		NORRELIATapdaqHandler ads = SingeltonBase<NORRELIATapdaqHandler>.Instance;
		ads.LoadAd(3);
		ads.ShowAd();
		ads.RequestLevelEndAd(4);
		ads.ShowLevelEndAd();
		ads.ShowCrossPromotionOnNoInventory(4);
	}

	/// <summary>Whether the panel (or object) is on screen, as `show` lists it.</summary>
	protected static bool In(string path) => Find(path) is GameObject g && g.activeInHierarchy && Program.In(g);
}
