using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>Analytics and the leaderboard, from the host's scenes.</summary>
public class ServicesJobsTests : MenuTest
{
	[Fact]
	public void TheFlowFromTheSplashToTheShopAndABoughtGunIsLogged()
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
		// Five seconds let the splash run on to the menu, which OpenStore's taps need.
		Load("Splash", 5);
		// The splash's own manager stays, though GameState's Awake logged through it before the manager's Awake.
		Assert.Equal("GAManager", SingeltonBase<GAManager>.Instance.name);
		OpenStore();
		Tap("NewStoreScript", "onSniperButton", "2");
		Tap("NewStoreScript", "OnBuyGun");
		// SpecialOffer events are filtered out, so the check covers only navigation and purchase
		// events and their order.
		Assert.Equal(new[] { "design:SplashStart", "design:SplashStart:Gunshop", "design:Gunshop", "design:SplashStart:Gunshop:Gunshop", "design:Gunshop:Buy", "design:Gunshop:Buy:Success" },
			GameAnalytics.Events.Where(e => !e.Contains("SpecialOffer")));

		LevelTest.Win(1);
		Assert.Contains("progression:Complete:CartoonEnv:Success:Mission1:0", GameAnalytics.Events);
		Assert.DoesNotContain(GameAnalytics.Events, e => e.Contains("Boss"));
		NoExceptions();
	}

	[Fact]
	public async Task TheMissionScoreIsRankedAndTheBoardShowsStandingTiersAndNewsAndRetriesAFailedFetch()
	{
		// Four other gangs post scores from 1000 to 4000, each with an id equal to its score. With
		// the player, that makes the 5 participants shown below.
		using (var client = new HttpClient())
			foreach (int other in new[] { 1000, 2000, 3000, 4000 })
				(await client.PostAsync(Server.Url + "leaderboard/submit", new StringContent("{\"gangId\":" + other + ",\"score\":" + other + "}"))).EnsureSuccessStatusCode();
		Assert.True(Scenes.FetchWeapons());
		Load("MainMenu", 1);
		// A mission's end submits the new total and the Play Games totals; a mission's start reads the total back.
		Engine.Call("LeaderBoardManager", "OnAddScoreToLeaderBorad", "2500");
		PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
		PlayServicesManager.SubmitScoreKILLS(3);
		PlayServicesManager.SubmitScoreHUNTS(1);
		Engine.Call("LeaderBoardManager", "GetPlayerScore");
		Engine.Run(0.1f);
		Assert.Equal(2500, Server.Scores[38291]);
		Assert.Equal(2500, PreferenceManager.getLeaderBoardScore());
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("[PlayGames]"));

		Server.AddNews("Top 50% yesterday");
		Server.AddNews("Top 20% last week");
		Press("MainMenu/Leaderboard/Daily");
		Engine.Run(0.1f);
		Assert.Equal("5 PARTICIPANTS", Text("MainMenu/Leaderboard/participants"));
		Assert.EndsWith(" MINUTES REMAINING.", Text("MainMenu/Leaderboard/timer"));
		// Ranked 4000 3000 2500 2000 1000: the top 1, 5 and 20% start at 4000, the top 50% at 2500, where the player stands.
		Assert.Equal(new[] { "4,000", "4,000", "4,000", "you 2,500", "0" }, Enumerable.Range(1, 5).Select(i => $"MainMenu/Leaderboard/Bar{i}/")
			.Select(b => Find(b + "Self").activeSelf ? "you " + Text(b + "Self/KillVal") : Text(b + "Other/KillVal")));
		Assert.True(Find("MainMenu/Leaderboard/DailyRewards").activeSelf && !Find("MainMenu/Leaderboard/WeeklyRewards").activeSelf);
		Assert.Equal("Top 50% yesterday", Text("MainMenu/RewardPopup/messageTxt"));
		Press("MainMenu/RewardPopup/Close");
		// News shows one item at a time in the order added; closing the first brings up the
		// second.
		Assert.Equal("Top 20% last week", Text("MainMenu/RewardPopup/messageTxt"));
		Press("MainMenu/RewardPopup/Close");
		Assert.False(Find("MainMenu/RewardPopup").activeSelf);

		Server.Fault = GameServer.Server.Faults.ErrorStatus;
		Press("MainMenu/Leaderboard/Weekly");
		Engine.Run(1);
		Assert.True(In("MainMenu/ErrorScreen"));
		// With the server failing, the weekly tab shows the error screen. After the fault is
		// cleared, Retry loads the weekly board.
		Assert.Equal("COULD NOT CONNECT. PLEASE TRY AGAIN.", Text("MainMenu/ErrorScreen/errorTxt"));
		Server.Fault = GameServer.Server.Faults.None;
		Press("MainMenu/ErrorScreen/Retry");
		Engine.Run(1);
		Assert.False(In("MainMenu/ErrorScreen"));
		Assert.True(Find("MainMenu/Leaderboard/WeeklyRewards").activeSelf && !Find("MainMenu/Leaderboard/DailyRewards").activeSelf);
		NoExceptions();
	}
}
