// Stand-in for the Android local notifications plugin (LocalNotification) and Simple Android
// Notifications' icon enum: notifications are kept in a scheduled list that tests can read, and
// logged; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Entry
	{
		public int Id;
		public long DelayMs;
		public string Title, Message;
	}

	/// <summary>The notifications scheduled and not cancelled or cleared.</summary>
	public static readonly List<Entry> Scheduled = new List<Entry>();

	static LocalNotification() { Engine.ResetHooks.Add(Scheduled.Clear); }

	/// <summary>Schedules a notification; one with the same id is replaced.</summary>
	public static void SendNotification(int id, long delayMs, string title, string message, Color color, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default")
	{
		Scheduled.RemoveAll(e => e.Id == id);
		Scheduled.Add(new Entry { Id = id, DelayMs = delayMs, Title = title, Message = message });
		Debug.Log($"[notification] #{id} in {delayMs / 1000} s: {title}: {message}");
	}

	public static void CancelNotification(int id)
	{
		if (Scheduled.RemoveAll(e => e.Id == id) > 0) Debug.Log($"[notification] #{id} cancelled");
	}

	/// <summary>Clears every notification (here there is no tray, so the scheduled ones go).</summary>
	public static void ClearNotifications()
	{
		Scheduled.Clear();
		Debug.Log("[notification] cleared");
	}
}

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { }
}
