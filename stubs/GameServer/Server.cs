// Stand-in for the game's backend server: an HttpListener on the loopback address that keeps one
// player's profile and the weapon catalogue (both handed in as JSON at start) and answers
// ServerCallHandler's calls, plain JSON over POST. Every reply is {"status": a
// ServerConstants.ResponceStatusCodes name, "message", ...}; replies that touch the player carry
// "gang" (the profile). Routes:
//   weapons                 {}                                         -> gang, weaponList, slotsList
//   mission/start           {energy, health, stamina, episode, level}  -> gang (NotEnoughEnergy below 1 energy)
//   mission/complete        {energy, health, stamina, killPoints, xp, gold, cash, episode, level} -> gang
//   weapon/buy              {weaponId}  charges the weapon's discounted price in gold -> gang (NotEnoughGold)
//   inapp/verify            {purchase, signature}  always VerificationFailed (a success would carry the sku)
//   leaderboard/submit      {score[, gangId]}  keeps the latest score of each player (default: this player)
//   leaderboard             {type[, gangId]}  -> board {count, TotalUserCount, Top1/5/20/50Percent,
//                           daily/Weekly/MonthlyRemainingSeconds (to the next UTC day, Monday, month)}, rewards [], news [{message}] (given once)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server
	{
		/// <summary>A test switch: every reply becomes an HTTP error, or a body that is not JSON.</summary>
		public enum Faults { None, ErrorStatus, Unreadable }

		readonly HttpListener listener = new HttpListener();
		readonly JObject profile, catalogue;
		readonly List<string> calls = new List<string>();
		readonly Dictionary<long, long> scores = new Dictionary<long, long>();
		readonly List<string> news = new List<string>();
		public readonly string Url;
		public Faults Fault;

		public Server(int port, string profileJson, string catalogueJson)
		{
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			profile = JObject.Parse(profileJson);
			catalogue = JObject.Parse(catalogueJson);
		}

		/// <summary>A copy of the player's profile as it stands.</summary>
		public JObject Profile { get { lock (calls) return (JObject)profile.DeepClone(); } }
		/// <summary>The routes called so far, in order.</summary>
		public string[] Calls { get { lock (calls) return calls.ToArray(); } }
		/// <summary>The leaderboard: each player's latest score by gang id.</summary>
		public Dictionary<long, long> Scores { get { lock (calls) return new Dictionary<long, long>(scores); } }
		/// <summary>Queues a leaderboard notice for the player; the next leaderboard reply delivers it.</summary>
		public void AddNews(string message) { lock (calls) news.Add(message); }

		public void Start()
		{
			listener.Start();
			Task.Run(async () =>
			{
				// A failed exchange (a client that gave up) ends only that exchange; Stop ends the loop.
				while (listener.IsListening)
				{
					try { Serve(await listener.GetContextAsync()); }
					catch (Exception) { }
				}
			});
		}

		public void Stop() { listener.Close(); }

		void Serve(HttpListenerContext context)
		{
			string route = context.Request.Url.AbsolutePath.Trim('/');
			string text = new StreamReader(context.Request.InputStream).ReadToEnd();
			JObject reply;
			int status = 200;
			lock (calls)
			{
				calls.Add(route);
				try { reply = Answer(route, text.Trim().Length == 0 ? new JObject() : JObject.Parse(text)); }
				catch (Exception e) { reply = Reply("ServerError", e.Message); status = 400; }
			}
			if (reply == null) { reply = Reply("ServerError", "no route " + route); status = 404; }
			text = reply.ToString();
			if (Fault == Faults.ErrorStatus) { status = 500; text = "Internal Server Error"; }
			if (Fault == Faults.Unreadable) text = "<html>maintenance</html>";
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static JObject Reply(string status, string message) { return new JObject { ["status"] = status, ["message"] = message }; }

		JObject WithGang(string message)
		{
			JObject reply = Reply("Success", message);
			reply["gang"] = profile.DeepClone();
			return reply;
		}

		void Add(string field, double amount)
		{
			double sum = (double)profile[field] + amount;
			profile[field] = profile[field].Type == JTokenType.Integer ? (JToken)(long)sum : sum;
		}

		void SetMeters(JObject q)
		{
			profile["CurrentEnergy"] = (int)(float)q["energy"];
			profile["CurrentHealth"] = (int)(float)q["health"];
			profile["CurrentStamina"] = (int)(float)q["stamina"];
		}

		JObject Answer(string route, JObject q)
		{
			switch (route)
			{
				case "weapons":
					JObject reply = WithGang("weapons");
					foreach (var p in catalogue) reply[p.Key] = p.Value.DeepClone();
					return reply;
				case "mission/start":
					if ((float)q["energy"] < 1) return Reply("NotEnoughEnergy", "not enough energy");
					SetMeters(q);
					return WithGang("mission " + q["level"] + " started");
				case "mission/complete":
					SetMeters(q);
					Add("killPoints", (double)q["killPoints"]);
					Add("experiencePoints", (double)q["xp"]);
					Add("gold", (double)q["gold"]);
					Add("CashInHand", (double)q["cash"]);
					return WithGang("mission " + q["level"] + " complete");
				case "weapon/buy":
					JToken weapon = catalogue["weaponList"]["weapons"].FirstOrDefault(w => (int)w["id"] == (int)q["weaponId"]);
					if (weapon == null) return Reply("ServerError", "no weapon " + q["weaponId"]);
					if ((double)profile["gold"] < (double)weapon["discountedbuyingAmount"]) return Reply("NotEnoughGold", "not enough gold");
					Add("gold", -(double)weapon["discountedbuyingAmount"]);
					return WithGang("bought " + weapon["name"]);
				case "inapp/verify":
					return Reply("VerificationFailed", "purchase not verified");
				case "leaderboard/submit":
					scores[Player(q)] = (long)q["score"];
					return Reply("Success", "score saved");
				case "leaderboard":
					return Leaderboard(Player(q));
			}
			return null;
		}

		long Player(JObject q) { return (long?)q["gangId"] ?? (long)profile["GangId"]; }

		JObject Leaderboard(long player)
		{
			List<long> ranked = scores.Values.OrderByDescending(s => s).ToList();
			Func<int, long> top = percent => ranked.Count == 0 ? 0 : ranked[Math.Max(0, (int)Math.Ceiling(ranked.Count * percent / 100.0) - 1)];
			DateTime now = DateTime.UtcNow, day = now.Date.AddDays(1);
			long score;
			scores.TryGetValue(player, out score);
			JObject reply = Reply("Success", "leaderboard");
			reply["board"] = new JObject
			{
				["count"] = score,
				["TotalUserCount"] = ranked.Count,
				["Top1Percent"] = top(1), ["Top5Percent"] = top(5), ["Top20Percent"] = top(20), ["Top50Percent"] = top(50),
				["dailyRemainingSeconds"] = (day - now).TotalSeconds,
				["WeeklyRemainingSeconds"] = (day.AddDays(((int)DayOfWeek.Monday - (int)day.DayOfWeek + 7) % 7) - now).TotalSeconds,
				["MonthlyRemainingSeconds"] = (new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1) - now).TotalSeconds,
			};
			reply["rewards"] = new JArray();
			reply["news"] = new JArray(news.Select(m => new JObject { ["message"] = m }));
			news.Clear();
			return reply;
		}
	}
}
