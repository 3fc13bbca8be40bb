// Stand-in for Google Mobile Ads' demo script (GoogleMobileAdsDemoScript), which the scenes carry. There
// is no ad network here: a requested rewarded video is loaded at once, and shown ads are printed.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	bool rewardedVideoLoaded;

	public void RequestRewardBasedVideo()
	{
		rewardedVideoLoaded = true;
	}

	public bool IsRewardedVideoHasBeenLoaded()
	{
		return rewardedVideoLoaded;
	}

	public void ShowRewardedVideo()
	{
		if (rewardedVideoLoaded)
		{
			print("Google Mobile Ads: showing rewarded video");
			rewardedVideoLoaded = false;
		}
	}

	public void ShowInterstitial()
	{
		print("Google Mobile Ads: showing interstitial");
	}
}
