using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Loads and shows a bottom banner and an interstitial, muting the music while the interstitial is
/// on screen when the saved music setting is 1.
/// </summary>
public class HelperAdMob : MonoBehaviour
{
	/// <summary>
	/// Set when an interstitial loads; RequestInterstitial clears it until the new ad has loaded.
	/// </summary>
	public static bool adMobIsAvailable = false;

	private const string DEVICE_TEST_1 = "5D4221B0CF6A512E7CD3A7320BCB3C8B";
	private const string DEVICE_TEST_2 = "33CBAC13FB78A6B357288F876E249068";
	private const string DEVICE_TEST_3 = "AD682B56D623EB71026BB49A3582318C";

	private const string AD_UNIT_ID_BANNER = "ca-app-pub-0000000000000000/0000000000";
	private const string AD_UNIT_ID_INTERSTITIAL = "ca-app-pub-0000000000000000/1111111111";

	private BannerView _bannerView;
	private InterstitialAd _interstitial;
	private IEnumerator _loadAdMob;

	#region ADMOB
	#region BANNER
	/// <summary>
	/// Banner Placement
	/// </summary>
	public void RequestBanner()
	{
		// Physical screen height in inches; under 3.1 gets the standard banner, taller screens get
		// the leaderboard size.
		float screenSize = Screen.height / Screen.dpi;
		_bannerView = new BannerView (AD_UNIT_ID_BANNER, (screenSize < 3.1) ? AdSize.Banner : AdSize.Leaderboard, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice(DEVICE_TEST_1)
			.AddTestDevice(DEVICE_TEST_2)
			.AddTestDevice(DEVICE_TEST_3)
			.Build();
		// The load starts before the handlers are attached below, so they rely on the load
		// callback arriving after this method returns.
		_bannerView.LoadAd(request);

		// Called when an ad request has successfully loaded.
		_bannerView.AdLoaded += HandleBannerLoaded;
		// Called when an ad request failed to load.
		_bannerView.AdFailedToLoad += HandleBannerFailedToLoad;
		// Called when an ad is clicked.
		_bannerView.AdOpened += HandleBannerOpened;
		// Called just before the ad is about to close.
		_bannerView.AdClosing += HandleBannerClosing;
		// Called when the ad is closed.
		_bannerView.AdClosed += HandleBannerClosed;
		// Called when the ad click caused the user to leave the application.
		_bannerView.AdLeftApplication += HandleBannerLeftApplication;
	}

	public void DisplayBanner(bool visible)
	{
		if(_bannerView != null)
		{
			if(visible)
				_bannerView.Show();
			else
				_bannerView.Hide();
		}
	}

    void HandleBannerLoaded (object sender, System.EventArgs args)
	{

	}
		
	void HandleBannerFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
	}
		
	void HandleBannerOpened (object sender, System.EventArgs args)
	{
		
	}
		
	void HandleBannerClosing (object sender, System.EventArgs args)
	{

	}
		
	void HandleBannerClosed (object sender, System.EventArgs args)
	{
        // The banner view is destroyed on close and a new one requested, as for the interstitial.
        _bannerView.Destroy ();
        RequestBanner ();
    }
		
	void HandleBannerLeftApplication (object sender, System.EventArgs args)
	{
		
	}
	#endregion


	#region INTERSTITIAL
	public void RequestInterstitial()
	{
		adMobIsAvailable = false;
		_interstitial = new InterstitialAd (AD_UNIT_ID_INTERSTITIAL);

		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice(DEVICE_TEST_1)
			.AddTestDevice(DEVICE_TEST_2)
			.AddTestDevice(DEVICE_TEST_3)
			.Build();
		_interstitial.LoadAd(request);
			
		// Called when an ad request has successfully loaded.
		_interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		_interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		_interstitial.AdOpened += HandleInterstitialOpened;
		// Called just before the ad is about to close.
		_interstitial.AdClosing += HandleInterstitialClosing;
		// Called when the ad is closed.
		_interstitial.AdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		_interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
	}

	void HandleInterstitialLoaded (object sender, System.EventArgs args)
	{
		adMobIsAvailable = true;
	}
		
	/// <summary>
	/// Stops the running LoadAdMob wait loop, as the ad it waits for won't load.
	/// </summary>
	void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		StopCoroutine (_loadAdMob);
	}
		
	void HandleInterstitialOpened (object sender, System.EventArgs args)
	{
	}
		
	void HandleInterstitialClosing (object sender, System.EventArgs args)
	{
	}
		
	/// <summary>
	/// Order matters: destroy the used ad, restore the music muted in ShowInterstitial, then load
	/// the next ad so one is ready for the following call.
	/// </summary>
	void HandleInterstitialClosed (object sender, System.EventArgs args)
	{
		_interstitial.Destroy ();
        if (HelperPlayerPrefs.GetInt ("ppKeyMusic") == 1) {
			Singleton<SoundManager>.Instance.SetMusicMute (false);
		}
        RequestInterstitial();
    }
		
	void HandleInterstitialLeftApplication (object sender, System.EventArgs args)
	{
	}

	/// <summary>
	/// Returns true only when a loaded ad was shown; a null ad triggers a request and returns
	/// false, so the caller must try again later.
	/// </summary>
	public bool ShowInterstitial()
	{
		if(_interstitial != null)
		{
			if(_interstitial.IsLoaded ())
			{
				_interstitial.Show();
				if (HelperPlayerPrefs.GetInt ("ppKeyMusic") == 1) {
					Singleton<SoundManager>.Instance.SetMusicMute (true);
				}
				return true;
			}
		}
		else
			RequestInterstitial ();

		return false;
	}

	/// <summary>
	/// Waits until an interstitial has loaded, then shows it; with no successful load this never
	/// gets past the first step.
	/// </summary>
	public IEnumerator RetryAdMob()
	{
		_loadAdMob = LoadAdMob ();
		yield return StartCoroutine (_loadAdMob);
		yield return StartCoroutine (LaunchAd ());
	}

	public IEnumerator LoadAdMob()
	{
		if(_interstitial != null)
			_interstitial.Destroy ();
		RequestInterstitial ();
		// Polls every 0.1 s with no time limit.
		while(!adMobIsAvailable)
			yield return new WaitForSeconds(.1f);
	}

	public IEnumerator LaunchAd()
	{
		ShowInterstitial();
		yield return null;
	}
	#endregion
	#endregion
}
