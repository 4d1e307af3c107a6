using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The special offer: a discount on a gun the player does not own, the next one in store order
/// after the gun in use, for OfferDays days. Only guns sold for gold qualify, as the offer screens
/// weigh its price against the player's gold. The mission window and the gameplay offer panel show
/// it with its countdown; they renew it when it ends or is bought. The end time and the offer and
/// try-gun counters are kept in PlayerPrefs.
/// </summary>
public class SmartDiscountManager : SingeltonBase<SmartDiscountManager>
{
	/// <summary>
	/// A struct: callers copy it, change a field and write it back to RunningOfferObject.
	/// </summary>
	public struct DiscountedGunData
	{
		/// <summary>Zero-based store index of the gun.</summary>
		public int GunId;
		/// <summary>Index into the offer screens' gun models.</summary>
		public int gunModelIndex;
		public string GunName;
		public int DiscountPercentage;
		public int OriginalPrice;
		public int DiscountedPrice;
		/// <summary>The in-app product that buys the offer instead of gold.</summary>
		public string inappString;
	}

	public DiscountedGunData RunningOfferObject;
	/// <summary>1 while RunningOfferObject holds a gun to offer, 0 when every gold gun is owned.</summary>
	public int GunFound;
	public int OfferDays = 2;
	/// <summary>Percent off the list price.</summary>
	public int Discount = 50;

	void Start()
	{
		CalculateDiscountForCurrentGun();
	}

	/// <summary>
	/// Offers the first gold gun not owned after the selected gun, wrapping round the store list.
	/// With none left, GunFound is 0 and the last offer stays as it was.
	/// </summary>
	public void CalculateDiscountForCurrentGun()
	{
		List<LoadGunData.GunData> guns = SingeltonBase<LoadGunData>.Instance.GunDataList;
		GunFound = 0;
		for (int i = 1; i <= guns.Count && GunFound == 0; i++)
		{
			int gun = (PreferenceManager.getSelectedGun() + i) % guns.Count;
			if (guns[gun].currency != 2 || Constants.getIsGunUnLocked(gun))
				continue;
			GunFound = 1;
			RunningOfferObject = new DiscountedGunData
			{
				GunId = gun,
				gunModelIndex = gun,
				GunName = guns[gun].name,
				DiscountPercentage = Discount,
				OriginalPrice = guns[gun].price,
				DiscountedPrice = guns[gun].price * (100 - Discount) / 100,
				inappString = "specialoffer" + gun,
			};
		}
	}

	public TimeSpan RemainingOfferTime()
	{
		return OfferEndTime - DateTime.Now;
	}

	/// <summary>DateTime.MinValue until the first offer is started.</summary>
	public DateTime OfferEndTime
	{
		get
		{
			long binary;
			return long.TryParse(PlayerPrefs.GetString("OfferEndTime"), out binary) ? DateTime.FromBinary(binary) : DateTime.MinValue;
		}
		set { PlayerPrefs.SetString("OfferEndTime", value.ToBinary().ToString()); }
	}

	/// <summary>Offers bought, with coins or in-app.</summary>
	public int LastIAPClaimed { get { return PlayerPrefs.GetInt("LastIAPClaimed"); } set { PlayerPrefs.SetInt("LastIAPClaimed", value); } }

	// Failures and wins counted toward showing the offer after a mission.
	public int LevelFailedTimes { get { return PlayerPrefs.GetInt("LevelFailedTimes"); } set { PlayerPrefs.SetInt("LevelFailedTimes", value); } }
	public int BossFailedTimes { get { return PlayerPrefs.GetInt("BossFailedTimes"); } set { PlayerPrefs.SetInt("BossFailedTimes", value); } }
	public int NormalMissionCompleteTimes { get { return PlayerPrefs.GetInt("NormalMissionCompleteTimes"); } set { PlayerPrefs.SetInt("NormalMissionCompleteTimes", value); } }
	public int EndlessMissionCompleteTimes { get { return PlayerPrefs.GetInt("EndlessMissionCompleteTimes"); } set { PlayerPrefs.SetInt("EndlessMissionCompleteTimes", value); } }

	/// <summary>The boss try-gun screen: 0 until the first boss mission, 1 during it (shown if it is failed), 2 after the next win.</summary>
	public int ShouldShowTryGunScreen { get { return PlayerPrefs.GetInt("ShouldShowTryGunScreen"); } set { PlayerPrefs.SetInt("ShouldShowTryGunScreen", value); } }
	/// <summary>The try-gun offer: 0 none, 1 accepted (the mission restarts), 2 done.</summary>
	public int TryGunOfferActive { get { return PlayerPrefs.GetInt("TryGunOfferActive"); } set { PlayerPrefs.SetInt("TryGunOfferActive", value); } }
	/// <summary>The gun of the last try-gun offer taken.</summary>
	public int GunShownInTryOffer { get { return PlayerPrefs.GetInt("GunShownInTryOffer"); } set { PlayerPrefs.SetInt("GunShownInTryOffer", value); } }
}
