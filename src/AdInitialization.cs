/*
 * Runs at startup: unless ads were removed, it copies the Inspector-set ad unit IDs into static
 * fields on AdsManager and the two native ad classes, starts loading and showing ads on several
 * networks, and schedules a loading ad. In both cases it then moves on to the next scene by build
 * index after a delay.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdInitialization : MonoBehaviour
{
	[SerializeField] string AdmobBannerIdTop;
	[SerializeField] string AdmobBannerIdBottom;
	[SerializeField] string AdmobBannerIdLeft;
	[SerializeField] string AdmobBannerIdRight;
	[SerializeField] string AdmobInterstitialId;
	[SerializeField] string AdmobNativeExpressIdAtBottomLeft;
	[SerializeField] string AdmobNativeExpressIdAtBottomRight;
	[SerializeField] string AdmobrewardBasedVideoId;
	[SerializeField] string UnityId;
	[SerializeField] string HeyzapId;
	[SerializeField] string FacebookBannerId;
	[SerializeField] string FacebookInterstitialId;
	[SerializeField] string FacebookNativeIdLeft;
	[SerializeField] string FacebookNativeIdRight;
	/// <summary>
	/// Seconds before the next scene loads; the loading ad is scheduled 2 seconds earlier, so with
	/// 6 the ad fires at 4s and the scene changes at 6s.
	/// </summary>
	[SerializeField] float loadingtime = 6f;

	void Awake()
	{
		// Invoke delays run on scaled time, so a time scale of 0 would stop the calls scheduled in
		// Start from firing.
		Time.timeScale = 1;
	}

	#region Unity event functions

	// Use this for initialization

	void Start()
	{
		// GetInt returns 0 when the key is absent, so ads show by default.
		if (PlayerPrefs.GetInt("Removeads") == 0)
		{
			// The static IDs are set before any of the load and show calls below.
			AdsManager.AdmobBannerIdTop = AdmobBannerIdTop.Trim();
			AdsManager.AdmobBannerIdLeft = AdmobBannerIdLeft.Trim();
			AdsManager.AdmobBannerIdRight = AdmobBannerIdRight.Trim();
			AdsManager.AdmobBannerIdBottom = AdmobBannerIdBottom.Trim();
			AdsManager.AdmobInterstitialId = AdmobInterstitialId.Trim();
			AdsManager.AdmobNativeExpressIdAtBottomLeft = AdmobNativeExpressIdAtBottomLeft.Trim();
			AdsManager.AdmobNativeExpressIdAtBottomRight = AdmobNativeExpressIdAtBottomRight.Trim();
			AdsManager.AdmobrewardBasedVideoId = AdmobrewardBasedVideoId.Trim();
			AdsManager.FacebookInterstitialId = FacebookInterstitialId.Trim();
			AdsManager.FacebookBannerId = FacebookBannerId.Trim();
			NativeAdTest_Left.FacebookNativeIdLeft = FacebookNativeIdLeft.Trim();
			NativeAdTest_Right.FacebookNativeIdRight = FacebookNativeIdRight.Trim();


			AdsManager.Instance.LoadAdmobInterstitial();
			AdsManager.Instance.LoadAdmobRewardBasedVideo();
			AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
			AdsManager.Instance.ShowAdmobSmallBannerTopRight();

			AdsManager.Instance.InitUnityadd(UnityId.Trim());

			AdsManager.Instance.InitHeyzapAds(HeyzapId.Trim());
			AdsManager.Instance.LoadVungleDefault();
			AdsManager.Instance.LoadFacebookInterstitial();
			Invoke("ShowGameLoading", loadingtime - 2);
		}
		else
		{
			// With ads removed, only the 2-second wait before the next scene remains.
			loadingtime = 2;
		}
		Invoke("ShowNextLevel", loadingtime);
		AdsTypeAndDefaultSetting.ClassDefaultSetting();
	}


	void ShowBanner()
	{

	}

	void ShowNextLevel()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		// Hides the top-right banner that Start showed.
		AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
	}


	void ShowGameLoading()
	{
		AdsManager.Instance.ShowGameLoadingAds();
	}

	#endregion
}
