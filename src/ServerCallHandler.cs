using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sniper3DConstants;
using Sniper3DConstantsAndroid;
using UnityEngine;
using UnityEngine.Networking;
using Codes = ServerConstants.ResponceStatusCodes;

/// <summary>
/// The game server's client. Each call posts JSON to a route of ServerConstants.ServerURL from a
/// coroutine on the given behaviour, keeps the profile the reply carries in
/// Constants.CachedServerData_GangBO, and calls back with the reply's status code; no answer, an
/// error status or a reply that cannot be read gives a failure code and changes nothing.
/// </summary>
public static class ServerCallHandler
{
	class Reply
	{
		public Codes? status;
		public string message;
		public GangBO gang;
		public WeaponList weaponList;
		public string sku;
		public LeaderBoard board;
		public List<LeaderboarRewardBO> rewards;
		public List<LeaderBoardNewsBo> news;
	}

	class WeaponList
	{
		public List<WeaponBO> weapons;
	}

	/// <summary>Fetches the weapon catalogue into LoadGunData and the profile; a device without a wallet yet takes the profile's.</summary>
	public static void GetWeapons(MonoBehaviour host, Action<Codes, string> callback)
	{
		Post(host, "weapons", new { }, (code, msg, reply) =>
		{
			if (code == Codes.Success)
			{
				Constants.discountedWeaponInfo = reply.weaponList.weapons.Find(w => w.discount > 0);
				SingeltonBase<LoadGunData>.Instance.SetWeapons(reply.weaponList.weapons);
				// The player's health meter starts from the profile's health.
				if (UnityEngine.Object.FindObjectOfType<HealthManager>() != null)
				{
					HealthManager.SetHealthValues(reply.gang.CurrentHealth, reply.gang.MaxHealth, reply.gang.healthInterval);
				}
				if (!ServerPreference.HasWallet())
				{
					Constants.setPlayerCoins(reply.gang.gold);
					Constants.setPlayerCash((int)reply.gang.CashInHand);
				}
			}
			callback(code, msg);
		});
	}

	/// <summary>Tells the server a mission starts; it answers NotEnoughEnergy when the energy is short.</summary>
	public static void SyncMissionStart(MonoBehaviour host, float energy, float health, float stamina, int episode, int level, Action<Codes, string> callback)
	{
		Post(host, "mission/start", new { energy, health, stamina, episode, level }, (code, msg, reply) => callback(code, msg));
	}

	/// <summary>Sends the mission's rewards; once the server has added them, so does the local wallet.</summary>
	public static void SyncMissionComplete(MonoBehaviour host, float energy, float health, float stamina, int killPoints, int xp, int gold, int cash, int episode, int level, Action<Codes, string> callback)
	{
		Post(host, "mission/complete", new { energy, health, stamina, killPoints, xp, gold, cash, episode, level }, (code, msg, reply) =>
		{
			if (code == Codes.Success)
			{
				Constants.incrementPlayerCoins(gold);
				Constants.incrementPlayerCash(cash);
			}
			callback(code, msg);
		});
	}

	/// <summary>Buys the gun (the store's zero-based index) with the server's gold; the caller charges the local wallet.</summary>
	public static void BuyWeaponFromGameplay(MonoBehaviour host, int gunId, Action<Codes, string, int> callback)
	{
		Post(host, "weapon/buy", new { weaponId = gunId + 1 }, (code, msg, reply) => callback(code, msg, gunId));
	}

	/// <summary>Has the server check a store purchase; the callback gets the purchased sku.</summary>
	public static void VerifyInappPurchase(MonoBehaviour host, string purchaseJson, string signature, Action<Codes, string, string> callback)
	{
		Post(host, "inapp/verify", new { purchase = purchaseJson, signature }, (code, msg, reply) => callback(code, msg, reply == null ? null : reply.sku));
	}

	/// <summary>Reads the player's standing on the leaderboard of the period (1 daily, 2 weekly, 3 monthly).</summary>
	public static void GetLeaderboard(MonoBehaviour host, int type, Action<Codes, string, LeaderBoard, List<LeaderboarRewardBO>, List<LeaderBoardNewsBo>> callback)
	{
		Post(host, "leaderboard", new { type }, (code, msg, reply) =>
		{
			if (code == Codes.Success)
			{
				callback(code, msg, reply.board, reply.rewards, reply.news);
				return;
			}
			callback(code, msg, null, null, null);
		});
	}

	/// <summary>Sends the player's leaderboard total.</summary>
	public static void SubmitLeaderboardScore(MonoBehaviour host, int score, Action<Codes, string> callback)
	{
		Post(host, "leaderboard/submit", new { score }, (code, msg, reply) => callback(code, msg));
	}

	public static void PrintMessageInLog(string message)
	{
		Debug.Log("Server: " + message);
	}

	static void Post(MonoBehaviour host, string route, object args, Action<Codes, string, Reply> done)
	{
		host.StartCoroutine(Send(route, args, done));
	}

	static IEnumerator Send(string route, object args, Action<Codes, string, Reply> done)
	{
		JObject body = JObject.FromObject(args);
		body["appType"] = AppInfo.AppType;
		body["buildType"] = AppInfo.BuildType;
		UnityWebRequest request = new UnityWebRequest(ServerConstants.ServerURL + route, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(body.ToString())));
		request.SetRequestHeader("Content-Type", "application/json");
		yield return request.SendWebRequest();
		if (request.isNetworkError || request.isHttpError)
		{
			PrintMessageInLog(route + ": " + request.error);
			done(request.isNetworkError ? Codes.NetworkError : Codes.ServerError, request.error, null);
			yield break;
		}
		Reply reply = null;
		try
		{
			reply = JsonConvert.DeserializeObject<Reply>(request.downloadHandler.text);
		}
		catch (JsonException)
		{
		}
		if (reply == null || reply.status == null)
		{
			PrintMessageInLog(route + ": unreadable reply");
			done(Codes.InvalidResponse, "unreadable reply", null);
			yield break;
		}
		if (reply.gang != null)
		{
			Constants.CachedServerData_GangBO = reply.gang;
		}
		done(reply.status.Value, reply.message, reply);
	}
}
