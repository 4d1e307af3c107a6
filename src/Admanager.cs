/*
 * Holds ad unit identifiers, placement tags and shared ad state as statics, and sends the
 * full-screen ad flow through TapdaqManager. RequestAdMobInterstitial picks a video or an
 * interstitial from the parity of Constants.Selected_Level, loads it and records the choice in
 * loadedAdType. ShowAdmonInterstitial later reads that field to call the matching show method, so
 * a request has to come first. The load and show methods that have bodies do nothing once
 * PreferenceManager.AdsRemoved is true, while hideAdmob runs without that check.
 */
using UnityEngine;

public class AdManager
{
    public const string FB_LIKE = "https://www.facebook.com";
    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    public static void RequestAdmobBanner()
    {
    }

    public static void ShowAdmobBanner()
    {
    }

    public static void HideAdmobBanner()
    {
    }

    public static void RequestAdMobInterstitial()
    {
        // Purchased ad removal stops the request before anything loads or loadedAdType changes, so
        // loadedAdType keeps whatever an earlier request recorded.
        if (PreferenceManager.AdsRemoved)
            return;
        Debug.Log("Mopub Inside RequestAdMobInterstitial");
        // Odd levels get a video and even levels an interstitial. Level 3 gives 3 % 2 = 1, a
        // video, and level 4 gives 0, an interstitial. A negative odd level such as -3 yields -1,
        // which is still non-zero and so is also a video.
        if (Constants.Selected_Level % 2 != 0)
        {
            Debug.Log("Tapdaq video load request");
            TapdaqManager.Instance.LoadAd(AdTypes.Video);
            // Recorded so that ShowAdmonInterstitial knows which show call pairs with this load.
            loadedAdType = AdTypes.Video;
        }
        else if (Constants.Selected_Level % 2 == 0)
        {
            TapdaqManager.Instance.LoadAd(AdTypes.Interstitial);
            loadedAdType = AdTypes.Interstitial;
            Debug.Log("Tapdaq full load request");
        }
        else
            Debug.Log("Tapdaq No request sent");
    }

    public static bool Islaunched = false;
    /// <summary>
    /// Shows whichever ad type the latest RequestAdMobInterstitial recorded, and shows nothing if
    /// loadedAdType is neither Video nor Interstitial. This method does not check whether the ad
    /// has finished loading.
    /// </summary>
    public static void ShowAdmonInterstitial()
    {
        if (PreferenceManager.AdsRemoved)
            return;
        Debug.Log("Mopub Inside ShowAdmonInterstitial");

        if (loadedAdType == AdTypes.Video)
        {
            Debug.Log("Tapdaq video show request");
            TapdaqManager.Instance.ShowVideo();
        }
        else if (loadedAdType == AdTypes.Interstitial)
        {
            Debug.Log("Tapdaq full show request");
            TapdaqManager.Instance.ShowInterstitial();
        }
    }

    public static void cacheChartBoost()
    {
    }

    public static void showChartBoost()
    {
    }

    public static void loadBanner()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            try
            {
            }
            catch { }
        }
    }

    public static void showAdmob()
    {

        if (!PreferenceManager.AdsRemoved)
        {
            try
            {
            }
            catch { }
        }
    }

    public static void hideAdmob()
    {
        try
        {
            Debug.Log("Banner is now Hide");
        }
        catch { }
    }

    public static bool areAdsInitialized = false;

    public static void ShowPHContent(string tag)
    {
    }
    public const int P_ANDROID = 0;
    public const int P_AMAZON = 1;
    /// <summary>
    /// PLATFORM is fixed at compile time to P_ANDROID (0); P_AMAZON (1) is the other defined value.
    /// </summary>
    public const int PLATFORM = P_ANDROID;
    /// <summary>
    /// Placement tag strings, of the kind ShowPHContent accepts as its tag argument.
    /// </summary>
    public const string PH_GAMELAUNCH = @"game_launch";
    public const string PH_GAMELAUNCH_ADS = @"ads_game_launch";
    public const string PH_GAMERESUME = @"game_resume";
    public const string PH_LEVELCOMPLETE = @"level_complete";
    public const string PH_STOREOPEN = @"store_open";
    public const string PH_MAINMENU = @"main_menu";
    public const string PH_MOPUB = @"mopub_ads";
    public const string PH_MOREGAMES = @"more_games";
    public const string PH_GANGWARSPROMO = @"gangwars_promo";
    public const string PH_GANGWARSLEADERBOARDPROMO = @"gangwars_leaderboard_promo";
    public const string PH_INAPPOPEN = @"iap_open";
    public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
    public static void LoadMopubInterstitial()
    {

        if (!PreferenceManager.AdsRemoved)
        {
        }
    }

    public static void ShowMopubInterstitial()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            Debug.Log("Mopub full show");
            try
            {
            }
            catch { }
        }
    }

    public static void LoadMopubVideo()
    {

        if (!PreferenceManager.AdsRemoved)
        {
            try
            {
            }
            catch { }
        }
    }

    public static void ShowMopubVideo()
    {

        if (!PreferenceManager.AdsRemoved)
        {
            Debug.Log("Mopub video show");
            try
            {
            }
            catch { }
        }
    }
    public static bool isRateUsShowing = false;
    public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded = false;
    /// <summary>
    /// Within this class it is written only by RequestAdMobInterstitial and read by
    /// ShowAdmonInterstitial; until a request runs it holds the enum's default value.
    /// </summary>
    public static AdTypes loadedAdType;
    public static bool isBannerLoaded = false;
}
