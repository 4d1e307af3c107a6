using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Codes = ServerConstants.ResponceStatusCodes;

/// <summary>The game server's client against the server stand-in on a free port.</summary>
public class ServerClientTests : GameTest
{
	/// <summary>
	/// An empty component whose only role is to be the MonoBehaviour passed to the client calls.
	/// </summary>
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
		// If no callback arrives within three frames, result stays null and the assertion fails.
		Frames();
		Assert.NotNull(result);
		return result.Value;
	}

	[Fact]
	public void GetWeaponsKeepsTheWalletThatADeviceAlreadyHolds()
	{
		server.Start();
		Assert.Equal(Codes.Success, GetWeapons());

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
		// This is set after any server start, and it must still read 5 after the failed call.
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
		// The two starts differ only in the first argument, 0 versus 9, and only the 9 succeeds.
		ServerCallHandler.SyncMissionStart(host, 9f, 100f, 3f, 1, 4, (code, msg) => codes.Add(code));
		Frames();
		ServerCallHandler.SyncMissionComplete(host, 8f, 100f, 3f, 3, 4, 5, 100, 1, 4, (code, msg) => codes.Add(code));
		Frames();
		Assert.Equal(new[] { Codes.NotEnoughEnergy, Codes.Success, Codes.Success }, codes);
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
		// The 10 gold comes out of the cached server profile, 995 down to 985, while the local
		// coin count stays at 995.
		Assert.Equal(985, Constants.CachedServerData_GangBO.gold);
		Assert.Equal(995, Constants.getPlayerCoins());
		NoExceptions();
	}
}
