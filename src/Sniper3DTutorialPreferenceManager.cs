/*
 * Records, per tutorial, whether the player has finished it, as an int of 0 or 1 in PlayerPrefs
 * under "Tutorial" followed by the tutorial's key. Every public getter and setter goes through Get
 * and Set, so the two members of a pair read and write the same key. A tutorial never marked reads
 * as not done.
 */
using UnityEngine;

/// <summary>
/// Whether the player has been through each tutorial, kept in PlayerPrefs so each shows once.
/// </summary>
public static class Sniper3DTutorialPreferenceManager
{
	/// <summary>
	/// PlayerPrefs.GetInt gives 0 for a missing key, so an unset tutorial reads false and only a
	/// stored 1 counts as done; for key "Drag" it reads "TutorialDrag".
	/// </summary>
	static bool Get(string key) { return PlayerPrefs.GetInt("Tutorial" + key) == 1; }
	/// <summary>
	/// Writing false stores 0, which Get cannot tell apart from a key never written, so it puts a
	/// tutorial back to not done.
	/// </summary>
	static void Set(string key, bool done) { PlayerPrefs.SetInt("Tutorial" + key, done ? 1 : 0); }

	/// <summary>
	/// TutorialActivator checks these three passes for the tutorial missions: GamePlay for level 1,
	/// GamePlay2 for level 2, GamePlay3 for level 3.
	/// </summary>
	public static bool GetHasBeenThroughGamePlayTutorial() { return Get("GamePlay"); }
	public static void SetHasBeenThroughGamePlayTutorial(bool done) { Set("GamePlay", done); }
	public static bool GetHasBeenThroughGamePlayTutorial2() { return Get("GamePlay2"); }
	public static void SetHasBeenThroughGamePlayTutorial2(bool done) { Set("GamePlay2", done); }
	public static bool GetHasBeenThroughGamePlayTutorial3() { return Get("GamePlay3"); }
	public static void SetHasBeenThroughGamePlayTutorial3(bool done) { Set("GamePlay3", done); }

	public static bool GetHasBeenThroughZoomTutoriallevel1() { return Get("ZoomLevel1"); }
	public static void SetHasBeenThroughZoomTutoriallevel1(bool done) { Set("ZoomLevel1", done); }
	public static bool GetHasBeenThroughZoomTutoriallevel2() { return Get("ZoomLevel2"); }
	public static void SetHasBeenThroughZoomTutoriallevel2(bool done) { Set("ZoomLevel2", done); }
	public static bool GetHasBeenThroughZoomTutoriallevel3() { return Get("ZoomLevel3"); }
	public static void SetHasBeenThroughZoomTutoriallevel3(bool done) { Set("ZoomLevel3", done); }
	// The getters of the second and third passes are spelled differently from their setters; each
	// pair shares one key.
	public static bool GetHasThroughZoomTutoriallevel32ndTime() { return Get("ZoomLevel3Second"); }
	public static void SetHasBeenThroughZoomTutoriallevel32ndTime(bool done) { Set("ZoomLevel3Second", done); }
	public static bool GetHasThroughZoomTutoriallevel33rdTime() { return Get("ZoomLevel3Third"); }
	public static void SetHasBeenThroughZoomTutoriallevel33rdTime(bool done) { Set("ZoomLevel3Third", done); }

	public static bool GetHasBeenThroughDragTutorial() { return Get("Drag"); }
	/// <summary>
	/// TutorialActivator sets this once the crosshair first rests on an enemy in the first tutorial
	/// mission.
	/// </summary>
	public static void SetHasBeenThroughDragTutorial(bool done) { Set("Drag", done); }
	public static bool GetHasBeenThroughSlomoTutorial() { return Get("Slomo"); }
	public static void SetHasBeenThroughSlomoTutorial(bool done) { Set("Slomo", done); }
	public static bool GetHasBeenThroughSquadChangeTutorial() { return Get("SquadChange"); }

	public static bool GetHasBeenThroughBossTutorial() { return Get("Boss"); }
	public static void SetHasBeenThroughBossTutorial(bool done) { Set("Boss", done); }
	public static void SetHasBeenThroughEndlessTutorial(bool done) { Set("Endless", done); }
	public static bool GetHasBeenThroughEndlesspopupTutorial() { return Get("EndlessPopup"); }
	public static void SetHasBeenThroughEndlesspopupTutorial(bool done) { Set("EndlessPopup", done); }

	public static bool GetHasBeenThroughStoreTutorial() { return Get("Store"); }
	public static bool GetHasBeenThroughStoreTutorialBuyGun() { return Get("StoreBuyGun"); }
	public static void SetHasBeenThroughStoreTutorialBuyGun(bool done) { Set("StoreBuyGun", done); }
}
