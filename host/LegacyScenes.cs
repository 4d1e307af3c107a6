using System.Linq;
using System.Reflection;
using UnityEngine;
using static SceneParts;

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
		Persistent<InAppHandler>();
		Persistent<LeaderBoardManager>();
		Persistent<NORRELIATapdaqHandler>(Ads);
		Transform ui = new GameObject("MainMenu").AddComponent<MainMenu>().transform;

		// The mission list: a mission a child, named by its number, with its text, reward and the XP that unlocks it;
		// its unlocked look is the button (a locked mission takes no tap).
		var list = Child("Missions", ui, typeof(LevelButtonsInitializer)).GetComponent<LevelButtonsInitializer>();
		list.message = Child("Message", ui, typeof(TextMesh)).GetComponent<TextMesh>();
		list.reward = Child("Reward", ui, typeof(TextMesh)).GetComponent<TextMesh>();
		list.scroll = Child("Scroll", ui, typeof(tk2dUIScrollableArea)).GetComponent<tk2dUIScrollableArea>();
		list.content = list.transform;
		Sniper3DLevelData[] missions = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Missions")._LevelData;
		for (int i = 0; i < missions.Length; i++)
		{
			var b = Child((i + 1).ToString(), list.transform, typeof(LevelButtonController)).GetComponent<LevelButtonController>();
			GameObject go = b.gameObject;
			(b.unlockXP, b.message, b.reward) = (missions[i].MinimumXP, missions[i].Message1, missions[i].CashCost);
			if (Resources.Load<LevelData>("LevelData/EP1LVL" + i).missionType == LevelData.MissionType.PointAtoB) b.type = LevelButtonController.MissionType.AtoB;
			b.currentState = Send("Current", go.transform, go, "OnSerialHuntPressed");
			b.currentState.AddComponent<tk2dSprite>();
			b.lockedState = Child("Locked", go.transform);
			Child("UnlockConditionText", b.lockedState.transform, typeof(TextMesh));
			b.missionNoTxt = new[] { Child("MissionNo", go.transform, typeof(TextMesh)).GetComponent<TextMesh>() };
			b.KPCount = new[] { Child("KP", go.transform, typeof(TextMesh)).GetComponent<TextMesh>() };
		}

		GameObject store = Off("Store", ui, typeof(InAppScreenHandler));
		// The effects: the store button glows; the title fades in.
		Child("Glow", Press("StoreButton", ui, () => store.SetActive(true)).transform, typeof(tk2dSprite), typeof(GlowScript));
		Child("Title", ui, typeof(tk2dSprite), typeof(FadeInSprite));
		Send("Close", store.transform, store, "OnClosePressed");
		Send("RemoveAds", store.transform, store, "removeAdsSelected");
		Send("Restore", store.transform, store, "restoreSelected");

		// The leaderboard: the top anchor bar, the tier bars (each with the player's and the others' look) and the last bar.
		var board = Child("Leaderboard", ui, typeof(LeaderboardViewHandler)).GetComponent<LeaderboardViewHandler>();
		Set(board, "positionBars", Enumerable.Range(0, 6).Select(i =>
		{
			Transform bar = Child("Bar" + i, board.transform).transform;
			bar.localPosition = new Vector3(0, 10 - 2 * i, 0);
			foreach (string look in i == 0 ? new string[0] : new[] { "Self", "Other" })
				Child("KillVal", Child(look, bar).transform, typeof(TextMesh));
			return bar;
		}).ToArray());
		Set(board, "rewardScreens", new[] { "Daily", "Weekly", "Monthly" }.Select(p => Child(p + "Rewards", board.transform)).ToArray());
		foreach (string p in new[] { "Daily", "Weekly", "Monthly" }) Send(p, board.transform, board.gameObject, "On" + p + "Pressed");
		GameObject error = Panel("ErrorScreen", ui, typeof(ErrorScreenHandler)).gameObject;
		Send("Retry", error.transform, error, "ErrorRetryPressed");
		GameObject news = Off("RewardPopup", ui, typeof(RewardPopupHandler));
		Send("Close", news.transform, news, "OnClosePressed");
	}

	/// <summary>
	/// The old result screen of the Level scene, hidden until the mission ends, with its level map.
	/// It reads the scene's PlayerScript and the object tagged SpawnManager.
	/// </summary>
	public static LevelCompleteFailScript ResultScreen()
	{
		var result = Off("LevelCompleteFail", null, typeof(LevelCompleteFailScript)).GetComponent<LevelCompleteFailScript>();
		result.OtherRoot = Child("OtherRoot", result.transform);
		Transform o = result.OtherRoot.transform;
		result.btnRetry = result.Retry_Button = Press("Retry", o, result.OnRetry);
		result.btnContinue = result.Continue_Btn = Press("Continue", o, result.OnNext);
		result.Home_Btn = Press("Home", o, result.OnHome);
		Press("Levels", o, result.onLevelSelection);
		result.DestroySections = Many("Kills", 6, o);
		result.DestroyText = result.DestroySections.Select(s => Off("Text", s.transform)).ToArray();
		result.rateUs = Off("RateUs", result.transform, typeof(RateUsScript)).GetComponent<RateUsScript>();
		var map = Off("LevelMap", result.transform, typeof(LevelSelection)).GetComponent<LevelSelection>();
		(result.LevelSelectionPanel, map.tweenTime) = (map.gameObject, 0.5f);
		// A slot takes a tap only while its collider is on.
		map.levels = Enumerable.Range(1, 12).Select(i =>
		{
			GameObject slot = Child("Level" + i, map.transform, typeof(BoxCollider), typeof(tk2dSprite));
			Child("Number", slot.transform, typeof(TextMesh));
			return Press(null, null, () => { if (slot.GetComponent<Collider>().enabled) map.onLevelButton(); }, slot);
		}).ToArray();
		return result;
	}

	/// <summary>The old tutorial of the Level scene (it hides itself on Awake); its power-up buttons have colliders.</summary>
	public static TutorialScript Tutorial()
	{
		var t = new GameObject("Tutorial").AddComponent<TutorialScript>();
		t.btnInVul = Child("InVul", t.transform, typeof(BoxCollider));
		t.btnHealthUp = Child("HealthUp", t.transform, typeof(BoxCollider));
		t.btnPowerUp = Child("PowerUp", t.transform, typeof(BoxCollider));
		return t;
	}

	/// <summary>A tk2d button: a tap sends the message to the target.</summary>
	static GameObject Send(string name, Transform parent, GameObject target, string message) => Press(name, parent, () => target.SendMessage(message));

	static void Set(object owner, string field, object value) =>
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
}
