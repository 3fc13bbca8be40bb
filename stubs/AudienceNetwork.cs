// Stand-in for Facebook Audience Network's interstitial (AudienceNetwork.InterstitialAd). There is no ad
// network here: an ad reports loaded as soon as it is asked for, and showing it logs the impression and
// closes it.
using System;

namespace AudienceNetwork
{
	public class InterstitialAd : IDisposable
	{
		readonly string placementId;
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action interstitialAdDidClose, interstitialAdActivityDestroyed;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId)
		{
			this.placementId = placementId;
		}

		public void Register(UnityEngine.GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			InterstitialAdDidLoad();
		}

		public void Show()
		{
			UnityEngine.Debug.Log("Audience Network: showing interstitial " + placementId);
			InterstitialAdWillLogImpression();
			interstitialAdDidClose();
		}

		public void Dispose()
		{
		}
	}
}
