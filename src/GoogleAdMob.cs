/*
 * Creates and loads one interstitial in Start, then requests a fresh ad into it each time one is
 * closed. ShowInterstitial shows the ad only once it is loaded, and it needs Start to have run,
 * because interstitial is assigned there.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class GoogleAdMob : MonoBehaviour
{
				InterstitialAd interstitial;
				string adUnitId="ca-app-pub-0000000000000000/0000000000";
				// Use this for initialization
				void Start ()
				{
								interstitial = new InterstitialAd (adUnitId);
								AdRequest request = new AdRequest.Builder ().Build ();
								
								interstitial.LoadAd (request);
								
								interstitial.AdClosed += (sender, args) =>
								{
												Debug.Log ("adclosed");
												AdRequest request1 = new AdRequest.Builder().Build();
												
												interstitial.LoadAd(request1);
								};
				}

				public void ShowInterstitial()
				{
								if(interstitial.IsLoaded()){
												interstitial.Show();
								}
				}
}
