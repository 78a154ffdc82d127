/*
 * Both handlers play the manager's button sound at 0.3 volume before quitting the app or hiding
 * the window.
 */
using UnityEngine;

public class QuitWinScript : MonoBehaviour {
	private AudioSource audio;
	public GameObject deviceBtnManager;

	public void quitAppFunc()
	{
		audio.PlayOneShot(deviceBtnManager.GetComponent<DeviceBtnManagerScript>()._buttonSnd, 0.3f);
		
		Application.Quit();
	}

	public void hideQuitWin()
	{
		audio.PlayOneShot(deviceBtnManager.GetComponent<DeviceBtnManagerScript>()._buttonSnd, 0.3f);
		
		gameObject.SetActive (false);
	}

	void  OnEnable()
	{
		// Handlers use this source, so the window must have been enabled before its buttons are
		// pressed.
		audio = deviceBtnManager.GetComponent<AudioSource>();
	}
}
