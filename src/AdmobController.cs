using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Creates one bottom banner and one interstitial at start.
/// </summary>
public class AdmobController : MonoBehaviour {
	private BannerView bannerView;
	private InterstitialAd interstitial;
	public string appId = string.Empty;
	public string banneradUnitId = string.Empty;
	public string InteradUnitId = string.Empty;

	// Use this for initialization
	void Start () {
		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize (appId);
		RequestBanner ();
		RequestInterstitial ();
	}
	private void RequestBanner()
	{
		// Create a banner at the bottom of the screen.
		bannerView = new BannerView (banneradUnitId, AdSize.Banner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.OnAdFailedToLoad += HandleOnBannerAdFailedToLoad;
		// Load a banner ad.

		AdRequest request = new AdRequest.Builder ().Build ();
		// Load the banner with the request.
		bannerView.LoadAd (request);
		bannerView.Show ();
		bannerView.Hide ();
		bannerView.Show ();

	}
	/// <summary>
	/// bannerView is created in Start, so calling this or hideBanner earlier throws a null
	/// reference.
	/// </summary>
	public void showBanner (){
		bannerView.Show ();
	}
	public void hideBanner (){
		bannerView.Hide ();
	}

	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd (InteradUnitId);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	public void showIntersticial(){
		// The interstitial is requested once in Start; if it has not loaded yet, nothing is shown.
		if (interstitial.IsLoaded()) {
			interstitial.Show ();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	private void HandleOnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}
}
