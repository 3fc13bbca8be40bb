using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Loads one Audience Network interstitial on Awake and falls back to the other ad provider when
/// none is loaded.
/// </summary>
public class FacebookADS : MonoBehaviour
{
    public string PlacementId;
    private InterstitialAd interstitialAd;
    private bool isLoaded;
    private bool didClose;

    public void Awake()
    {
    	if(interstitialAd == null)
    	{
        	LoadInterstitial();
        }
    }


    public void LoadInterstitial()
    {
        // Create the interstitial unit with a placement ID (generate your own on the Facebook app settings).
        // Use different ID for each ad placement in your game.
        interstitialAd = new InterstitialAd(PlacementId);

        // Set the delegates
        interstitialAd.Register(this.gameObject);

        // Set delegates for get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = (delegate () {
            Debug.Log("Interstitial ad loaded.");
            isLoaded = true;
            didClose = false;
        });
        interstitialAd.InterstitialAdDidFailWithError = (delegate (string error) {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        });
        interstitialAd.InterstitialAdWillLogImpression = (delegate () {
            Debug.Log("Interstitial ad logged impression.");
        });
        interstitialAd.InterstitialAdDidClick = (delegate () {
            Debug.Log("Interstitial ad clicked.");
        });

        interstitialAd.interstitialAdDidClose = (delegate () {
            Debug.Log("Interstitial ad did close.");
            // Disposed after close and never reloaded here, so a later ShowInterstitial takes the
            // fallback path unless LoadInterstitial is called again.
            didClose = true;
            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }
        });

        interstitialAd.interstitialAdActivityDestroyed = (delegate () {
            if (!didClose)
            {
                Debug.Log("Interstitial activity destroyed without being closed first.");
                Debug.Log("Game should resume.");
            }
        });

        // Initiate the request to load the ad.
       interstitialAd.LoadAd();
       
    }

    public void ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // Cleared on show so a loaded ad is shown at most once.
            isLoaded = false;
        }
        else
        {
        	FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }


    void OnDestroy()
    {
        // Dispose of interstitial ad when the scene is destroyed
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        Debug.Log("InterstitialAdTest was destroyed!");
    }
}
