/*
 * Runs a stage's wave battle. It turns spawnList into Wave objects and spawns each wave's enemies
 * through staggered coroutines. When enemies are removed, it checks the remaining share against
 * the wave's endPercent and schedules the next wave with a gate countdown. When knights are lost,
 * it counts down to defeat. On defeat or clear, the earned gold and gems are the on-screen totals
 * minus the stored ES2 values, and clear also saves stage progress and a star rating for the
 * current play mode. It also swaps tile sprites by continental and toggles the placement grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Background and bottom tile sprites change on their renderers at once. The other sprites only
	/// change fields here, so renderers already holding the old sprites are not touched by this
	/// method.
	/// </summary>
	private void replaceSpriteToCastleTile(){

		background.GetComponent<SpriteRenderer> ().sprite = _spr_Castle_sprBackground;

		ladder_ground = _spr_Castle_ladder_ground;
		tile1 = _spr_Castle_tile1;
		tile2 = _spr_Castle_tile2;
		tile3 = _spr_Castle_tile3;
		btmTile.GetComponent<SpriteRenderer> ().sprite = _spr_Castle_btmTile;
		rope4 = _spr_Castle_rope4;

	}

	/// <summary>
	/// Sets the same sprites as replaceSpriteToCastleTile except for the night background.
	/// </summary>
	private void replaceSpriteToCastleNightTile(){

		background.GetComponent<SpriteRenderer> ().sprite = _spr_Castle_sprBackground_Night;

		ladder_ground = _spr_Castle_ladder_ground;
		tile1 = _spr_Castle_tile1;
		tile2 = _spr_Castle_tile2;
		tile3 = _spr_Castle_tile3;
		btmTile.GetComponent<SpriteRenderer> ().sprite = _spr_Castle_btmTile;
		rope4 = _spr_Castle_rope4;

	}

	/// <summary>
	/// Each flag is checked on its own, not as else-if, so more than one method can run. With
	/// isContinental4 and isContinental5 both set, the night background remains, since both castle
	/// methods write the same fields in that order.
	/// </summary>
	private void replaceTileSpritesByContinental(){

		if (isContinental1) {
			replaceSpriteToGreenTile ();
		} 

		if (isContinental2) {
			replaceSpriteToIceTile ();
		} 

		if (isContinental3) {
			replaceSpriteToMineTile ();
		} 

		if (isContinental4) {
			replaceSpriteToCastleTile ();
		}

		if (isContinental5) {
			replaceSpriteToCastleNightTile ();
		}

	}


	/// <summary>
	/// Clones each enabled knight prefab and finds its player child by name. Each enabled knight's
	/// count is set to 1, so knightSumCount is at most 3 when every count started at zero or one.
	/// originKnightSumCount keeps this starting total for the star rating in stageClear.
	/// </summary>
	void createPlayer(){

		if (isKnight1) {
			GameObject newPlayer1 = Instantiate (knight1);
			player1 = newPlayer1.transform.FindChild ("Knight_player1").gameObject;
			newPlayer1.SetActive (true);
			knight1Count = 1;
		}

		if (isKnight2) {
			GameObject newPlayer2 = Instantiate (knight2);
			player2 = newPlayer2.transform.FindChild ("Knight_player2").gameObject;
			newPlayer2.SetActive (true);
			knight2Count = 1;
		}

		if (isKnight3) {
			GameObject newPlayer3 = Instantiate (knight3);
			player3 = newPlayer3.transform.FindChild ("Knight_player3").gameObject;
			newPlayer3.SetActive (true);
			knight3Count = 1;
		}

		knightSumCount = knight1Count + knight2Count + knight3Count;
		originKnightSumCount = knightSumCount;

	}


	/// <summary>
	/// Builds one Wave per spawnList entry, expanding each mob entry into mobCount separate Mobs
	/// that carry its interval and gate. For example, entries with counts 3 and 2 give a wave of 5
	/// enemies.
	/// </summary>
	void initializeWaves(){


		for (int numberOfWave = 0; numberOfWave < spawnList.Length; numberOfWave++) {

			enemiesWave = new List<Enemy> ();

			for (int h = 0; h < spawnList [numberOfWave].spawnMobList.Length; h++) {

				for (int l = 0; l < spawnList[numberOfWave].spawnMobList[h].mobCount; l++) {

					mobs = new Mobs (spawnList [numberOfWave].spawnMobList [h].mobObject);
					mobs.setWaveIntervalTime (spawnList [numberOfWave].spawnMobList [h].mobInterval);
					mobs.setGateNumber (spawnList [numberOfWave].spawnMobList [h].mobgateNum);
					enemiesWave.Add (mobs);

				}

			}

			waves.Add (new Wave (enemiesWave));

			// Indexing waves by numberOfWave reaches the wave just added only when waves held
			// nothing before this loop.
			waves [numberOfWave].endPercent = spawnList [numberOfWave].spawnEndPercent;

		}


	}

	/// <summary>
	/// Starts the wave at currentWave and counts every start in totalWavingCount.
	/// </summary>
	void createWave(){

		totalWavingCount++;

		stateText.text = "wave " + (currentWave + 1).ToString ();
		stateText.gameObject.SetActive (true);

		adderIntervalTime = 0;
		// The enemy count before spawning is the denominator for the remaining percentage in
		// enemyDestroyed.
		waves [currentWave].originCount = waves [currentWave].enemies.Count;

		int index = 0;
		int waitTemp = waves [currentWave].enemies.Count;

		foreach (Enemy enemy in waves[currentWave].enemies) {

			// The first enemy is spawned after 1 second, and each later one uses its own interval.
			// waitTemp counts down from the wave size, so 4 enemies receive 4, 3, 2, 1.
			int invokeTime;
			if (index == 0)
				invokeTime = 1;
			else
				invokeTime = enemy.getWaveIntervalTime ();
			
			StartCoroutine (createEnemyInWave (enemy, invokeTime, waitTemp));

			waitTemp--;
			index++;
		} // for end

	} // monster wave

	/// <summary>
	/// numberOfEnemy must be an integer string, or int.Parse throws.
	/// </summary>
	public void enemyDestroyed(string numberOfEnemy, bool wasKilled){

		int index = int.Parse (numberOfEnemy);

		waves [currentWave].removeEnemy (waves [currentWave].getEnemy (index));

		float originalCount = waves [currentWave].getOriginCount ();
		float currentCount = waves [currentWave].getCurrentCount ();
		// Percent remaining: with 10 at the start and 3 left this gives 30, which ends a wave
		// whose endPercent is 30.
		float percent = (currentCount / originalCount) * 100;

		// endState makes moveToNextWave start only once per wave, even though more enemies die
		// after the threshold is reached.
		if ((percent <= waves [currentWave].endPercent) && !waves [currentWave].getEndState ()) {

			waves [currentWave].endState = true;
			StartCoroutine ("moveToNextWave");

		}

	} // enemyDestroyed End

	/// <summary>
	/// Runs 2 seconds after the last knight falls.
	/// </summary>
	void gameOver(){

		setTimeScale (1f);
		audio.PlayOneShot (_gameOverSnd, 1.5f);

		// The stored coin value is read before saveCoins changes it. A display of 350 against 200
		// stored earns 150, and the stored value becomes 350.
		int earnedGold = int.Parse (goldText.GetComponent<Text> ().text) - ES2.Load<int>("_currentCoin");

		saveCoins (earnedGold);

		int earnedGem = int.Parse (gemText.GetComponent<Text> ().text) - ES2.Load<int>("_currentGem");

		saveGems (earnedGem);

		ES2.Save<int> (0, "_isWin");

		guiDefeat.SetActive (true);

	}

	/// <summary>
	/// The knight's tag picks which counter drops, and counters never go below zero.
	/// </summary>
	public void knightDestroyed(GameObject knightObj){

		if (knightObj.tag == "player1") {
			if (knight1Count > 0)
				knight1Count -= 1;
		} else if (knightObj.tag == "player2") {
			if (knight2Count > 0)
				knight2Count -= 1;
		} else if (knightObj.tag == "player3") {
			if (knight3Count > 0)
				knight3Count -= 1;
		}

		knightSumCount = knight1Count + knight2Count + knight3Count;

		if (knightSumCount <= 0) {
			// isGameOver makes defeat run only once. StopAllCoroutines cancels pending enemy
			// spawns and wave moves, and CancelInvoke a next wave already scheduled; the defeat
			// screen comes up 2 seconds later.
			if (!isGameOver) {

				isGameOver = true;
				StopAllCoroutines ();
				CancelInvoke ("createWave");
				Invoke ("gameOver", 2f);

			}
		}
	}

	/// <summary>
	/// Moves on only while another wave exists and the game is not over. With 3 waves and
	/// currentWave 2, waveCount 3 is not greater than 3, so the waves are marked finished instead.
	/// </summary>
	IEnumerator moveToNextWave(){

		int waveCount = waves.Count;

		int curWaveCount = currentWave;

		if ((waveCount > (curWaveCount+1)) && !isGameOver) {

			waitTimeWaveList = spawnList [curWaveCount + 1].spawnWaitTimeWaveList;

			// currentWave advances now, before the delayed createWave runs, so enemyDestroyed
			// calls in the meantime look at the new wave.
			currentWave++;
			// Invoking by name lets knightDestroyed cancel this pending wave with CancelInvoke.
			Invoke ("createWave", waitTimeWaveList);

			// A gate outside 1 to 10 matches no case below, so no countdown or start button is
			// shown, but the wave is still scheduled.
			int monGateNum = spawnList [curWaveCount+1].spawnMobList [0].mobgateNum; // gate of the next wave's first mob

			// Gate 3 gives the object name "monGate3", whose bg_count child is shown.
			string strMobGateNum = "monGate" + monGateNum;

			switch (monGateNum) {
			case 1:
				waveCountText1.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText1.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart1.gameObject.SetActive (true);
				break;
			case 2:
				waveCountText2.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText2.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart2.gameObject.SetActive (true);
				break;
			case 3:
				waveCountText3.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText3.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart3.gameObject.SetActive (true);
				break;
			case 4:
				waveCountText4.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText4.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart4.gameObject.SetActive (true);
				break;
			case 5:
				waveCountText5.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText5.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart5.gameObject.SetActive (true);
				break;
			case 6:
				waveCountText6.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText6.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart6.gameObject.SetActive (true);
				break;
			case 7:
				waveCountText7.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText7.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart7.gameObject.SetActive (true);
				break;
			case 8:
				waveCountText8.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText8.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart8.gameObject.SetActive (true);
				break;
			case 9:
				waveCountText9.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText9.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart9.gameObject.SetActive (true);
				break;
			case 10:
				waveCountText10.GetComponent<TextGateCounter> ().t = waitTimeWaveList;
				waveCountText10.gameObject.SetActive (true);
				GameObject.Find (strMobGateNum).transform.FindChild ("bg_count").gameObject.SetActive (true);
				btnWaveStart10.gameObject.SetActive (true);
				break;
			}

			yield return new WaitForSeconds (waitTimeWaveList);

		} else {

			isFinshedWaves = true;

		}


	}


	/// <summary>
	/// Earned gold and gems are stored both as totals and as _winCoins and _winGems for the victory
	/// screen.
	/// </summary>
	void stageClear(){

		setTimeScale (1f);
		audio.PlayOneShot (_gameClearSnd, 1.5f);

		isStageClear = true;

		int earnedGold = int.Parse (goldText.GetComponent<Text> ().text) - ES2.Load<int>("_currentCoin");

		saveCoins (earnedGold);

		int earnedGem = int.Parse (gemText.GetComponent<Text> ().text) - ES2.Load<int>("_currentGem");

		saveGems (earnedGem);

		ES2.Save<int> (earnedGold, "_winCoins");
		ES2.Save<int> (earnedGem, "_winGems");
		ES2.Save<int> (1, "_isWin");

		// The stage number is the second underscore-separated part of the scene name, so "Stage_7"
		// gives 7, and 8 is saved as progress.
		string[] splitter = Application.loadedLevelName.Split ('_');
		int stageNum = int.Parse (splitter [1]);
		int tempStageNum = stageNum + 1;

		if (ES2.Load<int> ("_gamePlayMode") == 1) { // playmode == normal(1)

			// Progress only rises. A saved value of 10 is kept when stage 7 is cleared again.
			if (ES2.Load<int> ("_normalStage") < tempStageNum) {
				ES2.Save<int> (tempStageNum, "_normalStage");
			}


		} else if (ES2.Load<int> ("_gamePlayMode") == 2) { // playmode == hard(2)

			if (ES2.Load<int> ("_hardStage") < tempStageNum) {
				ES2.Save<int> (tempStageNum, "_hardStage");
			}

		} else if (ES2.Load<int> ("_gamePlayMode") == 3) { // playmode == extreme(3)

			if (ES2.Load<int> ("_extremeStage") < tempStageNum) {
				ES2.Save<int> (tempStageNum, "_extremeStage");
			}

		}

		float curKnightCount = (float)knightSumCount;
		float originKnightCount = (float)originKnightSumCount;
		// Stars come from surviving knights. From 3 knights, 1 alive gives 33.3 and 1 star, and 2
		// alive give 66.7 and 2 stars. From 2 knights, 1 alive gives 50 and 2 stars.
		float percent = (curKnightCount / originKnightCount) * 100;

		float numOfStars;

		if (percent <= 34)
			numOfStars = 1;
		else if (percent <= 67)
			numOfStars = 2;
		else
			numOfStars = 3;

		// Unlike progress, the star count is overwritten even if an earlier clear saved more
		// stars.
		if (ES2.Load<int> ("_gamePlayMode") == 1) {
			ES2.Save<int> ((int)numOfStars, "_nstarsStage" + stageNum);
		} else if (ES2.Load<int> ("_gamePlayMode") == 2) {
			ES2.Save<int> ((int)numOfStars, "_hstarsStage" + stageNum);
		} else if (ES2.Load<int> ("_gamePlayMode") == 3) {
			ES2.Save<int> ((int)numOfStars, "_estarsStage" + stageNum);
		}


		guiVictory.SetActive (true);

	}
		
	/// <summary>
	/// Adds the earned amount to the stored coin total and keeps it in resultGold for display.
	/// </summary>
	private void saveCoins(int earnedCurrent){

		ES2.Save<int>(ES2.Load<int>("_currentCoin") + earnedCurrent, "_currentCoin");
		resultGold = earnedCurrent;

	}

	private void saveGems(int earnedCurrent){

		ES2.Save<int>(ES2.Load<int>("_currentGem") + earnedCurrent, "_currentGem");
		resultGem = earnedCurrent;

	}

	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so grid boxes that are inactive now keep
	/// their old renderer state.
	/// </summary>
	void showGrid(){

		GameObject[] gridBoxes = GameObject.FindGameObjectsWithTag ("GridBox");

		foreach (GameObject box in gridBoxes) {
			box.GetComponent<Renderer> ().enabled = true;
		}

		isGridShown = true;

	} // showGrid eND

	void hideGrid(){

		GameObject[] gridBoxes = GameObject.FindGameObjectsWithTag ("GridBox");

		foreach (GameObject box in gridBoxes) {
			box.GetComponent<Renderer> ().enabled = false;
		}

		isGridShown = false;

	} // hideGrid end



	/// <summary>
	/// Must run as a coroutine. It waits a frame at a time until CSVParsing reports that this
	/// stage's map has loaded. wallMap is allocated first with gridHeight rows and gridWidth
	/// columns.
	/// </summary>
	IEnumerator readMapData(){

		wallMap = new int[gridHeight, gridWidth];

		string[] splitter = Application.loadedLevelName.Split ('_');
		// The stage number is parsed from the scene name in the same way as in stageClear.
		int stageNum = int.Parse (splitter [1]);

		while (!GetComponent<CSVParsing> ().readMapData (stageNum)) {
			yield return null;
		}
		yield return 0;

	} // readMapData end


} // GameManager End
