// Stand-ins for the ad services: they show no ad; each call writes one line of what was asked,
// with the ID it would use. "Removeads" is a purchase, and nothing here sets it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
}

namespace DG.Tweening
{
}

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();
	public static string AdmobBannerIdTop, AdmobBannerIdBottom, AdmobBannerIdLeft, AdmobBannerIdRight;
	public static string AdmobInterstitialId, AdmobNativeExpressIdAtBottomLeft, AdmobNativeExpressIdAtBottomRight;
	public static string AdmobrewardBasedVideoId, FacebookInterstitialId, FacebookBannerId;

	void Asked(string what, string id)
	{
		Debug.Log("AdsManager: " + what + " " + id);
	}

	public void LoadAdmobInterstitial()
	{
		Asked("LoadAdmobInterstitial", AdmobInterstitialId);
	}

	public void LoadAdmobRewardBasedVideo()
	{
		Asked("LoadAdmobRewardBasedVideo", AdmobrewardBasedVideoId);
	}

	public void ShowAdmobSmallBannerTopLeft()
	{
		Asked("ShowAdmobSmallBannerTopLeft", AdmobBannerIdLeft);
	}

	public void ShowAdmobSmallBannerTopRight()
	{
		Asked("ShowAdmobSmallBannerTopRight", AdmobBannerIdRight);
	}

	public void HideAdmobSmallBannerAtTopRight()
	{
		Asked("HideAdmobSmallBannerAtTopRight", AdmobBannerIdRight);
	}

	public void InitUnityadd(string id)
	{
		Asked("InitUnityadd", id);
	}

	public void InitHeyzapAds(string id)
	{
		Asked("InitHeyzapAds", id);
	}

	public void LoadVungleDefault()
	{
		Asked("LoadVungleDefault", "default");
	}

	public void LoadFacebookInterstitial()
	{
		Asked("LoadFacebookInterstitial", FacebookInterstitialId);
	}

	public void ShowGameLoadingAds()
	{
		Asked("ShowGameLoadingAds", AdmobInterstitialId);
	}

	public void ShowUnityVungleFB_IntersitialAds()
	{
		Asked("ShowUnityVungleFB_IntersitialAds", FacebookInterstitialId);
	}

	// The ad closes at once, which sets its flag.
	public void ShowLevelPauseCompleteQuitAds(string type)
	{
		Asked("ShowLevelPauseCompleteQuitAds " + type, AdmobInterstitialId);
		if (type == AdsTypeAndDefaultSetting.Pause)
			AdsTypeAndDefaultSetting.isPause = true;
		else
			AdsTypeAndDefaultSetting.islevelcomplete = true;
	}

	public void ShowLevelFailedAds()
	{
		Asked("ShowLevelFailedAds", AdmobInterstitialId);
		AdsTypeAndDefaultSetting.islevelFailed = true;
	}
}

public static class AdsTypeAndDefaultSetting
{
	public const string Pause = "Pause", levelcomplete = "levelcomplete";
	public static bool isPause, islevelcomplete, islevelFailed;

	public static void ClassDefaultSetting()
	{
		isPause = islevelcomplete = islevelFailed = false;
	}
}

public class NativeAdTest_Left
{
	public static string FacebookNativeIdLeft;
}

public class NativeAdTest_Right
{
	public static string FacebookNativeIdRight;
}
