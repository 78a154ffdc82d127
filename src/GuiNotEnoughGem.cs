/*
 * Handles the two buttons of the not-enough-gem dialog. It works like the coin dialog, but the
 * shop button opens the same GuiCoinShop canvas on tab 2 instead. Sound is taken from Game when it
 * is set, and otherwise from LevelManager, using the audio source that Start stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiNotEnoughGem : MonoBehaviour {
	private AudioSource audio;
	public GameManager Game;
	public GameObject canvasNotEnoughGem;
	public GameObject canvasCoinshop;
	
	public void closeCanvas(){
		if(Game == null){
			audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
		}else{
			audio.PlayOneShot(Game._buttonSnd, 0.3f);
		}
		canvasNotEnoughGem.SetActive(false);
	}
	
	public void enterGemShop(){
		if(Game == null){
			audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
		}else{
			audio.PlayOneShot(Game._buttonSnd, 0.3f);
		}
		// Tab 2 is set in both places before the canvas is shown, so the shop opens on that tab.
		canvasCoinshop.GetComponent<GuiCoinShop>().tapNumber = 2;
		canvasCoinshop.GetComponent<GuiCoinShop>().updateDisplay(2);
		canvasCoinshop.SetActive(true);
		canvasNotEnoughGem.SetActive(false);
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
