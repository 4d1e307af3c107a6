// Stand-in for the GameAnalytics SDK: every event the game sends is recorded in a list that tests can
// read, and logged; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start, Complete, Fail }

	public static class GameAnalytics
	{
		/// <summary>The events sent, as text: "design:name", "progression:status:p1:p2:p3:score",
		/// "business:currency:amount:itemType:itemId:cartType".</summary>
		public static readonly List<string> Events = new List<string>();

		static GameAnalytics() { Engine.ResetHooks.Add(Events.Clear); }

		static void Record(string e)
		{
			Events.Add(e);
			Debug.Log("[GameAnalytics] " + e);
		}

		public static void NewDesignEvent(string eventName) => Record("design:" + eventName);

		public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, string p3, int score) =>
			Record($"progression:{status}:{p1}:{p2}:{p3}:{score}");

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) =>
			Record($"business:{currency}:{amount}:{itemType}:{itemId}:{cartType}");
	}
}
