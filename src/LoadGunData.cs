using System.Collections.Generic;
using Sniper3DConstants;
using UnityEngine;

/// <summary>
/// The guns the store sells and the player shoots with, by the store's zero-based index (the
/// server's weapon id less one): name, price and currency from the server's weapon list, and the
/// stats from the local tables and the player's upgrades. The rifle page lists the same weapons.
/// </summary>
public class LoadGunData : SingeltonBase<LoadGunData>
{
	public class GunData
	{
		public string name;
		public int price;
		/// <summary>1 cash, 2 gold.</summary>
		public int currency;
		public bool isUnlocked;
		public int GunDamage, maxGunDamage;
		public float GunStability, maxGunStability;
		public float GunZoom, maxGunZoom;
		public int GunClipSize, maxGunClipSize;
		/// <summary>Seconds between two shots.</summary>
		public float GunRateOfFire;
	}

	public List<GunData> GunDataList = new List<GunData>();
	public List<GunData> RifleDataList = new List<GunData>();

	/// <summary>Rebuilds both lists from the server's weapon list, sorted by id.</summary>
	public void SetWeapons(List<WeaponBO> weapons)
	{
		GunDataList.Clear();
		RifleDataList.Clear();
		weapons.Sort((a, b) => a.id.CompareTo(b.id));
		for (int i = 0; i < weapons.Count; i++)
		{
			GunDataList.Add(Build(weapons[i], i, Constants.getIsGunUnLocked(i)));
			RifleDataList.Add(Build(weapons[i], i, Constants.getIsRifleUnLocked(i)));
		}
	}

	static GunData Build(WeaponBO weapon, int index, bool unlocked)
	{
		int stats = Mathf.Min(index, STATCONSTANTS.GunMinDamage.Length - 1);
		return new GunData
		{
			name = weapon.name,
			price = (int)weapon.buyingAmount,
			currency = weapon.cash_god,
			isUnlocked = unlocked,
			GunDamage = PreferenceManager.getAirGunDamage(index),
			maxGunDamage = STATCONSTANTS.GunMaxDamage[stats],
			GunStability = PreferenceManager.getAirGunStability(index),
			maxGunStability = STATCONSTANTS.GunMaxStability[stats],
			GunZoom = PreferenceManager.getAirGunZoom(index),
			maxGunZoom = STATCONSTANTS.GunMaxZoom[stats],
			GunClipSize = PreferenceManager.getAirGunCapacity(index),
			maxGunClipSize = STATCONSTANTS.GunMaxCapacity[stats],
			GunRateOfFire = PreferenceManager.getAirGunRateOfFire(index),
		};
	}
}
