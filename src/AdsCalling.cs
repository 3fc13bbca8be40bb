using UnityEngine;

/// <summary>
/// The game's interstitial hand-off: every interstitial request goes to FacebookADS, which falls back
/// to the other ad provider when it has no ad loaded.
/// </summary>
public class AdsCalling : MonoBehaviour {

	public void ShowInterstialAd()
	{
		FindObjectOfType<FacebookADS> ().ShowInterstitial ();
	}
}
