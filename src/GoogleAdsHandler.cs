/*
 * A scene-persistent singleton around Google Mobile Ads. InitBanner creates and loads a bottom
 * smart banner, RequestIntersAds replaces and loads an interstitial, and ShowIntersAds shows it
 * only once it has loaded. Event handlers are attached to each ad object before its load starts,
 * and each handler only prints the event. ShowBanner and HideBanner use the banner field, which
 * stays null until InitBanner runs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsHandler : SingletonMono<GoogleAdsHandler> {

	private BannerView banner;
	private InterstitialAd interstitial;

	private string BannerID = "YOUR_BANNER_AD_UNIT_ID";
	private string InterstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// Builds a new AdRequest on every read, so the banner and interstitial loads each get their
	/// own request with the same test devices, keyword, targeting and extra.
	/// </summary>
	private AdRequest AdMobRequest {
		get {
			return new AdRequest.Builder ()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")  // My test device.
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new System.DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build ();
		}
	}

	void Start(){
		// Keeps the ads object alive across scene loads, so the banner and interstitial references
		// and SingletonMono's cached instance stay valid.
		DontDestroyOnLoad (gameObject);
	}

	public void InitBanner(){
		RequestBanner ();
		Debug.Log ("request banner");
	}

	public void ShowBanner() {
		Debug.Log ("show banner");
		// Needs InitBanner to have run first, because the banner is only created there.
		banner.Show ();
	}
	public void HideBanner() {
		Debug.Log ("hide banner");
		banner.Hide ();
	}
	public void RequestIntersAds() {
		Debug.Log ("request interstitial");
		RequestInterstitial ();
	}
	public void ShowIntersAds() {
		Debug.Log ("show interstitial");
		ShowInterstitial ();
	}


	private void RequestBanner()
	{


		// Create a smart banner at the bottom of the screen.
		banner = new BannerView (BannerID, AdSize.SmartBanner, AdPosition.Bottom);
		// Register for ad events.
		banner.AdLoaded += HandleAdLoaded;
		banner.AdFailedToLoad += HandleAdFailedToLoad;
		banner.AdOpened += HandleAdOpened;
		banner.AdClosing += HandleAdClosing;
		banner.AdClosed += HandleAdClosed;
		banner.AdLeftApplication += HandleAdLeftApplication;
		banner.LoadAd (AdMobRequest);
	}




	/// <summary>
	/// Destroys any earlier interstitial and replaces it with a new one. Call this before
	/// ShowIntersAds, because only a loaded ad is shown.
	/// </summary>
	private void RequestInterstitial()
	{
		if (interstitial != null)
		{
			interstitial.Destroy();
		}

		// Handlers are attached again to each new instance, because the previous instance was
		// destroyed.
		interstitial = new InterstitialAd(InterstitialID);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(AdMobRequest);
	}


	private void ShowInterstitial(){
		 

		// A show request that comes before the load finishes only prints a message and is not
		// retried.
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers
	/// <summary>
	/// The banner handlers only print; none of them changes state.
	/// </summary>
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	private void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// Like the banner handlers, these only log interstitial events.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	private void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	#endregion
}
