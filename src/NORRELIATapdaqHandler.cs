using UnityEngine;

/// <summary>
/// The game's ads through Tapdaq: the interstitial shown on leaving a mission, the ad at the end
/// of a mission (or a cross-promotion when there is none), and the menu banner. Each mission
/// preloads its ads keyed by the level: a video on odd levels, an interstitial on even ones, as
/// AdManager chooses. Once ads are removed nothing is loaded or shown. The flag is kept as
/// PreferenceManager.AdsRemoved, which AdManager reads too.
/// </summary>
public class NORRELIATapdaqHandler : SingeltonBase<NORRELIATapdaqHandler>
{
	/// <summary>Spinner shown while an in-app purchase is under way.</summary>
	public GameObject waitForAdToLoadAnimation;
	public GameObject ThankForInappPanel;

	AdTypes adType, levelEndAdType;
	bool levelEndAdLoaded, levelEndAdShown;

	public bool AreAdsRemoved
	{
		get { return PreferenceManager.AdsRemoved; }
		set { PreferenceManager.AdsRemoved = value; }
	}

	static AdTypes AdTypeFor(int level)
	{
		return level % 2 != 0 ? AdTypes.Video : AdTypes.Interstitial;
	}

	public void LoadAd(int level)
	{
		if (AreAdsRemoved)
			return;
		adType = AdTypeFor(level);
		TapdaqManager.Instance.LoadAd(adType);
	}

	public void RequestLevelEndAd(int level)
	{
		if (AreAdsRemoved)
			return;
		levelEndAdType = AdTypeFor(level);
		TapdaqManager.Instance.LoadAd(levelEndAdType);
		levelEndAdLoaded = true;
	}

	public void ShowAd()
	{
		if (!AreAdsRemoved)
			Show(adType);
	}

	/// <summary>Shows the level-end ad once per request.</summary>
	public void ShowLevelEndAd()
	{
		levelEndAdShown = levelEndAdLoaded && !AreAdsRemoved;
		levelEndAdLoaded = false;
		if (levelEndAdShown)
			Show(levelEndAdType);
	}

	/// <summary>After ShowLevelEndAd: when it had no ad to show, a cross-promotion takes its place.</summary>
	public void ShowCrossPromotionOnNoInventory(int level)
	{
		if (AreAdsRemoved || levelEndAdShown)
			return;
		Debug.Log("Cross-promotion after level " + level);
		TapdaqManager.Instance.ShowInterstitial();
	}

	/// <summary>Hides the menu banner.</summary>
	public void CloseMenuAd()
	{
		AdManager.hideAdmob();
	}

	static void Show(AdTypes type)
	{
		if (type == AdTypes.Video)
			TapdaqManager.Instance.ShowVideo();
		else
			TapdaqManager.Instance.ShowInterstitial();
	}
}
