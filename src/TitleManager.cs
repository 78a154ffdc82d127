/*
 * Drives the title screen. Each button plays a click sound and then does one thing: opens an
 * external page, shows or hides the credit or language panel, or saves an entry value and loads
 * the PreLoading scene. Music and effect mute states persist through ES2 under "_musicSnd" and
 * "_effectSnd", where 0 means muted and 1 means on. Each toggle changes a ±1 flag, the mute of one
 * AudioSource and a marker object together, and initSoundState restores all three from storage.
 * OnEnable fetches both audio sources before initSoundState, which needs them, and then starts the
 * coroutine that slides titleObj into place.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {

	public GameObject SetLang;
	public GameObject CreditObj;
	public float t;
	public GameObject titleObj;
	private float moveSpeed = 2.5f;
	private float titleXpos = 0.0f;
	private float speedRatio = 1.0f;
	private float titleYposStart = 1735.0f;
	private float titleYposEnd = 129.0f;
	/// <summary>
	/// 1 means sound on and -1 means muted. The toggles multiply by -1, so the value must stay at
	/// ±1 for the branches to alternate.
	/// </summary>
	private int effectSoundFlag = 1;
	private int musicSoundFlag = 1;
	/// <summary>
	/// Taken from this object. Button clicks play through it, so muting it also silences the
	/// clicks.
	/// </summary>
	private AudioSource audio;
    private AudioSource audioBGM; // connect audio source
    public GameObject BGM;
    public GameObject musicX;
    public GameObject effectX;
    public AudioClip _buttonSnd;

	public void openFacebook() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		Application.OpenURL ("http://www.facebook.com/examplestudiopage/");
	}

	public void openTwitter() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		Application.OpenURL ("http://twitter.com/ExampleStudioNet/");
	}

	public void openWeibo() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		Application.OpenURL ("http://weibo.com/examplestudio/");
	}

	public void openElveza() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		Application.OpenURL ("http://examplestudio.example/");
	}

	/// <summary>
	/// Saves -101 under "_enterLevelNum" before loading PreLoading. moveToWorldMap loads the same
	/// scene but saves -100 and also stores the play mode.
	/// </summary>
	public void moveToIntro() {
        ES2.Save(-101, "_enterLevelNum");
        audio.PlayOneShot (_buttonSnd, 0.3f);

        Application.LoadLevel("PreLoading");
	}

    /// <summary>
    /// The mode is stored as given under "_gamePlayMode". Tnt and Trap later read 1, 2 or 3 from
    /// that key to pick their power multiplier.
    /// </summary>
    public void moveToWorldMap(int gamePlayMode) {
        ES2.Save(-100, "_enterLevelNum");
        ES2.Save(gamePlayMode, "_gamePlayMode");
        audio.PlayOneShot(_buttonSnd, 0.3f);

        Application.LoadLevel("PreLoading");
    }

	public void showCredit() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		CreditObj.SetActive (true);
	}

	public void HideCredit() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		CreditObj.SetActive (false);
	}

	public void ShowSetLang() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		SetLang.SetActive (true);
	}

	public void HideSetLang() {
		audio.PlayOneShot (_buttonSnd, 0.3f);
		SetLang.SetActive (false);
	}

	public void musicSoundToggle() {

		if(musicSoundFlag == 1){
			musicX.SetActive(true);    
			musicSoundFlag = musicSoundFlag * -1;
			audioBGM.mute = true;
			ES2.Save(0, "_musicSnd");
			audio.PlayOneShot (_buttonSnd, 0.3f);
		}
		else{
            musicX.SetActive(false);
            musicSoundFlag = musicSoundFlag * -1;
			audioBGM.mute = false;
			ES2.Save(1, "_musicSnd");
			audio.PlayOneShot (_buttonSnd, 0.3f);
		}

	}

	/// <summary>
	/// The click is started before muting and after unmuting, so it is never issued on a source
	/// that is already muted.
	/// </summary>
	public void effectSoundToggle() {
		if(effectSoundFlag == 1){
			effectX.SetActive(true);    
			effectSoundFlag = effectSoundFlag * -1;
			audio.PlayOneShot (_buttonSnd, 0.3f);
			audio.mute = true;
			ES2.Save(0, "_effectSnd");
		}
		else{
            effectX.SetActive(false);
            effectSoundFlag = effectSoundFlag * -1;
			audio.mute = false;
			ES2.Save(1, "_effectSnd");
			audio.PlayOneShot (_buttonSnd, 0.3f);
		}

	}



	/// <summary>
	/// Only a stored 0 mutes; any other value takes the sound-on branch. audio and audioBGM must
	/// already be assigned, as OnEnable does before calling this.
	/// </summary>
	private void initSoundState() {
		// Check Sound Setting
		if(ES2.Load<int>("_musicSnd") == 0) {
			musicSoundFlag = -1;
			audioBGM.mute = true;
			musicX.SetActive(true);    
		
		}
		else {
			musicSoundFlag = 1;
			audioBGM.mute = false;
            musicX.SetActive(false);
		}

		// Check Sound Setting
		if(ES2.Load<int>("_effectSnd") == 0) {
			effectSoundFlag = -1;
			audio.mute = true;
			effectX.SetActive(true);    
			
		}
		else {
			effectSoundFlag = 1;
			audio.mute = false;
            effectX.SetActive(false);
		}
	}





	/// <summary>
	/// OnEnable runs before Start, so the sources are fetched here in time for initSoundState.
	/// Start fetches them again.
	/// </summary>
	void OnEnable() {
		audio = GetComponent<AudioSource> ();
        audioBGM = BGM.GetComponent<AudioSource>();

        initSoundState ();

		StartCoroutine (titileMoving ());

	}


	/// <summary>
	/// t goes from 0 to 1 over speedRatio/moveSpeed seconds, which is 1/2.5 = 0.4 s with the
	/// defaults. X stays at 0 while Y eases from 1735 to 129 local units. The last step can push t
	/// past 1, but Mathf.SmoothStep clamps t, so the title ends exactly at 129.
	/// </summary>
	public IEnumerator titileMoving() {

		t = 0.0f;

		while (t < 1.0f) {
			t += Time.deltaTime * (moveSpeed/speedRatio); 
			titleObj.transform.localPosition = new Vector2(titleXpos, Mathf.SmoothStep(titleYposStart, titleYposEnd, t)); 
			yield return null;
		}

		yield return 0;
	}


	// Use this for initialization
	void Start () {

        audio = GetComponent<AudioSource>();
        audioBGM = BGM.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {



	}

}
