using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Codes = ServerConstants.ResponceStatusCodes;

/// <summary>The game server's client against the server stand-in on a free port.</summary>
public class ServerClientTests : GameTest
{
	class Caller : MonoBehaviour { }

	readonly string savedUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
	readonly GameServer.Server server;
	Caller host;

	public ServerClientTests()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer.Server(port, FakeServer.GangInfo, FakeServer.WeaponResponse);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		Engine.Build(() => host = new GameObject("caller").AddComponent<Caller>());
	}

	public override void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", savedUrl);
		base.Dispose();
	}

	/// <summary>Runs frames until the callback has come.</summary>
	static void Frames() { for (int i = 0; i < 3; i++) Engine.Step(Engine.FrameTime); }

	Codes GetWeapons()
	{
		Codes? result = null;
		ServerCallHandler.GetWeapons(host, (code, msg) => result = code);
		Frames();
		Assert.NotNull(result);
		return result.Value;
	}

	[Fact]
	public void GetWeaponsFillsTheCatalogueProfileAndWallet()
	{
		server.Start();

		Assert.Equal(Codes.Success, GetWeapons());

		List<LoadGunData.GunData> guns = SingeltonBase<LoadGunData>.Instance.GunDataList;
		Assert.Equal(29, guns.Count);
		Assert.Equal(29, SingeltonBase<LoadGunData>.Instance.RifleDataList.Count);
		Assert.Equal(("Legacy Sniper", 1750, 1), (guns[0].name, guns[0].price, guns[0].currency));
		Assert.Equal(("Sharp Shooter", 20, 2), (guns[1].name, guns[1].price, guns[1].currency));
		Assert.Equal(("Lupus", 250000, 1), (guns[28].name, guns[28].price, guns[28].currency));
		Assert.Equal(2, Constants.discountedWeaponInfo.id);
		Assert.Equal(10f, Constants.discountedWeaponInfo.discountedbuyingAmount);
		Assert.Equal(990, Constants.getPlayerCoins());
		Assert.Equal(98550, Constants.getPlayerCash());
		Assert.Equal(11, PreferenceManager.getXP());
		Assert.Equal(38291, Constants.CachedServerData_GangBO.GangId);
		Assert.Equal(new[] { "weapons" }, server.Calls);

		// A device that has a wallet keeps it: what it spent locally is not undone.
		Constants.decrementPlayerCoins(40);
		Assert.Equal(Codes.Success, GetWeapons());
		Assert.Equal(950, Constants.getPlayerCoins());
		NoExceptions();
	}

	[Theory]
	[InlineData(null, Codes.NetworkError)]
	[InlineData(GameServer.Server.Faults.ErrorStatus, Codes.ServerError)]
	[InlineData(GameServer.Server.Faults.Unreadable, Codes.InvalidResponse)]
	public void AFailedCallGivesAFailureCodeAndChangesNothing(GameServer.Server.Faults? fault, Codes expected)
	{
		if (fault != null)
		{
			server.Fault = fault.Value;
			server.Start();
		}
		Constants.setPlayerCoins(5);

		Assert.Equal(expected, GetWeapons());

		Assert.Empty(SingeltonBase<LoadGunData>.Instance.GunDataList);
		Assert.Null(Constants.discountedWeaponInfo);
		Assert.Equal(5, Constants.getPlayerCoins());
		NoExceptions();
	}

	[Fact]
	public void MissionSyncAndGameplayPurchaseUpdateTheServersProfile()
	{
		server.Start();
		GetWeapons();
		var codes = new List<Codes>();

		ServerCallHandler.SyncMissionStart(host, 0f, 100f, 3f, 1, 4, (code, msg) => codes.Add(code));
		Frames();
		ServerCallHandler.SyncMissionStart(host, 9f, 100f, 3f, 1, 4, (code, msg) => codes.Add(code));
		Frames();
		ServerCallHandler.SyncMissionComplete(host, 8f, 100f, 3f, 3, 4, 5, 100, 1, 4, (code, msg) => codes.Add(code));
		Frames();
		Assert.Equal(new[] { Codes.NotEnoughEnergy, Codes.Success, Codes.Success }, codes);
		Assert.Equal(22, (int)server.Profile["killPoints"]);
		Assert.Equal(995, (int)server.Profile["gold"]);
		Assert.Equal(98650, (int)server.Profile["CashInHand"]);
		Assert.Equal(8, (int)server.Profile["CurrentEnergy"]);
		Assert.Equal(15, PreferenceManager.getXP());
		Assert.Equal(995, Constants.getPlayerCoins());
		Assert.Equal(98650, Constants.getPlayerCash());

		// Sharp Shooter (store index 1) costs 10 gold after its discount; Volley Gun (10) costs 2000.
		var bought = new List<(Codes, int)>();
		ServerCallHandler.BuyWeaponFromGameplay(host, 1, (code, msg, gun) => bought.Add((code, gun)));
		Frames();
		ServerCallHandler.BuyWeaponFromGameplay(host, 10, (code, msg, gun) => bought.Add((code, gun)));
		Frames();
		Assert.Equal(new[] { (Codes.Success, 1), (Codes.NotEnoughGold, 10) }, bought);
		Assert.Equal(985, (int)server.Profile["gold"]);
		Assert.Equal(985, Constants.CachedServerData_GangBO.gold);
		Assert.Equal(995, Constants.getPlayerCoins());
		NoExceptions();
	}

	[Fact]
	public void PurchaseVerificationIsRefused()
	{
		server.Start();
		GetWeapons();
		Codes? result = null;
		string sku = "unset";

		ServerCallHandler.VerifyInappPurchase(host, "{\"productId\":\"szsgems1\"}", "signature", (code, msg, id) => { result = code; sku = id; });
		Frames();

		Assert.Equal(Codes.VerificationFailed, result);
		Assert.Null(sku);
		Assert.Equal(990, Constants.getPlayerCoins());
		Assert.Equal(990, (int)server.Profile["gold"]);
		NoExceptions();
	}

	[Fact]
	public async Task TheLeaderboardRanksTheSubmittedScores()
	{
		server.Start();
		using (var client = new HttpClient())
		{
			for (int i = 1; i <= 9; i++)
			{
				var body = new StringContent("{\"gangId\":" + i + ",\"score\":" + i * 100 + "}", Encoding.UTF8, "application/json");
				(await client.PostAsync(server.Url + "leaderboard/submit", body)).EnsureSuccessStatusCode();
			}
		}
		server.AddNews("You finished in the top 20%.");
		ServerCallHandler.SubmitLeaderboardScore(host, 650, (code, msg) => { });
		Frames();

		LeaderBoard board = null;
		List<LeaderBoardNewsBo> news = null;
		ServerCallHandler.GetLeaderboard(host, 2, (code, msg, b, rewards, n) => { board = b; news = n; });
		Frames();

		Assert.Equal(650, server.Scores[38291]);
		Assert.Equal(650, board.count);
		Assert.Equal(10, board.TotalUserCount);
		// Ranked: 900 800 700 650 600 ...; top 20% are the first two, top 50% the first five.
		Assert.Equal(new long[] { 900, 900, 800, 600 }, new[] { board.Top1Percent, board.Top5Percent, board.Top20Percent, board.Top50Percent });
		Assert.InRange(board.dailyRemainingSeconds, 0, 86400);
		Assert.InRange(board.WeeklyRemainingSeconds, board.dailyRemainingSeconds, 7 * 86400);
		Assert.Equal("You finished in the top 20%.", Assert.Single(news).message);

		ServerCallHandler.GetLeaderboard(host, 2, (code, msg, b, rewards, n) => news = n);
		Frames();
		Assert.Empty(news);
		NoExceptions();
	}
}
