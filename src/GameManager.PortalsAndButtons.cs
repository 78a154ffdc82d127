/*
 * Game-manager actions for grid portals and the in-game buttons. Each portal method flags a grid
 * cell and keeps its coordinates in matching fields. The button handlers play the click sound and
 * then do one of three things. Some show a panel. Some pause or resume time, or mute audio and
 * save that choice. The stage buttons save a stage value under _enterLevelNum and load the
 * PreLoading scene; they read the stage from the part of the scene name after the first
 * underscore.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Each addPortal method sets its cell flag and records the cell. Calling one again moves the
	/// stored coordinates, but the earlier cell keeps its flag.
	/// </summary>
	public void addPortal4(int x , int y){
		grid[x,y].IsPortal4 = true;
		portal4X = x;
		portal4Y = y;
	}
	public void addPortal5(int x , int y){
		grid[x,y].IsPortal5 = true;
		portal5X = x;
		portal5Y = y;
	}
	public void addPortal6(int x , int y){
		grid[x,y].IsPortal6 = true;
		portal6X = x;
		portal6Y = y;
	}
	public void addPortal7(int x , int y){
		grid[x,y].IsPortal7 = true;
		portal7X = x;
		portal7Y = y;
	}
	public void addPortal8(int x , int y){
		grid[x,y].IsPortal8 = true;
		portal8X = x;
		portal8Y = y;
	}
	public void addPortal9(int x , int y){
		grid[x,y].IsPortal9 = true;
		portal9X = x;
		portal9Y = y;
	}
	public void addPortal10(int x , int y){
		grid[x,y].IsPortal10 = true;
		portal10X = x;
		portal10Y = y;
	}
	
	public enum mode
	{
		DEBUG,
		GAME
	}
	// ======================================== pause btn

	public void pauseGame(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		Time.timeScale = 0;
		guiPause.SetActive(true);
	}
	
	public void resumeGame(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		// Restores the speed saved under _timeScale rather than a fixed 1.
		Time.timeScale = ES2.Load< float>("_timeScale");
		guiPause.SetActive(false);
	}

	public void effectSoundToggle(){
		// The flag flips sign on every call, so 1 means sound is on and any other value counts as
		// off. The choice is saved as 1 or 0 under _effectSnd.
		if (effectSoundFlag == 1) {
			guiPause.transform.FindChild ("btn_effectSound").gameObject.transform.FindChild ("text_x").gameObject.SetActive(true);
			effectSoundFlag *= -1;
			audio.PlayOneShot(_buttonSnd, 0.3f);
			audio.mute = true;
			ES2.Save (0, "_effectSnd");
			if(GameObject.FindGameObjectWithTag("breathSndObj")!=null){
				GameObject.FindGameObjectWithTag("breathSndObj").GetComponent<AudioSource>().mute = true;
			}
		} else {
			guiPause.transform.FindChild ("btn_effectSound").gameObject.transform.FindChild ("text_x").gameObject.SetActive(false);
			effectSoundFlag *= -1;
			audio.mute = false;
			ES2.Save (1, "_effectSnd");
			if(GameObject.FindGameObjectWithTag("breathSndObj")!=null){
				GameObject.FindGameObjectWithTag("breathSndObj").GetComponent<AudioSource>().mute = false;
			}
			audio.PlayOneShot(_buttonSnd, 0.3f);
		}
	
	}
	
	public void musicSoundToggle(){
		if (musicSoundFlag == 1) {
			guiPause.transform.FindChild ("btn_musicSound").gameObject.transform.FindChild ("text_x").gameObject.SetActive(true);
			musicSoundFlag *= -1;
			audioBGM.mute = true;
			ES2.Save (0, "_musicSnd");
			if(GameObject.Find("BGMboss")!=null){
				GameObject.Find("BGMboss").GetComponent<AudioSource>().mute = true;
			}
			// The click uses the effects source, not the music one, so muting music leaves it
			// audible.
			audio.PlayOneShot(_buttonSnd, 0.3f);
		} else {
			guiPause.transform.FindChild ("btn_musicSound").gameObject.transform.FindChild ("text_x").gameObject.SetActive(false);
			musicSoundFlag *= -1;
			audioBGM.mute = false;
			ES2.Save (1, "_musicSnd");
			if(GameObject.Find("BGMboss")!=null){
				GameObject.Find("BGMboss").GetComponent<AudioSource>().mute = false;
			}
			audio.PlayOneShot(_buttonSnd, 0.3f);
		}
	}
	
	public void getFeeCoin(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		guiFreeCoin.GetComponent<GuiFreeCoin>().ShowAd();
		guiFreeCoin.SetActive(true);		
		// Claims the timed reward on whichever result panel is open, or on both if both are
		// active.
		if (guiDefeat.activeSelf) {
			guiDefeat.GetComponent<TimedRewardsInterface> ().OnClaimClick ();
		}
		if (guiVictoryBtnFreeCoinManagement.activeSelf) {
			guiVictoryBtnFreeCoinManagement.GetComponent<TimedRewardsInterface> ().OnClaimClick ();
		}
	}


	public void enterShop(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		guiItemShop.SetActive(true);
	}
	
	public void enterUpgrade(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		guiUpgrade.SetActive(true);
	}

	public void nextStage() {
		audio.PlayOneShot(_buttonSnd, 0.3f);
		////再上一层去的
		string[] splitter = Application.loadedLevelName.Split('_');
		// The scene name must have a numeric part after the first underscore. int.Parse throws on
		// anything else, and a name with no underscore fails on the index.
		int stageNum = int.Parse(splitter[1]);
		// Example: stage 7 saves -8, while stage 3 saves -4000. Stages 7, 14, 21 and 28 use a
		// factor of -1 instead of -1000.
		if (stageNum == 7 || stageNum == 14 || stageNum == 21 || stageNum == 28) {
			stageNum += 1;
			stageNum *= -1;
		} else {
			stageNum += 1;
			stageNum *= -1000;
		}
		
		ES2.Save (stageNum, "_enterLevelNum");
		
		Application.LoadLevel("PreLoading");
	}
	
	public void restart(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		// Time scale persists across scene loads, so it is reset here in case the game was paused.
		Time.timeScale = 1;

		////再自己过一遍的
		string[] splitter = Application.loadedLevelName.Split('_');
		int stageNum = int.Parse(splitter[1]);
		ES2.Save (stageNum, "_enterLevelNum");
		
		Application.LoadLevel("PreLoading");
	}
	
	public void exitGame(){
		audio.PlayOneShot(_buttonSnd, 0.3f);
		Time.timeScale = 1;

		////再上一层去的
		string[] splitter = Application.loadedLevelName.Split('_');
		int stageNum = int.Parse(splitter[1]);
		// Stage 0 is treated as 1, so it saves -1000; stage 5 saves -5000.
		if (stageNum == 0) {
			stageNum = 1;
		}
		stageNum *= -1000;
		ES2.Save (stageNum, "_enterLevelNum");
		
		Application.LoadLevel("PreLoading");
	}
}
