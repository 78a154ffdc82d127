/*
 * Test harness for rewarded video ads. It survives scene loads, starts the ad service only on
 * supported platforms, logs whether the rewarded zone is ready, and plays that zone when it is
 * ready. The result handler only logs that it ran.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsTest : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if (Advertisement.isSupported) {
			Debug.Log("Ads Init~~~~");

			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		}
	}

	public void isReady()
	{
		Debug.Log( "isReady() called.");

		if(Advertisement.isReady("rewardedVideoZone"))
		{
			Debug.Log( "ready");
		} else
		{
			Debug.Log( "not ready");
		}
	}

	public void ShowAd()
	{
		Debug.Log( "ShowAd() called.");

		string zone = "rewardedVideoZone";


		if (zone == "")
		{
			zone = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		// Nothing is shown or logged when the zone isn't ready.
		if (Advertisement.isReady(zone))
		{
			Advertisement.Show (zone, options);
		}
	}

	void AdCallbackhandler(ShowResult result)
	{
		Debug.Log( "AdCallbackhandler() called.");
		switch (result)
		{
		case ShowResult.Failed:
			break;
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			break;
		}
	}

}
