// Stands in for the ad service's client classes: only the members Admob calls. No network: a
// load makes the ad ready at once, and each show, hide or destroy writes one line out.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) { }
		public void Show() => Console.WriteLine("ad: banner shown");
		public void Hide() => Console.WriteLine("ad: banner hidden");
		public void Destroy() => Console.WriteLine("ad: banner destroyed");
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;

		/// <summary>The shown ad is closed at once, which leaves it not loaded and raises AdClosed.</summary>
		public void Show()
		{
			Console.WriteLine("ad: interstitial shown");
			loaded = false;
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
