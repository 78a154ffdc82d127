/*
 * Shows which of four language flags is selected and saves the choice under _langState: 1 Kr, 2
 * Jp, 3 Cn, 4 En. Each change method plays the button sound, gives the chosen button its second
 * sprite and the others their first, then saves. OnEnable reapplies the saved choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangManager : MonoBehaviour {
	public GameObject soundSourceObj;
	public AudioClip _buttonSnd;
	private AudioSource audio;

	public Sprite sprFlagKr1;
	public Sprite sprFlagKr2;
	public Sprite sprFlagEn1;
	public Sprite sprFlagEn2;
	public Sprite sprFlagJp1;
	public Sprite sprFlagJp2;
	public Sprite sprFlagCn1;
	public Sprite sprFlagCn2;

	public Button btnKr;
	public Button btnEn;
	public Button btnJp;
	public Button btnCn;

	public void changeFlagToKr() {
		audio.PlayOneShot(_buttonSnd, 0.3f);
		btnKr.GetComponent<Image>().sprite = sprFlagKr2;
		btnEn.GetComponent<Image>().sprite = sprFlagEn1;
		btnJp.GetComponent<Image>().sprite = sprFlagJp1;
		btnCn.GetComponent<Image>().sprite = sprFlagCn1;
		ES2.Save(1, "_langState");	

	}

	public void changeFlagToEn() {
		audio.PlayOneShot(_buttonSnd, 0.3f);
		btnKr.GetComponent<Image>().sprite = sprFlagKr1;
		btnEn.GetComponent<Image>().sprite = sprFlagEn2;
		btnJp.GetComponent<Image>().sprite = sprFlagJp1;
		btnCn.GetComponent<Image>().sprite = sprFlagCn1;
		ES2.Save(4, "_langState");	
	}

	public void changeFlagToJp() {
		audio.PlayOneShot(_buttonSnd, 0.3f);
		btnKr.GetComponent<Image>().sprite = sprFlagKr1;
		btnEn.GetComponent<Image>().sprite = sprFlagEn1;
		btnJp.GetComponent<Image>().sprite = sprFlagJp2;
		btnCn.GetComponent<Image>().sprite = sprFlagCn1;
		ES2.Save(2, "_langState");	
	}

	public void changeFlagToCn() {
		audio.PlayOneShot(_buttonSnd, 0.3f);
		btnKr.GetComponent<Image>().sprite = sprFlagKr1;
		btnEn.GetComponent<Image>().sprite = sprFlagEn1;
		btnJp.GetComponent<Image>().sprite = sprFlagJp1;
		btnCn.GetComponent<Image>().sprite = sprFlagCn2;
		ES2.Save(3, "_langState");	
	}

	void OnEnable() {
		// Fetched here as well as in Start because OnEnable runs before Start, and the change
		// methods called below use audio at once. Reopening the panel therefore also plays the
		// button sound.
		audio = soundSourceObj.GetComponent<AudioSource>();
		int langValue = ES2.Load<int>("_langState");
		
		switch(langValue) {
		case 1:
			changeFlagToKr();
			break;
		case 2:
			changeFlagToJp();
			break;
		case 3:
			changeFlagToCn();
			break;
		case 4:
			changeFlagToEn();
			break;
		// Any other stored value only logs and leaves the flag sprites as they were.
		default:
			Debug.Log("저장된 언어값이 없어 불러올 수 없음.");
			break;
		}


	}

	void Start() {
		audio = soundSourceObj.GetComponent<AudioSource>();
	}

	void Update () {
	
	}
}
