// Stand-in for the Google Mobile Ads (AdMob) SDK's namespaces, which the scripts import but do not
// use; one small type in each.
namespace GoogleMobileAds.Api
{
	/// <summary>An ad request; nothing is ever requested.</summary>
	public class AdRequest { }
}

namespace GoogleMobileAds.Placement
{
	/// <summary>A banner placed in the scene; none is.</summary>
	public class BannerAdGameObject : UnityEngine.MonoBehaviour { }
}
