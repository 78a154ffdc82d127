/*
 * Sets up a level once and then drives it frame by frame. Start resets ability values, caches the
 * two audio sources, creates the players and hides the UI of any player slot whose tag finds no
 * object. It then builds the wave list and a grid of path nodes and, outside gameMode 0, arms a
 * countdown on the first wave's gate and fills the object pools with inactive instances. Update
 * polls input each frame: Home and Escape pause the game or close the topmost dialog, clicks on
 * grid boxes move the selected knight or place the selected item, and number keys pick knights and
 * items. When every wave is done and no monsters remain, Update schedules stageClear once. The
 * three replaceSprite methods swap the tile sprites for one visual theme, and all state lives in
 * fields shared across the partial GameManager class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Runs once, before the first Update. The order matters here: createPlayer must come before
    /// the FindWithTag checks below, and waves must be assigned before Update first reads
    /// waves.Count.
    /// </summary>
    void Start ()
    {
        resetAbilityByContinental();

		audio = GetComponent<AudioSource >();
        audioBGM = BGM.GetComponent<AudioSource>();
                      
		initItems ();
		
		// All four knight counters start at zero. Update only schedules stageClear while
		// knightSumCount is above zero, so while it stays at zero the stage can never clear.
		knightSumCount = 0; knight1Count = 0; knight2Count = 0; knight3Count = 0;

		// Both OnApplicationPause and the stage clear check depend on this flag, so it must start
		// false for the game to pause when backgrounded.
		isGameOver = false;
		
		createPlayer();

        // Each of the three player slots is checked by tag. A slot with no object hides its two
        // power bars, its knight portrait and its two small skill icons. For example, a level
        // where only "player1" exists hides slots 2 and 3 and leaves slot 1 visible.
        if (GameObject.FindWithTag("player1") == null)
        {
            powerBar1.SetActive(false);
            powerBar_green1.SetActive(false);

            uiKnight1.SetActive(false);

            small_skill1_1.SetActive(false);
            small_skill1_2.SetActive(false);
        }

        if (GameObject.FindWithTag("player2") == null)
        {
            powerBar2.SetActive(false);
            powerBar_green2.SetActive(false);

            uiKnight2.SetActive(false);

            small_skill2_1.SetActive(false);
            small_skill2_2.SetActive(false);
        }

        if (GameObject.FindWithTag("player3") == null)
        {

            powerBar3.SetActive(false);
            powerBar_green3.SetActive(false);

            uiKnight3.SetActive(false);

            small_skill3_1.SetActive(false);
            small_skill3_2.SetActive(false);
        }
		
		// The list is created empty just before initializeWaves runs. Update builds the wave
		// counter text from waves.Count every frame, so this must not stay null.
		waves = new List <Wave> ();
        initializeWaves();

		// The grid is gridWidth by gridHeight. Each node stores its own indices, so grid[x, y].X
		// == x and grid[x, y].Y == y. createGrid is called only after every cell has been created.
		grid = new MyPathNode[gridWidth, gridHeight];
		for (int x = 0; x < gridWidth; x++) {
			for (int y = 0; y < gridHeight; y++) {
				// Each node starts with every wall, trap, item and portal flag false, so X and Y
				// are the only values that differ between cells.
				grid[x, y] = new MyPathNode() { 
					IsWall = false,
					IsCheckWall = false,
					IsSpringUp = false,
					IsSpikeUp = false,
					IsSpikeDown = false,
					IsTrain = false,
					IsElevator = false,
					IsElevatorEnd = false,
					IsTrap = false,
					IsBomb = false,
					IsTnt = false,
					IsStone = false,
					IsPortal1 = false,
					IsPortal2 = false,
					IsPortal3 = false,
					IsPortal4 = false,
					IsPortal5 = false,
					IsPortal6 = false,
					IsPortal7 = false,
					IsPortal8 = false,
					IsPortal9 = false,
					IsPortal10 = false,
					X = x,
					Y = y
				};
			}
		}

		createGrid ();
		
		// When gameMode is 0 nothing after createGrid runs. That means no gate countdown, no
		// object pools, and no call to showGrid or selectKnight(1).
		if (gameMode == 0) { 

		} else {
            // The countdown time comes from the first spawn entry, and the gate comes from the
            // first mob of that entry. Both spawnList[0] and its spawnMobList[0] must exist, or
            // the indexing throws.
            waitTimeWaveList = spawnList[0].spawnWaitTimeWaveList;

            int GateNum = spawnList[0].spawnMobList[0].mobgateNum;
            
            // GateNum picks one of ten gates. For example, mobgateNum 3 gives waveCountText3 the
            // first-wave flag and the wait time, then shows monGate3's "bg_count" child and
            // btnWaveStart3. A value outside 1 to 10 matches no case, so no countdown or start
            // button appears.
            switch (GateNum)
            {
                case 1:
                    waveCountText1.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText1.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText1.gameObject.SetActive(true);
                    GameObject.Find("monGate1").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart1.gameObject.SetActive(true);
                    break;
                case 2:
                    waveCountText2.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText2.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText2.gameObject.SetActive(true);
                    GameObject.Find("monGate2").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart2.gameObject.SetActive(true);
                    break;
                case 3:
                    waveCountText3.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText3.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText3.gameObject.SetActive(true);
                    GameObject.Find("monGate3").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart3.gameObject.SetActive(true);
                    break;
                case 4:
                    waveCountText4.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText4.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText4.gameObject.SetActive(true);
                    GameObject.Find("monGate4").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart4.gameObject.SetActive(true);
                    break;
                case 5:
                    waveCountText5.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText5.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText5.gameObject.SetActive(true);
                    GameObject.Find("monGate5").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart5.gameObject.SetActive(true);
                    break;
                case 6:
                    waveCountText6.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText6.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText6.gameObject.SetActive(true);
                    GameObject.Find("monGate6").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart6.gameObject.SetActive(true);
                    break;
                case 7:
                    waveCountText7.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText7.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText7.gameObject.SetActive(true);
                    GameObject.Find("monGate7").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart7.gameObject.SetActive(true);
                    break;
                case 8:
                    waveCountText8.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText8.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText8.gameObject.SetActive(true);
                    GameObject.Find("monGate8").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart8.gameObject.SetActive(true);
                    break;
                case 9:
                    waveCountText9.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText9.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText9.gameObject.SetActive(true);
                    GameObject.Find("monGate9").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart9.gameObject.SetActive(true);
                    break;
                case 10:
                    waveCountText10.GetComponent<TextGateCounter>().isFirstWave = true;
                    waveCountText10.GetComponent<TextGateCounter>().t = waitTimeWaveList;
                    waveCountText10.gameObject.SetActive(true);
                    GameObject.Find("monGate10").transform.FindChild("bg_count").gameObject.SetActive(true);
                    btnWaveStart10.gameObject.SetActive(true);
                    break;
            }
            
			// Each pool below is built the same way. The list is refilled with its pooledAmount
			// count of inactive copies of one prefab, and a count of zero leaves the list empty.
			// Damage texts are parented under "Canvas_damageGUI" because a UI Text only renders
			// inside a Canvas. Most of the other pooled objects stay at the scene root.
			DamageGUITextPooledObjects = new List <Text > ();
			for (int i = 0; i < pooledAmountDamageGUIText; i++) {
				Text obj = UnityEngine.Object.Instantiate (damageGUIText);
				obj.gameObject.transform.parent = GameObject.Find ("Canvas_damageGUI").transform;
				obj.gameObject.SetActive (false);
				DamageGUITextPooledObjects.Add (obj);
			}
			
			NormalFXKnightPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountNormalFXKnight; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (normalFxKnight);
				obj.gameObject.SetActive (false);
				NormalFXKnightPooledObjects.Add (obj);
			}

			CriticalFXKnightPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountCriticalFXKnight; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (criticalFxKnight);
				obj.gameObject.SetActive (false);
				CriticalFXKnightPooledObjects.Add (obj);
			}

			NormalFXMonsterPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountNormalFXMonster; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (normalFxMonster);
				obj.gameObject.SetActive (false);
				NormalFXMonsterPooledObjects.Add (obj);
			}

			CriticalFXMonsterPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountCriticalFXMonster; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (criticalFxMonster);
				obj.gameObject.SetActive (false);
				CriticalFXMonsterPooledObjects.Add (obj);
			}

			DiePooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountDieFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (dieFx);
				obj.gameObject.SetActive (false);
				DiePooledObjects.Add (obj);
			}

			ExplosionPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountExplosionFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (explosionFX);
				obj.gameObject.SetActive (false);
				ExplosionPooledObjects.Add (obj);
			}
			
			ExplosionTextPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountExplosionTextFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (explosionTextFX);
				obj.gameObject.SetActive (false);
				ExplosionTextPooledObjects.Add (obj);
			}

			FireBallDuckPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountFireBallDuckFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (fireBallDuckFX);
				obj.gameObject.SetActive (false);
				FireBallDuckPooledObjects.Add (obj);
			}
			
			FireBallKnightPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountFireBallKnightFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (fireBallKnightFX);
				obj.gameObject.SetActive (false);
				FireBallKnightPooledObjects.Add (obj);
			}

			MeteorPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountMeteorFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (meteorFX);
				obj.gameObject.SetActive (false);
				MeteorPooledObjects.Add (obj);
			}
			
			MonsterMeteorPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountMonsterMeteorFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (monsterMeteorFX);
				obj.gameObject.SetActive (false);
				MonsterMeteorPooledObjects.Add (obj);
			}
			
			FireBallMonsterPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountFireBallMonsterFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (fireBallMonsterFX);
				obj.gameObject.SetActive (false);
				FireBallMonsterPooledObjects.Add (obj);
			}

			// The fist pools hold plain GameObjects rather than particle systems. They still
			// follow the same rule: inactive on creation, one list per prefab.
			OrgeFist1PooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountOrgeFist1; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (orgeFist1GameObject);
				obj.gameObject.SetActive (false);
				OrgeFist1PooledObjects.Add (obj);
			}

			OrgeFist2PooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountOrgeFist2; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (orgeFist2GameObject);
				obj.gameObject.SetActive (false);
				OrgeFist2PooledObjects.Add (obj);
			}

			OrgeFist3PooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountOrgeFist3; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (orgeFist3GameObject);
				obj.gameObject.SetActive (false);
				OrgeFist3PooledObjects.Add (obj);
			}

			OrgeGoldFist1PooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountOrgeGoldFist1; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (orgeGoldFist1GameObject);
				obj.gameObject.SetActive (false);
				OrgeGoldFist1PooledObjects.Add (obj);
			}

			OrgeGoldFist2PooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountOrgeGoldFist2; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (orgeGoldFist2GameObject);
				obj.gameObject.SetActive (false);
				OrgeGoldFist2PooledObjects.Add (obj);
			}

			BulletExplosionPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountBulletExplosionFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (bulletExplosionFX);
				obj.gameObject.SetActive (false);
				BulletExplosionPooledObjects.Add (obj);
			}

			// The bullet, arrow, coin and gem pools hold GameObjects. Like the effect pools, each
			// starts with all of its instances inactive.
			BulletGameObjectPooledObjects= new List <GameObject > ();
			for (int i = 0; i < pooledAmountBulletGameObject; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (bulletGameObject);
				obj.gameObject.SetActive (false);
				BulletGameObjectPooledObjects.Add (obj);
			}

			ArrowGameObjectPooledObjects= new List <GameObject > ();
			for (int i = 0; i < pooledAmountArrowGameObject; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (arrowGameObject);
				obj.gameObject.SetActive (false);
				ArrowGameObjectPooledObjects.Add (obj);
			}

			CoinGameObjectPooledObjects= new List <GameObject > ();
			for (int i = 0; i < pooledAmountCoinGameObject; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (coinGameObject);
				obj.gameObject.SetActive (false);
				CoinGameObjectPooledObjects.Add (obj);
			}

			GemGameObjectPooledObjects= new List <GameObject > ();
			for (int i = 0; i < pooledAmountGemGameObject; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (gemGameObject);
				obj.gameObject.SetActive (false);
				GemGameObjectPooledObjects.Add (obj);
			}

			IceBallPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountIceBallFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (iceBallFX);
				obj.gameObject.SetActive (false);
				IceBallPooledObjects.Add (obj);
			}

			MonsterIceBallPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountMonsterIceBallFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (monsterIceBallFX);
				obj.gameObject.SetActive (false);
				MonsterIceBallPooledObjects.Add (obj);
			}

			IceHitPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountIceHitFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (iceHitFX);
				obj.gameObject.SetActive (false);
				IceHitPooledObjects.Add (obj);
			}

			IceStormPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountIceStormFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (iceStormFX);
				obj.gameObject.SetActive (false);
				IceStormPooledObjects.Add (obj);
			}

			IceStonePooledObjects = new List <GameObject > ();
			for (int i = 0; i < pooledAmountIceStone; i++) {
				GameObject obj = UnityEngine.Object.Instantiate (iceStone);
				obj.gameObject.SetActive (false);
				IceStonePooledObjects.Add (obj);
			}
			
			SpawnFXPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountSpawnFX; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (SpawnFX);
				obj.gameObject.SetActive (false);
				SpawnFXPooledObjects.Add (obj);
			}
			
			StunFXPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountStun; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (stunFX);
				// Of all the pools, only the stun effects are parented under the "PoolingObjects"
				// object. That object must exist in the scene, because GameObject.Find returns
				// null otherwise and the .transform access throws.
				obj.gameObject.transform.parent = GameObject.Find ("PoolingObjects").gameObject.transform;
				obj.gameObject.SetActive (false);
				StunFXPooledObjects.Add (obj);
			}

			ExplosionBurstPooledObjects = new List <ParticleSystem > ();
			for (int i = 0; i < pooledAmountExplosionBurst; i++) {
				ParticleSystem obj = UnityEngine.Object.Instantiate (explosionBurstFX);
				obj.gameObject.SetActive (false);
				ExplosionBurstPooledObjects.Add (obj);
			}


			// These run only after every pool exists, so the grid is shown and knight 1 starts
			// selected with the pools ready.
			showGrid ();
			selectKnight(1);
		}
    }

	/// <summary>
	/// CancelInvoke by name stops every pending Invoke or InvokeRepeating of createWave on this
	/// component. createWave then runs immediately, so a timed wave starts now and the cancelled
	/// timer does not fire it a second time.
	/// </summary>
	public void cancelInvokeCreateWave () {
		CancelInvoke ("createWave");
		createWave();
	}

	/// <summary>
	/// Unity calls this with true when the application loses focus or goes to the background. The
	/// game pauses only while it is still running, so the victory and defeat states are not covered
	/// by a pause screen.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!isGameOver && !isStageClear && pauseStatus) {
			pauseGame();
		}
	}
    
	/// <summary>
	/// Runs every frame and handles pausing, the Escape dialog chain, the wave counter, world
	/// clicks, hotkeys and the stage clear check, in that order.
	/// </summary>
	void Update () {
		// GetKey is true on every frame the key is held, so pauseGame is called repeatedly while
		// Home stays down.
		if (Input.GetKey (KeyCode.Home)) {
			pauseGame();
		}
		
		// Escape acts on the innermost open layer first. An open pause screen resumes the game.
		// Coin-shop dialogs close before the item shop, and the not-enough-gem dialog closes
		// before the coin shop. The upgrade screen closes its not-enough-coin dialog first.
		// Victory advances to the next stage and defeat exits. Help closes, and with nothing open
		// the game pauses.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (guiPause.activeSelf) {
				resumeGame();
			} else if (guiFreeCoin.activeSelf) {
				guiFreeCoin.GetComponent<GuiFreeCoin>().hideCanvas();
			} else if (guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().canvasCoinshop.activeSelf) {
				if (guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().canvasCoinshop.GetComponent<GuiCoinShop>().canvasNotEnoughGem.activeSelf) {
					guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().canvasCoinshop.GetComponent<GuiCoinShop>().canvasNotEnoughGem.GetComponent<GuiNotEnoughGem>().closeCanvas();
				} else {
					guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().canvasCoinshop.GetComponent<GuiCoinShop>().hideCanvas();
				}
			} else if (guiItemShop.activeSelf) {
				if (guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.activeSelf) {
					guiItemShop.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().closeCanvas();
				} else {
					guiItemShop.GetComponent<GuiItemShop>().hideCanvas();
				}
			} else if (guiUpgrade.activeSelf) {
				if (guiUpgrade.GetComponent<GuiUpgrade>().canvasNotEnoughCoin.activeSelf) {
					guiUpgrade.GetComponent<GuiUpgrade>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().closeCanvas();
				} else {
					guiUpgrade.GetComponent<GuiUpgrade>().hideCanvasUpgrade();
				}
			} else if (guiFreeCoin.activeSelf) {
				guiFreeCoin.GetComponent<GuiFreeCoin>().hideCanvas();
			} else if (guiVictory.activeSelf) {
				nextStage();
			} else if (guiDefeat.activeSelf) {
				exitGame();
			} else if (guiHelp.activeSelf) {
				guiHelp.GetComponent<GuiHelp>().closeCanvas();
			} else if (!guiPause.activeSelf) {
				pauseGame();
			}
		}
		
		// currentWave is shown one-based over the total. For example, currentWave 0 with 5 waves
		// displays "1/5".
		waveText.text = ((currentWave + 1).ToString()) + "/" + waves.Count;
		
		EventSystem eventSys = EventSystem.current;
		
		if (Input.GetMouseButtonDown (0)) {
			// A touch passes its first finger's id, and otherwise -1, which EventSystem treats as
			// the mouse. Clicks that land on UI, or that happen while a UI element is selected,
			// never reach the world logic below.
			int pointerId = Input.touchCount > 0 ? Input.GetTouch (0).fingerId : -1;
			if (!eventSys.IsPointerOverGameObject (pointerId) && eventSys.currentSelectedGameObject == null) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// The layer mask 1 << layer restricts the 2D raycast to grid boxes. When the click
				// hits no box, hit.collider is null and every branch below that needs a box does
				// nothing.
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, Mathf.Infinity, 1 << LayerMask.NameToLayer ("GridBoxLayer"));
				
				// A click with no item selected first closes an open item box and resets the icon
				// to the plus sprite. Because isOpenedItemBox is now false, the knight branch just
				// below can also act on the same click.
				if (selectedItem == null && isOpenedItemBox == true) {
					isOpenedItemBox = false;
					plusMinusIcon.GetComponent <SpriteRenderer > ().sprite = sprPlus;
					itemBox.SetActive (false);
				}
				
				if (selectedKnight != null && selectedItem == null && !isOpenedItemBox) {
					// The knight is sent to the clicked box only when none of its six jump,
					// elevator or train state flags are set. A knight in the middle of any of
					// those moves ignores the click.
					if(hit.collider != null && !selectedKnight.GetComponent <PlayerAStar > ().verticalJumpState && !selectedKnight.GetComponent <PlayerAStar > ().verticalJumpingState && !selectedKnight.GetComponent <PlayerAStar > ().moveElevatorState && !selectedKnight.GetComponent <PlayerAStar > ().movingElevatorState && !selectedKnight.GetComponent <PlayerAStar > ().moveTrainState && !selectedKnight.GetComponent <PlayerAStar > ().movingTrainState) {
						hit.collider.gameObject.GetComponent <TurnToWall > ().ResetKnightEndPosition(selectedKnight);
					}
				} else if (selectedItem != null) {
					// The selected item is matched by reference against the four placeable items.
					// Any other selected item does nothing on click.
					if (hit.collider != null && selectedItem == trapItem) {
						hit.collider.gameObject.GetComponent <TurnToWall > ().createTrap (selectedItem);
					} else if (hit.collider != null && selectedItem == bombItem) {
						hit.collider.gameObject.GetComponent <TurnToWall > ().createBomb (selectedItem);
					} else if (hit.collider != null && selectedItem == tntItem) {
						hit.collider.gameObject.GetComponent <TurnToWall > ().createTnt (selectedItem);
					} else if (hit.collider != null && selectedItem == stoneItem) {
						hit.collider.gameObject.GetComponent <TurnToWall > ().createStone (selectedItem);
					}
				}
			}
		}
		
		// The knight keys and the item keys form two separate else-if chains. Each chain acts on
		// at most one key per frame, so one frame can select both a knight and an item.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			selectKnight (1);
		} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
			selectKnight (2);
		} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
			selectKnight (3);
		}
		
		// Keys 4 to 7 pass 57 to 60 to selectItems, 8 passes 63, 9 passes 65 and 0 passes 66.
		if (Input.GetKeyDown (KeyCode.Alpha4)) {
			selectItems (57);
		} else if (Input.GetKeyDown (KeyCode.Alpha5)) {
			selectItems (58);
		} else if (Input.GetKeyDown (KeyCode.Alpha6)) {
			selectItems (59);
		} else if (Input.GetKeyDown (KeyCode.Alpha7)) {
			selectItems (60);
		} else if (Input.GetKeyDown (KeyCode.Alpha0)) {
			selectItems (66);
		} else if (Input.GetKeyDown (KeyCode.Alpha9)) {
			selectItems (65);
		} else if (Input.GetKeyDown (KeyCode.Alpha8)) {
			selectItems (63);
		}
		
		// All waves must be finished, no wave may be in progress, no monsters may remain, and at
		// least one knight must be counted. The flag is cleared at once so the 10-second Invoke of
		// stageClear is scheduled only once, not on every following frame.
		if (isFinshedWaves == true && totalWavingCount == 0 && totalMonsterCount <= 0 && knightSumCount > 0) {
			isFinshedWaves = false;
			
			Invoke ("stageClear", 10f);
		}
	}

	/// <summary>
	/// Only the background and bottom tile renderers change right away. ladder_ground, tile1 to
	/// tile3 and rope4 are just stored in fields, so this method leaves existing objects that
	/// already show the old sprites unchanged.
	/// </summary>
	void replaceSpriteToGreenTile () {
		background.GetComponent <SpriteRenderer > ().sprite = _spr_Green_sprBackground;
		ladder_ground = _spr_Green_ladder_ground;
		tile1 = _spr_Green_tile1;
		tile2 = _spr_Green_tile2;
		tile3 = _spr_Green_tile3;
		btmTile.GetComponent <SpriteRenderer > ().sprite = _spr_Green_btmTile;
		rope4 = _spr_Green_rope4;
	}
	
	/// <summary>
	/// Uses the same pattern as the green set but with the mine sprites: two renderers change now,
	/// and the other five sprites are stored for later readers.
	/// </summary>
	void replaceSpriteToMineTile () {
		background.GetComponent <SpriteRenderer > ().sprite = _spr_Mine_sprBackground;
		ladder_ground = _spr_Mine_ladder_ground;
		tile1 = _spr_Mine_tile1;
		tile2 = _spr_Mine_tile2;
		tile3 = _spr_Mine_tile3;
		btmTile.GetComponent <SpriteRenderer > ().sprite = _spr_Mine_btmTile;
		rope4 = _spr_Mine_rope4;
	}
	
	/// <summary>
	/// Uses the same pattern with the ice sprites. Whichever of the three methods runs last decides
	/// the stored tile, ladder and rope sprites.
	/// </summary>
	void replaceSpriteToIceTile () {
		background.GetComponent <SpriteRenderer > ().sprite = _spr_Ice_sprBackground;
		ladder_ground = _spr_Ice_ladder_ground;
		tile1 = _spr_Ice_tile1;
		tile2 = _spr_Ice_tile2;
		tile3 = _spr_Ice_tile3;
		btmTile.GetComponent <SpriteRenderer > ().sprite = _spr_Ice_btmTile;
		rope4 = _spr_Ice_rope4;
	}
}
