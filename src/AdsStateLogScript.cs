/*
 * Writes a debug readout of ad and reward state into the Text on the same object. It refreshes
 * whenever the object is enabled, the app goes to the background, or the app returns.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsStateLogScript : MonoBehaviour
{
	private int enableCount;
	public bool paused ;
	private string strPauseStatus;

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			strPauseStatus = "in background";
			dspLog ();
		} else {
			strPauseStatus = "in foreground again.";
			dspLog ();
		}
	}
	void OnEnable()
	{
		dspLog ();
	}

	void dspLog()
	{
		// Counts every refresh, including pause and resume, not just enables.
		enableCount++;

		GetComponent<Text>().text = "enable Count : " + enableCount + "\nad ready State : " + Advertisement.isReady ("rewardedVideoZone") 
			+ "\nTimedRewardsInterface canClaim : " + GameObject.Find ("Canvas_defeat").GetComponent<TimedRewardsInterface>().canClaim 
			+ "\nbtnClaim.interactable : " + GameObject.Find ("Canvas_defeat").GetComponent<TimedRewardsInterface>().btnClaim.interactable
			+ "\nstrPauseStatus : " + strPauseStatus;
	}
}
