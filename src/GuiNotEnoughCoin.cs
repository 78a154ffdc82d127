/*
 * Handles the two buttons of the not-enough-coin dialog. Each button plays the button sound at 0.3
 * volume and hides the dialog, and one of them also opens the shop. The sound clip and the audio
 * source come from Game when it is assigned, and otherwise from the object named LevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiNotEnoughCoin : MonoBehaviour {
	private AudioSource audio;
	public GameManager Game;
	public GameObject canvasNotEnoughCoin;
	public GameObject canvasCoinshop;
	
	public void closeCanvas(){
		if(Game == null){
			audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
		}else{
			audio.PlayOneShot(Game._buttonSnd, 0.3f);
		}
		canvasNotEnoughCoin.SetActive(false);
	}
	
	public void enterCoinShop(){
		if(Game == null){
			audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
		}else{
			audio.PlayOneShot(Game._buttonSnd, 0.3f);
		}
		// The shop is switched to tab 1 through tapNumber and updateDisplay before it is
		// activated.
		canvasCoinshop.GetComponent<GuiCoinShop>().tapNumber = 1;
		canvasCoinshop.GetComponent<GuiCoinShop>().updateDisplay(1);
		canvasCoinshop.SetActive(true);
		canvasNotEnoughCoin.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		if(Game == null){
			audio = GameObject.Find("LevelManager").GetComponent<AudioSource>();
		}else{
			audio = Game.GetComponent<AudioSource>();
		}
	}
}
