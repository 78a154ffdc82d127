/*
 * Scripts a guided first level by showing one prompt button at a time. Each handler hides its own
 * prompt, calls into Game and shows the next prompt. Update watches the wave text to start the
 * magic prompt and the item prompts. Most prompts freeze play with Time.timeScale 0 until they are
 * tapped. The last step shows a good-luck text and then disables this object.
 */
using UnityEngine;

public class GuiTutorial : MonoBehaviour {
	public GameManager Game;
	public GameObject btnSelectKnight;
	public GameObject btnMoveKnight;
	public GameObject btnOpenItem;
	public GameObject btnSelectItem1;
	public GameObject btnSetItem1;
	public GameObject btnSelectItem2;
	public GameObject btnSetItem2;
	public GameObject btnStartWave;
	public GameObject btnMagic;
	public GameObject goodLuckText;
	/// <summary>
	/// Stays 0 until wave 3/3 and then counts item-box openings: the value 2 leads to the first
	/// item and 3 to the second.
	/// </summary>
	public int itemStep;
	/// <summary>
	/// Set to 1 once the magic prompt is scheduled, so the 2/3 check fires only once.
	/// </summary>
	private int magicStep;
	public GameObject player1;
	
	private void pauseTutorial(){
		Time.timeScale = 0;
	}
	
	private void resumeTutorial(){
		Time.timeScale = 1f;
	}
	
	void OnEnable () {
		btnSelectKnight.SetActive(true);
	}
	
	private void showMagic1(){
		btnMagic.SetActive(true);
		pauseTutorial();
	}
	
	private void showItem(){
		itemStep = 1;
		Invoke("delaiedShowItem",2f);
	}
	
	private void delaiedShowItem(){
		btnOpenItem.SetActive(true);
		pauseTutorial();
	}
	
	void Update () {
		// Looked up every frame, so moveKnight places whatever object currently has the player1
		// tag.
		player1 = GameObject.FindWithTag("player1");
		if(Game.waveText.text == "2/3" && magicStep == 0){
			magicStep = 1;
			Invoke("showMagic1",3f);
		}
		// showItem sets itemStep to 1 at once, so this branch runs only once even though the
		// prompt appears 2 seconds later.
		if(Game.waveText.text == "3/3" && itemStep == 0){
			showItem();
		}
	}
	
	public void selectKnight(){
		btnSelectKnight.SetActive(false);
		Game.selectKnight(1);
		btnMoveKnight.SetActive(true);
	}
	
	public void moveKnight(){
		btnMoveKnight.SetActive(false);
		// The tile is found by its object name, and the knight is placed at 4,1.
		GameObject.Find("4,1").GetComponent<TurnToWall>().resetPosition(player1, 4, 1 );
		btnStartWave.SetActive(true);
	}
	
	public void startWave(){
		btnStartWave.SetActive(false);
		GameObject.Find("waveCountText1").GetComponent<TextGateCounter>().setZeroToStart();
	}
	
	public void magic(){
		resumeTutorial();
		btnMagic.SetActive(false);
		Game.selectMagic(1);
	}
	
	public void openItem(){
		resumeTutorial();
		itemStep ++;
		btnOpenItem.SetActive(false);
		Game.showHideItemBox();
		if(itemStep == 2){
			btnSelectItem1.SetActive(true);
			pauseTutorial();	
		}else if(itemStep == 3){
			btnSelectItem2.SetActive(true);
			pauseTutorial();
		}
	}
	
	public void selectItem1(){
		resumeTutorial();
		btnSelectItem1.SetActive(false);
		Game.selectItems(60);
		btnSetItem1.SetActive(true);
		pauseTutorial();
	}
	
	public void setItem1(){
		resumeTutorial();
		btnSetItem1.SetActive(false);
		// Game.selectedItem is used here, so selectItem1 must run before this step.
		GameObject.Find("7,1").GetComponent<TurnToWall>().createStone(Game.selectedItem);
		btnOpenItem.SetActive(true);
		pauseTutorial();
	}
	
	public void selectItem2(){
		resumeTutorial();
		btnSelectItem2.SetActive(false);
		Game.selectItems(59);
		btnSetItem2.SetActive(true);
		pauseTutorial();
	}
	
	public void setItem2(){
		// This is the final step, so time resumes and is not paused again.
		Time.timeScale = 1f;
		btnSetItem2.SetActive(false);
		GameObject.Find("6,1").GetComponent<TurnToWall>().createTnt(Game.selectedItem);
		goodLuckText.gameObject.SetActive(true);
		// Invoke counts scaled time, which runs again because the scale was set to 1 above.
		Invoke("hideWindow",1f);
	}
	
	private void hideWindow(){
		gameObject.SetActive(false);
	}
}
