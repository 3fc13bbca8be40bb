// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized. No video plays here, so
// Show prints what it would show and reports the ad as finished to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show()
		{
			Debug.Log("Unity Ads: showing an ad");
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads: showing " + placementId);
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
