using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SocialShareScript : MonoBehaviour
{
	AudioSource audio;
	
	public GameManager Game;
	public GameObject snsBtnObj;
	public GameObject getBonusObj;
	public Text bonusCoinValueTxt;
	public Text victoryWinCoinTxt;
	
	GUIStyle style;
    GUIStyle style2;
    public Texture2D drawTexture;
    public Texture2D textureForPost;
	
	Texture2D tex;
	string strShareTitle;
	public string strVictory = null;
	string appUrl = "http://share.example/app";

	void Awake(){
		// Game must be assigned in the Inspector, since Awake reads its AudioSource.
		audio = Game.GetComponent<AudioSource>();
	}
	
    void OnEnable(){
		if(Application.systemLanguage == SystemLanguage.Korean){
			strShareTitle = "삼기사";
		}else if(Application.systemLanguage == SystemLanguage.Japanese){
			strShareTitle = "三騎士";
		}else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional){
			strShareTitle = "三骑士";
		}else{
			strShareTitle = "Three Knights";
		}
	}

	// you are not allowed to try to read CaptureScreenshot until after the image is rendered
	// so you need to wait until the next frame is getting ready to display before you try to
	// save it into your variable
	public IEnumerator GetScreenShot(){
		yield return new WaitForEndOfFrame();

		// create an empty texture to fill with some screenshot data
		// save the screenshot texture into my variable
		int width = Screen.width;
		int height = Screen.height;
		// The texture matches the screen size at capture time; RGB24 stores no alpha.
		tex = new Texture2D(width,height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0,width,height),0,0);
		tex.Apply();
	}
    // Open the share dialog with all apps
	public void shareIntentScreenShot(){
		//PLAY CLICK SOUND
		audio.PlayOneShot(Game._buttonSnd,0.3F);
		setBonusCoin();
		// Here the bonus is granted before the share starts, while the per-app posts wait 2
		// seconds.
		AndroidSocialGate.StartShareIntent(strShareTitle,strVictory+appUrl, tex, string.Empty);
	}
	
	public void PostFBScreenshot(){
		//PLAY CLICK SOUND
		audio.PlayOneShot(Game._buttonSnd,0.3F);
		AndroidSocialGate.StartShareIntent(strShareTitle,strVictory+appUrl, tex, "facebook.katana");
		// The bonus arrives after 2 seconds, however the share turns out. A press within those 2
		// seconds replaces the pending call, so the bonus comes once.
		CancelInvoke("setBonusCoin");
		Invoke("setBonusCoin", 2f);
    }
	
	public void PostTWScreenshot(){
		//PLAY CLICK SOUND
		audio.PlayOneShot(Game._buttonSnd,0.3F);
		AndroidSocialGate.StartShareIntent(strShareTitle,strVictory+appUrl, tex, "twi");
		CancelInvoke("setBonusCoin");
		Invoke("setBonusCoin", 2f);
    }
	
	public void PostINScreenshot(){
		//PLAY CLICK SOUND
		audio.PlayOneShot(Game._buttonSnd,0.3F);
		AndroidSocialGate.StartShareIntent(strShareTitle,strVictory+appUrl, tex, "insta");
		CancelInvoke("setBonusCoin");
		Invoke("setBonusCoin", 2f);
    }
	
	void OnDisable(){
		// The capture is freed on disable, so GetScreenShot must run again before sharing.
		Destroy(tex);
	}
	
	void setBonusCoin(){
		snsBtnObj.SetActive(false);
		// The value stays 0 if no continental flag is set. The integer Random.Range excludes its
		// max, e.g. 800 to 1799.
		int gemValue = 0;
		if(Game.isContinental1) {
			gemValue = Random.Range(800, 1800);
		}else if(Game.isContinental2) {
			gemValue = Random.Range(2000, 3000);
		}else if(Game.isContinental3) {
			gemValue = Random.Range(2800, 3800);
		}else if(Game.isContinental4 || Game.isContinental5) {
			gemValue = Random.Range(4800, 5800);
		}
		bonusCoinValueTxt.text = gemValue.ToString();
		getBonusObj.SetActive(true);
		audio.PlayOneShot(Game._gemSnd,1F);
		// The bonus goes into both the saved coin total and the shown win amount.
		// victoryWinCoinTxt must hold a plain integer, or int.Parse throws.
		ES2.Save(ES2.Load<int>("_currentCoin") + gemValue, "_currentCoin");
		victoryWinCoinTxt.text = (int.Parse(victoryWinCoinTxt.text) + gemValue).ToString();
	}
}
