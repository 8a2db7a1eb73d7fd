/*
 * Keeps one persistent object that loads a bottom banner and an interstitial ad in Start, then on
 * every scene load shows or hides the banner and may show the interstitial, based on whether the
 * scene name is in the matching list. A closed interstitial is loaded again at once, so a later
 * show has an ad ready. Other code reaches it through the static instance, which is set only in
 * Start.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Admob : MonoBehaviour
{
	public static Admob instance;
	
	public string ad_banner_id;
	public string ad_interstitial_id;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	
	public string[] banner_levels;
	public string[] interstitial_levels;
	
	void Start()
	{
		// Without this the object would be unloaded with the first scene, and OnLevelWasLoaded
		// would not fire for later scenes.
		DontDestroyOnLoad(this.gameObject);
		instance = this;
		
		bannerView = new BannerView(ad_banner_id, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build());		
		
		interstitial = new InterstitialAd(ad_interstitial_id);
		interstitial.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build());
		interstitial.AdClosed += HandleAdClosed;

	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		interstitial.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LoadInterstitial()
	{
		interstitial.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build());
	}
	
	public void ShowInterstitial()
	{
		// If no ad has loaded yet, nothing is shown and no new load is started.
		if (interstitial.IsLoaded()) 
		{
			interstitial.Show();
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		if (IsOnList(Application.loadedLevelName, banner_levels))
		{
			bannerView.Show();
			
		}
		else
		{
			bannerView.Hide();
			
		}
		
		if (IsOnList(Application.loadedLevelName, interstitial_levels))
		{
			ShowInterstitial();		
		}
		
	}
	
	void OnApplicationQuit()
	{
		bannerView.Destroy();
	}
	
	bool IsOnList(string str, string[] list)
	{
		bool ret=false;
		foreach(string x in list)
		{
			// The names must match exactly, case included, and the loop goes on after a match.
			if(x.Equals(str)) ret=true;
		}
		
		return ret;
	}
}
