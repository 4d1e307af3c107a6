using UnityEngine;

/// <summary>
/// The local copy of the player's wallet and owned weapons on the game server. ServerCallHandler
/// refreshes it from the server's replies; purchases in the game change it here first.
/// </summary>
public static class ServerPreference
{
	/// <summary>Whether this device has a wallet yet (the first server reply gives it one).</summary>
	public static bool HasWallet() { return PlayerPrefs.HasKey("ServerGold"); }
	public static int GetGold() { return PlayerPrefs.GetInt("ServerGold"); }
	public static int GetCash() { return PlayerPrefs.GetInt("ServerCash"); }
	/// <summary>Adds to the gold; a negative amount spends it.</summary>
	public static void AddGold(int amount) { PlayerPrefs.SetInt("ServerGold", GetGold() + amount); }
	/// <summary>Adds to the cash; a negative amount spends it.</summary>
	public static void AddCash(int amount) { PlayerPrefs.SetInt("ServerCash", GetCash() + amount); }
	/// <summary>Marks the weapon (one-based id) as bought.</summary>
	public static void SetIsWeaponPurchased(int weaponId, bool purchased) { PlayerPrefs.SetInt("WeaponPurchased" + weaponId, purchased ? 1 : 0); }
	/// <summary>Marks the rifle (one-based id) as bought.</summary>
	public static void SetIsRiflePurchased(int rifleId, bool purchased) { PlayerPrefs.SetInt("RiflePurchased" + rifleId, purchased ? 1 : 0); }
}
