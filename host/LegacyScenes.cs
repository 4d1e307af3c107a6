using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The older tk2d screens still in the code. The legacy main menu scene, "MainMenu": MainMenu, its
/// mission list, the old store and the leaderboard view (which holds the MainMenu), with the error
/// screen and the news popup. And two parts of the Level scene, for its builder to add: the old
/// result screen with its level map, and the old tutorial. A tk2d button sends its message to its
/// target when tapped: here each is a Button whose onClick does that (the host's `press PATH`).
/// </summary>
public static class LegacyScenes
{
	public static void MainMenu()
	{
		MenuScene.Persistent<InAppHandler>();
		MenuScene.Persistent<LeaderBoardManager>();
		MenuScene.Persistent<NORRELIATapdaqHandler>();
		Transform ui = new GameObject("MainMenu").AddComponent<MainMenu>().transform;

		// The mission list: a mission a child, named by its number, with its text, reward and the XP that unlocks it;
		// its unlocked look is the button (a locked mission takes no tap).
		var list = MenuScene.Child("Missions", ui, typeof(LevelButtonsInitializer)).GetComponent<LevelButtonsInitializer>();
		list.message = MenuScene.Child("Message", ui, typeof(TextMesh)).GetComponent<TextMesh>();
		list.reward = MenuScene.Child("Reward", ui, typeof(TextMesh)).GetComponent<TextMesh>();
		list.scroll = MenuScene.Child("Scroll", ui, typeof(tk2dUIScrollableArea)).GetComponent<tk2dUIScrollableArea>();
		list.content = list.transform;
		Sniper3DLevelData[] missions = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Missions")._LevelData;
		for (int i = 0; i < missions.Length; i++)
		{
			var b = MenuScene.Child((i + 1).ToString(), list.transform, typeof(LevelButtonController)).GetComponent<LevelButtonController>();
			GameObject go = b.gameObject;
			(b.unlockXP, b.message, b.reward) = (missions[i].MinimumXP, missions[i].Message1, missions[i].CashCost);
			if (Resources.Load<LevelData>("LevelData/EP1LVL" + i).missionType == LevelData.MissionType.PointAtoB) b.type = LevelButtonController.MissionType.AtoB;
			b.currentState = Send("Current", go.transform, go, "OnSerialHuntPressed");
			b.currentState.AddComponent<tk2dSprite>();
			b.lockedState = MenuScene.Child("Locked", go.transform);
			MenuScene.Child("UnlockConditionText", b.lockedState.transform, typeof(TextMesh));
			b.missionNoTxt = new[] { MenuScene.Child("MissionNo", go.transform, typeof(TextMesh)).GetComponent<TextMesh>() };
			b.KPCount = new[] { MenuScene.Child("KP", go.transform, typeof(TextMesh)).GetComponent<TextMesh>() };
		}

		GameObject store = MenuScene.Off("Store", ui, typeof(InAppScreenHandler));
		Press("StoreButton", ui, () => store.SetActive(true));
		Send("Close", store.transform, store, "OnClosePressed");
		Send("RemoveAds", store.transform, store, "removeAdsSelected");
		Send("Restore", store.transform, store, "restoreSelected");

		// The leaderboard: the top anchor bar, the tier bars (each with the player's and the others' look) and the last bar.
		var board = MenuScene.Child("Leaderboard", ui, typeof(LeaderboardViewHandler)).GetComponent<LeaderboardViewHandler>();
		Set(board, "positionBars", Enumerable.Range(0, 6).Select(i =>
		{
			Transform bar = MenuScene.Child("Bar" + i, board.transform).transform;
			bar.localPosition = new Vector3(0, 10 - 2 * i, 0);
			foreach (string look in i == 0 ? new string[0] : new[] { "Self", "Other" })
				MenuScene.Child("KillVal", MenuScene.Child(look, bar).transform, typeof(TextMesh));
			return bar;
		}).ToArray());
		Set(board, "rewardScreens", new[] { "Daily", "Weekly", "Monthly" }.Select(p => MenuScene.Child(p + "Rewards", board.transform)).ToArray());
		foreach (string p in new[] { "Daily", "Weekly", "Monthly" }) Send(p, board.transform, board.gameObject, "On" + p + "Pressed");
		GameObject error = MenuScene.Panel("ErrorScreen", ui, typeof(ErrorScreenHandler)).gameObject;
		Send("Retry", error.transform, error, "ErrorRetryPressed");
		GameObject news = MenuScene.Off("RewardPopup", ui, typeof(RewardPopupHandler));
		Send("Close", news.transform, news, "OnClosePressed");
	}

	/// <summary>
	/// The old result screen of the Level scene, hidden until the mission ends, with its level map.
	/// It reads the scene's PlayerScript and the object tagged SpawnManager.
	/// </summary>
	public static LevelCompleteFailScript ResultScreen()
	{
		var result = MenuScene.Off("LevelCompleteFail", null, typeof(LevelCompleteFailScript)).GetComponent<LevelCompleteFailScript>();
		result.OtherRoot = MenuScene.Child("OtherRoot", result.transform);
		Transform o = result.OtherRoot.transform;
		result.btnRetry = result.Retry_Button = Press("Retry", o, result.OnRetry);
		result.btnContinue = result.Continue_Btn = Press("Continue", o, result.OnNext);
		result.Home_Btn = Press("Home", o, result.OnHome);
		Press("Levels", o, result.onLevelSelection);
		result.DestroySections = MenuScene.Many("Kills", 6, o);
		result.DestroyText = result.DestroySections.Select(s => MenuScene.Off("Text", s.transform)).ToArray();
		result.rateUs = MenuScene.Off("RateUs", result.transform, typeof(RateUsScript)).GetComponent<RateUsScript>();
		var map = MenuScene.Off("LevelMap", result.transform, typeof(LevelSelection)).GetComponent<LevelSelection>();
		(result.LevelSelectionPanel, map.tweenTime) = (map.gameObject, 0.5f);
		// A slot takes a tap only while its collider is on.
		map.levels = Enumerable.Range(1, 12).Select(i =>
		{
			GameObject slot = MenuScene.Child("Level" + i, map.transform, typeof(BoxCollider), typeof(tk2dSprite));
			MenuScene.Child("Number", slot.transform, typeof(TextMesh));
			return Press(null, null, () => { if (slot.GetComponent<Collider>().enabled) map.onLevelButton(); }, slot);
		}).ToArray();
		return result;
	}

	/// <summary>The old tutorial of the Level scene (it hides itself on Awake); its power-up buttons have colliders.</summary>
	public static TutorialScript Tutorial()
	{
		var t = new GameObject("Tutorial").AddComponent<TutorialScript>();
		t.btnInVul = MenuScene.Child("InVul", t.transform, typeof(BoxCollider));
		t.btnHealthUp = MenuScene.Child("HealthUp", t.transform, typeof(BoxCollider));
		t.btnPowerUp = MenuScene.Child("PowerUp", t.transform, typeof(BoxCollider));
		return t;
	}

	/// <summary>A button that does onClick when pressed (on the given object, or a new child).</summary>
	static GameObject Press(string name, Transform parent, UnityAction onClick, GameObject on = null)
	{
		GameObject go = on ?? MenuScene.Child(name, parent);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	/// <summary>A tk2d button: a tap sends the message to the target.</summary>
	static GameObject Send(string name, Transform parent, GameObject target, string message) => Press(name, parent, () => target.SendMessage(message));

	static void Set(object owner, string field, object value) =>
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
}
