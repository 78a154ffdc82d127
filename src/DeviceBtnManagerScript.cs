using System.Xml.XPath;
using System.Xml.Schema;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the quit window on the back key; Escape is what the Android back button reports.
/// </summary>
public class DeviceBtnManagerScript : MonoBehaviour
{
	private AudioSource audio;
	public AudioClip _buttonSnd;
	//Quit window
	public GameObject quitWin;

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// The click plays on both open and close, before the toggle.
			audio.PlayOneShot(_buttonSnd, 0.3f);
			if (!quitWin.activeSelf){
				quitWin.SetActive(true);
			}
			else if (quitWin.activeSelf){
				quitWin.SetActive(false);
			}
		}
	}
}
