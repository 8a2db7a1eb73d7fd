/*
 * Operations an interstitial client provides: create it for a unit, load a request, report
 * readiness, show and destroy it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd (string adUnitId);
		void LoadAd (AdRequest request);
		bool IsLoaded ();
		void ShowInterstitial ();
		void DestroyInterstitial ();
	}
}
