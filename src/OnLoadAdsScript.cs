/*
 * Initializes the advertisement service, keeps this object alive across scene loads, and shows a
 * rewarded video whose finished result credits the player with a random number of coins saved
 * through ES2.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class OnLoadAdsScript : MonoBehaviour {

void Awake () {
		DontDestroyOnLoad (gameObject);
		if (Advertisement.isSupported) { // If the platform is supported,...

			Advertisement.Initialize ("YOUR_GAME_ID",false); // ...initialize.

		}
	}

	public void isReady () {

				if (Advertisement.isReady ("rewardedVideoZone")) {
				} 
	}

	public void ShowAd () {  	

		string zone = "rewardedVideoZone";

		if (zone == string.Empty)
			zone = null;

		ShowOptions options = new ShowOptions ();  	  
		// The callback runs after the ad closes, and only a Finished result leads to getFreeCoins.
		options.resultCallback = AdCallbackhandler; // Set up an options.resultCallback to handle states

		if (Advertisement.isReady (zone)) {
			Advertisement.Show (zone, options);
		}
	}

	public int freeCoinValue;
	public void getFreeCoins () {
		if (GameObject.Find ("GameManager").GetComponent<GameManager> ().isContinental1) {
			// The int overload of Random.Range excludes its upper bound, so a saved "_freecoin1"
			// of 50 gives 19 to 49 coins.
			freeCoinValue = Random.Range (19, ES2.Load<int>("_freecoin1"));
		} else if (GameObject.Find ("GameManager").GetComponent<GameManager> ().isContinental2) {
			freeCoinValue = Random.Range (19, ES2.Load<int>("_freecoin2"));
		} else if (GameObject.Find ("GameManager").GetComponent<GameManager> ().isContinental3) {
			freeCoinValue = Random.Range (19, ES2.Load<int>("_freecoin3"));
		} else if (GameObject.Find ("GameManager").GetComponent<GameManager> ().isContinental4
			|| GameObject.Find ("GameManager").GetComponent<GameManager> ().isContinental5) {
			freeCoinValue = Random.Range (19, ES2.Load<int>("_freecoin4"));
		}
		// Adds freeCoinValue to the saved coin total; when no flag above matched, the value left
		// from the previous call is the one added.
		ES2.Save (ES2.Load<int> ("_currentCoin") + freeCoinValue,"_currentCoin");

	}

	void AdCallbackhandler (ShowResult result) {

		switch (result) {

		case ShowResult.Finished:
			{
					getFreeCoins ();	
				break;
			}

		case ShowResult.Skipped:
			{
				break;
			}

		case ShowResult.Failed:
			{
				break;
			}
		}
	}
}
