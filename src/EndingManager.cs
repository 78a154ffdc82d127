/*
 * Scrolls a text object upward each frame from startPos until it passes stopPos, then either loads
 * the Title scene or, when isEnding is false, resets the text and hides this object. OnEnable must
 * run first: it fetches the AudioSource that moveToTitle plays through and puts the text back at
 * startPos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingManager : MonoBehaviour {
	public bool isEnding = true;
	public Text curVersion;
	public float startPos = -2103f;
	public float stopPos = 1900f;
	public float showCloseBtnPos = -110f;
	public float upSpeed = 1f;

	public GameObject contentTextObj;
	public GameObject closeBtn;
	public GameObject soundSourceObj;
	
	public AudioClip _buttonSnd;
	private AudioSource audio;

	void Update () {
		if (contentTextObj.transform.localPosition.y < stopPos){
			Vector3 scrollPos = contentTextObj.transform.localPosition;
			// The step is per frame, so with the defaults at upSpeed 1 the text needs 1900 -
			// (-2103) = 4003 frames to finish.
			scrollPos.y += upSpeed;
			contentTextObj.transform.localPosition = scrollPos;
		}
		else if (isEnding){
			moveToTitle();
		}

		// The close button shows once the scrolling text passes showCloseBtnPos.
		if (contentTextObj.transform.localPosition.y > showCloseBtnPos){
			closeBtn.SetActive(true);
		}
	}

	void Start () {
	}

	public void moveToTitle(){
		audio.PlayOneShot(_buttonSnd, 0.3f);

		if (isEnding){
			Application.LoadLevel("Title");
		}
		else {
			Vector3 resetPos = contentTextObj.transform.localPosition;
			resetPos.y = startPos;
			contentTextObj.transform.localPosition = resetPos;
			gameObject.SetActive(false);
		}

	}

	void OnEnable(){
		audio = soundSourceObj.GetComponent<AudioSource>();

		Vector3 resetPos = contentTextObj.transform.localPosition;
		resetPos.y = startPos;
		contentTextObj.transform.localPosition = resetPos;

		if (!isEnding){
			// The version number is shown only when not in ending mode.
			curVersion.text = "ver " + ES2.Load<float>("_currentVersion");
		}
	}
}
