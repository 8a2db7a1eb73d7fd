/*
 * Operations a banner client provides: create one for a unit, size and screen position, load it
 * with a request, then show, hide or destroy it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView (string adUnitId,
		                       AdSize adSize,
		                       AdPosition position);
		void LoadAd (AdRequest request);
		void ShowBannerView ();
		void HideBannerView ();
		void DestroyBannerView ();
	}
}
