// Stands in for the Google Mobile Ads (AdMob) plug-in's interstitial: an ad is loaded on LoadAd and,
// when shown, is closed one frame later (AdClosed).
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdClosed;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Console.WriteLine("AdMob: interstitial " + adUnitId + " shown");
			AdFrames.NextFrame(() =>
			{
				if (AdClosed != null)
				{
					AdClosed(this, EventArgs.Empty);
				}
			});
		}
	}
}
