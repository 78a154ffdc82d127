/*
 * Plays the stage-clear result sequence as a chain of coroutines. showStars grades the clear by
 * the share of knights left and reveals one to three stars, then starts showCoins. showCoins
 * counts the coin text up to Game.resultGold, then showGems does the same for gems. While a count
 * runs, its bCoinIncrese or bGemIncrese flag keeps a looping sound coroutine playing, and clearing
 * the flag ends that loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GuiVictory : MonoBehaviour {
	private AudioSource audio;

	public bool isBossStage;
	public GameObject ShareWindow;
	public GameManager Game;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject coinIcon;
	public GameObject coinSnd;
	public GameObject gemIcon;
	public GameObject coinText;
	public GameObject gemText;
	public GameObject btnNextStage;
	public GameObject btnRestart;
	public GameObject btnFreeCoinManager;
	public GameObject btnFreeCoin;
	public GameObject btnItemShop;
	public GameObject btnUpgrade;

	public bool bCoinIncrese;
	public bool bGemIncrese;

	private int currencyIncreaseFactor = 50;		// 코인, 쥬얼 점수 올라가는 속도 조절용 인자

	// Use this for initialization
	void Start () {
		audio = Game.GetComponent<AudioSource>();

		StartCoroutine("showStars");
	}

	IEnumerator showStars() {
		// Percent of knights remaining, e.g. 5 of 12 left gives about 41.7, which falls in the
		// second band (over 34, up to 67) and earns two stars.
		float stageClearGrade = (float)Game.knightSumCount / (float)Game.originKnightSumCount * 100;
		int finalGrade;

		if(stageClearGrade <= 34.0f) {
			finalGrade = 1;
		} else if(stageClearGrade <= 67.0f) {
			finalGrade = 2;
		} else {
			finalGrade = 3;
		}

		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < finalGrade; i++) {
			if(i == 0)
				star1.SetActive(true);
			if(i == 1)
				star2.SetActive(true);
			if(i == 2)
				star3.SetActive(true);

			yield return new WaitForSeconds(0.5f);
		}

		StartCoroutine("showCoins");
	}

	IEnumerator playCoinSnd() {
		while(bCoinIncrese) {
			audio.PlayOneShot(Game._coinSnd, 1.5f);
			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator playGemSnd() {
		while(bGemIncrese) {
			audio.PlayOneShot(Game._gemSnd, 1.0f);
			yield return new WaitForSeconds(0.2f);
		}
	}

	IEnumerator showCoins() {
		coinIcon.gameObject.SetActive(true);
		coinText.gameObject.SetActive(true);

		if(Game.goldText.text == "0") {		
			coinText.GetComponent<Text>().text = "0";
		} else {
			bCoinIncrese = true;
			StartCoroutine(playCoinSnd());
			int getCoins = int.Parse(Game.goldText.text);
		
			// The step is a fiftieth of the shown gold, rounded up, so the count takes about 50
			// ticks; e.g. 230 gives ceil(4.6) = 5. The step comes from Game.goldText while the
			// target is Game.resultGold, and the zero check keeps the step positive so the loop
			// advances.
			int coinIncreasementValue = (int)Mathf.Ceil(getCoins/(float)currencyIncreaseFactor);
			if(coinIncreasementValue == 0) {
				coinIncreasementValue = 1;
			}

			int i = 0;
			int curGold = 0;
			// Re-parses the shown text each tick, so coinText must hold an integer. Clamping
			// curGold to the target makes the last tick show exactly resultGold and end the loop.
			while(int.Parse(coinText.GetComponent<Text>().text) < (int)Game.resultGold) {
				int getGold = (int)Game.resultGold;

				curGold += coinIncreasementValue;
				if(curGold > getGold) {
					curGold = getGold;
				}
				coinText.GetComponent<Text>().text = curGold.ToString();
				i++;
				yield return new WaitForSeconds(0.005f);
			}
			// playCoinSnd sees the cleared flag on its next wake and stops.
			bCoinIncrese = false;
		}
		yield return new WaitForSeconds(.5f);
		StartCoroutine("showGems");
	}


	IEnumerator showGems() {
		gemIcon.gameObject.SetActive(true);
		gemText.gameObject.SetActive(true);

		if(Game.gemText.text == "0") {		
			gemText.GetComponent<Text>().text = "0";
		} else {
			bGemIncrese = true;
			StartCoroutine(playGemSnd());
			int getGems = int.Parse(Game.gemText.text);

			int gemIncreasementValue = (int)Mathf.Ceil(getGems/(float)currencyIncreaseFactor);
			if(gemIncreasementValue == 0) {
				gemIncreasementValue = 1;
			}

			int i = 0;
			int curGem = 0;
			// Same count-up as the coins, targeting Game.resultGem, with gem sounds every 0.2 s.
			while(int.Parse(gemText.GetComponent<Text>().text) < (int)Game.resultGem) {
				int getGem = (int)Game.resultGem;
				
				curGem += gemIncreasementValue;
				if(curGem > getGem) {
					curGem = getGem;
				}
				gemText.GetComponent<Text>().text = curGem.ToString();
				i++;
				yield return new WaitForSeconds(0.005f);
			}
			bGemIncrese = false;
		}
		yield return new WaitForSeconds(.5f);
	}
}
