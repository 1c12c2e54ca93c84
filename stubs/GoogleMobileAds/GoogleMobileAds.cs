// Stand-in for the Google Mobile Ads service (not its code): there is no ad network here. A requested
// interstitial loads when it is next asked about, shows when told and is closed at once, raising the
// events that the ad manager listens to.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder() { }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		AdRequest request;
		bool loaded, destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { this.request = request; }

		public bool IsLoaded()
		{
			if (!loaded && request != null && !destroyed)
			{
				if (string.IsNullOrEmpty(adUnitId))
				{
					request = null;
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
					return false;
				}
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			return loaded;
		}

		public void Show()
		{
			if (!loaded || destroyed) return;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			loaded = false;
			request = null;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { destroyed = true; loaded = false; }
	}
}
