/*
 * Callbacks an ad client raises as an ad loads, fails, opens, closes or leaves the app.
 */
namespace GoogleMobileAds.Common
{
	internal interface IAdListener
	{
		void FireAdLoaded ();
		void FireAdFailedToLoad (string message);
		void FireAdOpened ();
		void FireAdClosing ();
		void FireAdClosed ();
		void FireAdLeftApplication ();
	}
}
