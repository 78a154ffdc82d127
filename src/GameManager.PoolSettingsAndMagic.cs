using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Arabic;

public partial class GameManager : MonoBehaviour {
	public float heal1ItemValue=100;
	/// <summary>
	/// This is static, so the wave count is shared by every GameManager and outlives scene reloads
	/// until it is reset.
	/// </summary>
	public static int waveNumber=0;
	private int effectSoundFlag=1;
	private int musicSoundFlag=1;

	#region Pooling Settings
	// =============================
	// CoinGameObject Pooling Settings
	// =============================
	[Header("CoinGameObject Pooling Settings")]
	public int pooledAmountCoinGameObject = 20;						// How many do you expect to have on screen at any one time.
	/// <summary>
	/// The -1 values below are sort settings applied to the pooled objects of each type.
	/// </summary>
	public int CoinGameObjectObjSort = -1;							// Used to sort layer
	
	// =============================
	// GemGameObject Pooling Settings
	// =============================
	[Header("GemGameObject Pooling Settings")]
	public int pooledAmountGemGameObject = 20;						// How many do you expect to have on screen at any one time.
	public int GemGameObjectObjSort = -1;							// Used to sort layer

	// ========================
	// GUIText Pooling Settings
	// ========================
	[Header("GUIText Pooling Settings")]
	public int pooledAmountDamageGUIText = 70;						// How many do you expect to have on screen at any one time.
	public int DamageGUITextObjSort = -1;							// Used to sort layer
	
	// =============================
	// Normal FX Knight Pooling Settings
	// =============================
	[Header("Normal FX Knight Pooling Settings")]
	public int pooledAmountNormalFXKnight = 20;						// How many do you expect to have on screen at any one time.
	public int NormalFXKnightObjSort = -1;							// Used to sort layer

	// ====================================
	// Critical FX Knight Pooling Settings
	// ====================================
	[Header("Critical FX Knight Pooling Settings")]
	public int pooledAmountCriticalFXKnight = 10;					// How many do you expect to have on screen at any one time.
	public int CriticalFXKnightObjSort = -1;						// Used to sort layer

	// =============================
	// Normal FX Monster Pooling Settings
	// =============================
	[Header("Normal FX Monster Pooling Settings")]
	public int pooledAmountNormalFXMonster = 20;					// How many do you expect to have on screen at any one time.
	public int NormalFXMonsterObjSort = -1;							// Used to sort layer
	
	// ====================================
	// Critical FX Monster Pooling Settings
	// ====================================
	[Header("Critical FX Monster Pooling Settings")]
	public int pooledAmountCriticalFXMonster = 10;					// How many do you expect to have on screen at any one time.
	public int CriticalFXMonsterObjSort = -1;						// Used to sort layer

	// ==============================
	// Die FX Pooling Settings
	// ==============================
	[Header("Die FX Pooling Settings")]
	public int pooledAmountDieFX = 20;								// How many do you expect to have on screen at any one time.
	public int DieObjSort = -1;										// Used to sort layer

	// ==============================
	// Explosion FX Pooling Settings
	// ==============================
	[Header("Explosion FX Pooling Settings")]
	public int pooledAmountExplosionFX = 20;						// How many do you expect to have on screen at any one time.
	public int ExplosionObjSort = -1;								// Used to sort layer
	
	// ==============================
	// Explosion Text FX Pooling Settings
	// ==============================
	[Header("Explosion Text FX Pooling Settings")]
	public int pooledAmountExplosionTextFX = 20;					// How many do you expect to have on screen at any one time.
	public int ExplosionTextObjSort = -1;							// Used to sort layer
	
	// =============================
	// FireBallKnight FX Pooling Settings
	// =============================
	[Header("FireBallKnight FX Pooling Settings")]
	public int pooledAmountFireBallKnightFX = 20;					// How many do you expect to have on screen at any one time.
	public int FireBallKnightObjSort = -1;							// Used to sort layer
	
	// ============================
	// FireBallDuck FX Pooling Settings
	// ============================
	[Header("FireBallDuck FX Pooling Settings")]
	public int pooledAmountFireBallDuckFX = 20;						// How many do you expect to have on screen at any one time.
	public int FireBallDuckObjSort = -1;							// Used to sort layer

	// =================================
	// Meteor FX Pooling Settings
	// =================================
	[Header("Meteor FX Pooling Settings")]
	public int pooledAmountMeteorFX = 20;							// How many do you expect to have on screen at any one time.
	public int MeteorObjSort = -1;									// Used to sort layer
	
	// =====================================
	// MonsterMeteor FX Pooling Settings
	// =====================================
	[Header("MonsterMeteor FX Pooling Settings")]
	public int pooledAmountMonsterMeteorFX = 20;					// How many do you expect to have on screen at any one time.
	public int MonsterMeteorObjSort = -1;							// Used to sort layer
	
	// ================================
	// FireBallMonster FX Pooling Settings
	// ================================
	[Header("FireBallMonster FX Pooling Settings")]
	public int pooledAmountFireBallMonsterFX = 20;					// How many do you expect to have on screen at any one time.
	public int FireBallMonsterObjSort = -1;							// Used to sort layer

	// =====================================
	// BulletExplosion FX Pooling Settings
	// =====================================
	[Header("BulletExplosion FX Pooling Settings")]
	public int pooledAmountBulletExplosionFX = 20;					// How many do you expect to have on screen at any one time.
	public int BulletExplosionObjSort = -1;							// Used to sort layer

	// =============================
	// BulletGameObject Pooling Settings
	// =============================
	[Header("BulletGameObject Pooling Settings")]
	public int pooledAmountBulletGameObject = 20;					// How many do you expect to have on screen at any one time.
	public int BulletGameObjectObjSort = -1;						// Used to sort layer
	
	// =============================
	// ArrowGameObject Pooling Settings
	// =============================
	[Header("ArrowGameObject Pooling Settings")]
	public int pooledAmountArrowGameObject = 50;					// How many do you expect to have on screen at any one time.
	public int ArrowGameObjectObjSort = -1;							// Used to sort layer
	
	// =============================
	// IceBall FX Pooling Settings
	// =============================
	[Header("IceBall FX Pooling Settings")]
	public int pooledAmountIceBallFX = 20;							// How many do you expect to have on screen at any one time.
	public int IceBallObjSort = -1;									// Used to sort layer
	
	// ================================
	// MonsterIceBall FX Pooling Settings
	// ================================
	[Header("MonsterIceBall FX Pooling Settings")]
	public int pooledAmountMonsterIceBallFX = 20;					// How many do you expect to have on screen at any one time.
	public int MonsterIceBallObjSort = -1;							// Used to sort layer
	
	// ===========================
	// IceHit FX Pooling Settings
	// ===========================
	[Header("IceHit FX Pooling Settings")]
	public int pooledAmountIceHitFX = 20;							// How many do you expect to have on screen at any one time.
	public int IceHitObjSort = -1;									// Used to sort layer
	
	// =============================
	// IceStorm FX Pooling Settings
	// =============================
	[Header("IceStorm FX Pooling Settings")]
	public int pooledAmountIceStormFX = 20;							// How many do you expect to have on screen at any one time.
	public int IceStormObjSort = -1;								// Used to sort layer
	
	// =============================
	// IceStone Pooling Settings
	// =============================
	[Header("IceStone Pooling Settings")]
	public int pooledAmountIceStone = 20;							// How many do you expect to have on screen at any one time.
	public int IceStoneObjSort = -1;								// Used to sort layer

	// ==============================
	// Spawn FX Pooling Settings
	// ==============================
	[Header("Spawn FX Pooling Settings")]
	public int pooledAmountSpawnFX = 20;							// How many do you expect to have on screen at any one time.
	public int SpawnFXObjSort = -1;									// Used to sort layer

	// ==============================
	// Stun FX Pooling Settings
	// ==============================
	[Header("Stun FX Pooling Settings")]
	public int pooledAmountStun = 100;								// How many do you expect to have on screen at any one time.
	public int StunFXObjSort = -1;									// Used to sort layer
	
	// ==============================
	// OrgeFist1 Pooling Settings
	// ==============================
	[Header("OrgeFist1 Pooling Settings")]
	public int pooledAmountOrgeFist1 = 20;							// How many do you expect to have on screen at any one time.
	public int OrgeFist1ObjSort = -1;								// Used to sort layer

	// ==============================
	// OrgeFist2 Pooling Settings
	// ==============================
	[Header("OrgeFist2 Pooling Settings")]
	public int pooledAmountOrgeFist2 = 20;							// How many do you expect to have on screen at any one time.
	public int OrgeFist2ObjSort = -1;								// Used to sort layer

	// ==============================
	// OrgeFist3 Pooling Settings
	// ==============================
	[Header("OrgeFist3 Pooling Settings")]
	public int pooledAmountOrgeFist3 = 20;							// How many do you expect to have on screen at any one time.
	public int OrgeFist3ObjSort = -1;								// Used to sort layer

	// ==============================
	// OrgeGoldFist1 Pooling Settings
	// ==============================
	[Header("OrgeGoldFist1 Pooling Settings")]
	public int pooledAmountOrgeGoldFist1 = 20;						// How many do you expect to have on screen at any one time.
	public int OrgeGoldFist1ObjSort = -1;							// Used to sort layer
	
	// ==============================
	// OrgeGoldFist2 Pooling Settings
	// ==============================
	[Header("OrgeGoldFist2 Pooling Settings")]
	public int pooledAmountOrgeGoldFist2 = 20;						// How many do you expect to have on screen at any one time.
	public int OrgeGoldFist2ObjSort = -1;							// Used to sort layer

	// =================================
	// ExplosionBurst Pooling Settings
	// =================================
	[Header("ExplosionBurst Pooling Settings")]
	public int pooledAmountExplosionBurst = 20;						// How many do you expect to have on screen at any one time.
	public int ExplosionBurstObjSort = -1;							// Used to sort layer
	#endregion

	[Header("Items")]
	public int countTrap=3;
	public int countBomb=5;
	public int countTnt=7;
	public int countFrostTime=10;
	public int countHeal1=3;
	public int countHeal2=5;
	public int countPowerUp=7;
	public int countFever=5;
	public int countDefense=10;

	/// <summary>
	/// These are cooldown lengths in seconds, passed to the overlay coroutine when the matching
	/// skill is used.
	/// </summary>
	public float spawnTimePlayer1Magic1=30;
	public float spawnTimePlayer1Magic2=40;
	public float spawnTimePlayer2Magic1=30;
	public float spawnTimePlayer2Magic2=40;
	public float spawnTimePlayer3Magic1=30;
	public float spawnTimePlayer3Magic2=40;

	private int waveInterval=2;
	private bool isGridShown=true;

	/// <summary>
	/// This handles selecting a hero. It does nothing if the tagged hero is not in the scene.
	/// Pressing the button of the hero that is already selected flips that hero. The chosen hero's
	/// index marker is shown and the others are hidden, but only for heroes whose parent object is
	/// active.
	/// </summary>
	public void selectKnight(int knightNum){
		if (knightNum==1 && GameObject.FindWithTag("player1")!=null) {
			audio.PlayOneShot (_buttonSnd, 0.3f);
			// The flip check reads selectedKnight before it is reassigned below. Moving this after
			// the assignment would flip the hero on every selection.
			if(selectedKnight!=null && selectedKnight.tag=="player1"){
				player1.GetComponent<PlayerAStar>().Flip();
			}
			if(player1!=null && player1.transform.parent.gameObject.activeSelf){
				player1.GetComponent<PlayerAStar>().indexMarker.SetActive(true);
			}
			if(player2!=null && player2.transform.parent.gameObject.activeSelf){
				player2.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}
			if(player3!=null && player3.transform.parent.gameObject.activeSelf){
				player3.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}

			selectedKnight=GameObject.FindWithTag ("player1");
			BtnKnight1.image.sprite=buttonbg_character_selected;
			BtnKnight2.image.sprite=buttonbg_character;
			BtnKnight3.image.sprite=buttonbg_character;

			magic1.GetComponent<SpriteRenderer>().sprite=knight1_magic1;
			magic2.GetComponent<SpriteRenderer>().sprite=knight1_magic2;
			
			///////////////////////////
			//Update UI Skill Buttons//
			///////////////////////////
			if(!isDisabledKnight1_magic1)
				BtnMagic1.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic1.image.sprite=buttonbg_skill;
			if(!isDisabledKnight1_magic2)
				BtnMagic2.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic2.image.sprite=buttonbg_skill;
				
			// Cooldown overlays are switched only when a skill is disabled. The overlays of the
			// new hero's disabled skills are shown and those of the other heroes are hidden.
			if(isDisabledKnight1_magic1)
				blackBox1_knight1.SetActive(true);
			if(isDisabledKnight1_magic2)
				blackBox2_knight1.SetActive(true);
			if(isDisabledKnight2_magic1)
				blackBox1_knight2.SetActive(false);
			if(isDisabledKnight2_magic2)
				blackBox2_knight2.SetActive(false);
			if(isDisabledKnight3_magic1)
				blackBox1_knight3.SetActive(false);
			if(isDisabledKnight3_magic2)
				blackBox2_knight3.SetActive(false);
		}
		else if(knightNum==2 && GameObject.FindWithTag ("player2")!=null){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			if(selectedKnight!=null && selectedKnight.tag=="player2"){
				player2.GetComponent<PlayerAStar>().Flip();
			}
			if(player1!=null && player1.transform.parent.gameObject.activeSelf){
				player1.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}
			if(player2!=null && player2.transform.parent.gameObject.activeSelf){
				player2.GetComponent<PlayerAStar>().indexMarker.SetActive(true);
			}
			if(player3!=null && player3.transform.parent.gameObject.activeSelf){
				player3.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}
			
			selectedKnight=GameObject.FindWithTag ("player2");
			BtnKnight1.image.sprite=buttonbg_character;
			BtnKnight2.image.sprite=buttonbg_character_selected;
			BtnKnight3.image.sprite=buttonbg_character;

			magic1.GetComponent<SpriteRenderer>().sprite=knight2_magic1;
			magic2.GetComponent<SpriteRenderer>().sprite=knight2_magic2;
			
			///////////////////////////
			//Update UI Skill Buttons//
			///////////////////////////
			if(!isDisabledKnight2_magic1)
				BtnMagic1.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic1.image.sprite=buttonbg_skill;
			if(!isDisabledKnight2_magic2)
				BtnMagic2.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic2.image.sprite=buttonbg_skill;
				
			if(isDisabledKnight1_magic1)
				blackBox1_knight1.SetActive(false);
			if(isDisabledKnight1_magic2)
				blackBox2_knight1.SetActive(false);
			if(isDisabledKnight2_magic1)
				blackBox1_knight2.SetActive(true);
			if(isDisabledKnight2_magic2)
				blackBox2_knight2.SetActive(true);
			if(isDisabledKnight3_magic1)
				blackBox1_knight3.SetActive(false);
			if(isDisabledKnight3_magic2)
				blackBox2_knight3.SetActive(false);
		}
		else if(knightNum==3 && GameObject.FindWithTag ("player3")!=null){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			if(selectedKnight!=null && selectedKnight.tag=="player3"){
				player3.GetComponent<PlayerAStar>().Flip();
			}
			if(player1!=null && player1.transform.parent.gameObject.activeSelf){
				player1.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}
			if(player2!=null && player2.transform.parent.gameObject.activeSelf){
				player2.GetComponent<PlayerAStar>().indexMarker.SetActive(false);
			}
			if(player3!=null && player3.transform.parent.gameObject.activeSelf){
				player3.GetComponent<PlayerAStar>().indexMarker.SetActive(true);
			}
			
			selectedKnight=GameObject.FindWithTag ("player3");
			BtnKnight1.image.sprite=buttonbg_character;
			BtnKnight2.image.sprite=buttonbg_character;
			BtnKnight3.image.sprite=buttonbg_character_selected;

			magic1.GetComponent<SpriteRenderer>().sprite=knight3_magic1;
			magic2.GetComponent<SpriteRenderer>().sprite=knight3_magic2;
			
			///////////////////////////
			//Update UI Skill Buttons//
			///////////////////////////
			if(!isDisabledKnight3_magic1)
				BtnMagic1.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic1.image.sprite=buttonbg_skill;
			if(!isDisabledKnight3_magic2)
				BtnMagic2.image.sprite=buttonbg_skill_selected;
			else
				BtnMagic2.image.sprite=buttonbg_skill;
				
			if(isDisabledKnight1_magic1)
				blackBox1_knight1.SetActive(false);
			if(isDisabledKnight1_magic2)
				blackBox2_knight1.SetActive(false);
			if(isDisabledKnight2_magic1)
				blackBox1_knight2.SetActive(false);
			if(isDisabledKnight2_magic2)
				blackBox2_knight2.SetActive(false);
			if(isDisabledKnight3_magic1)
				blackBox1_knight3.SetActive(true);
			if(isDisabledKnight3_magic2)
				blackBox2_knight3.SetActive(true);
		}
	}

	/// <summary>
	/// This destroys the effect's GameObject after delayTime seconds. It is not returned to a pool.
	/// </summary>
	IEnumerator destroyParticleFx(ParticleSystem fx, float delayTime){
		yield return new WaitForSeconds(delayTime);
		Destroy (fx.gameObject);
		yield return 0;
	}

	public void createMagicFireBall(){
		GameObject currentKnight=GameObject.FindWithTag ("player1");
		ParticleSystem bullet=GetPooledObjectFireBallKnight();
		bullet.transform.position = currentKnight.transform.parent.position;
		bullet.gameObject.SetActive(true);
		currentKnight.GetComponent<PlayerAStar>().fireFX.Play();
		audio.PlayOneShot (_shootFireBallSnd, 0.5f);
	}

	/// <summary>
	/// This is started by its string name in selectMagic, so renaming the method stops the spell
	/// without any compile error.
	/// </summary>
	IEnumerator magicFireBallCoroutine(){
		GameObject currentKnight=GameObject.FindWithTag ("player1");
		// The shot count is read once, when the coroutine starts. Changing it later does not
		// affect a volley already in flight. With a count of 5 at 0.3 s spacing, the last shot
		// goes off 1.2 s after the first.
		int bulletCount=currentKnight.GetComponent<PlayerAStar>().magicFireBallCount;
		for(int i=0; i<bulletCount;i++){
			createMagicFireBall();
			yield return new WaitForSeconds(0.3f);
		}
	}

	public void createMagicMeteorFireBall(){
		GameObject currentKnight=GameObject.FindWithTag ("player1");
		// Meteors spawn at y = 15, within ±1.5 of the knight's x. The z value of 1 puts them at
		// the same depth as the ice storm effects.
		float xValue=UnityEngine.Random.Range(-1.5f,1.5f)+currentKnight.transform.position.x;
		float yValue=15;
		ParticleSystem bullet=GetPooledObjectMeteor();
		bullet.transform.position = new Vector3(xValue,yValue,1);
		bullet.gameObject.SetActive(true);
		audio.PlayOneShot (_shootFireBallSnd, 1.5f);
	}
	
	IEnumerator magicMeteorFireBallCoroutine(){
		meteorBgFX.Play ();
		audio.PlayOneShot (_meteorSnd, 1);
		// The one-second delay lets the background effect and sound play before the first meteor
		// falls.
		yield return new WaitForSeconds(1);
		GameObject currentKnight=GameObject.FindWithTag ("player1");
		int bulletCount=currentKnight.GetComponent<PlayerAStar>().magicMeteorFireBallCount;
		for(int i=0; i<bulletCount;i++){
			createMagicMeteorFireBall();
			yield return new WaitForSeconds(0.1f);
		}
		meteorBgFX.Stop ();
	}

	public void createMagicThunderBolt(GameObject objEnemy){
		if (objEnemy != null) {
			// The bolt starts from a random x in [-6, 6) at height 10 and ends at the enemy's
			// current world position.
			float xPosition= UnityEngine.Random.Range (-6f, 6f);
			float yPosition = 10;
			float zPosition = 0f; 
			
			Vector3 startvec=new Vector3(xPosition,yPosition,zPosition);
			Vector3 endingpoint = objEnemy.transform.position;
			
			// All bolt parameters are written to the shared CallBolt component before
			// CallLightning. Each bolt overwrites the settings of the one before it.
			GetComponent<CallBolt>().start = startvec;
			GetComponent<CallBolt>().end = endingpoint;
			GetComponent<CallBolt>().myLightningTintColor=Color.white;
			GetComponent<CallBolt>().myGlowTintColor=new Color(0.1f,0.2f,1f,1f);
			GetComponent<CallBolt>().trunkWidth = 0.64861f;
			GetComponent<CallBolt>().chaosFactor = 0.1682541f;
			GetComponent<CallBolt>().glowIntensity = 0.223651f;
			GetComponent<CallBolt>().CallLightning ();
			
			int xGridName=objEnemy.GetComponent<EnemyAStar>().currentGridPosition.x;
			int yGridName=objEnemy.GetComponent<EnemyAStar>().currentGridPosition.y;
			// The grid cell object is named "x,y". The explosion effects look that name up with
			// GameObject.Find, so a cell that has no object of that name will not resolve.
			String clickedGridName=String.Format ("{0:G},{1:G}",xGridName,yGridName);
			
			//=================================
			// Display FX on Random Choices
			//=================================
			if(UnityEngine.Random.Range (0,2)==0){
				DisplayExplosionFX(clickedGridName);
			}
			else{
				DisplayExplosionTextFX(clickedGridName);
			}
		}
	}
	
	void DisplayExplosionFX(string clickedGridName){
		// The int range [1, 4) gives only 1 to 3, so the default branch is never taken.
		int randSelect= UnityEngine.Random.Range(1,4);
		switch(randSelect){
		case 1: 
			audio.PlayOneShot (_explosionSnd1, 1f);
			break;
		case 2:
			audio.PlayOneShot (_explosionSnd2, 1f);
			break;
		case 3:
			audio.PlayOneShot (_explosionSnd3, 1f);
			break;
		default: 
			break;
		}
		ParticleSystem MagicThunder=GetPooledObjectExplosion();
		MagicThunder.transform.position = GameObject.Find (clickedGridName).transform.position;
		MagicThunder.gameObject.SetActive(true);
		
	}

	void DisplayExplosionTextFX(string clickedGridName){
		int randSelect= UnityEngine.Random.Range(1,4);
		switch(randSelect){
		case 1: 
			audio.PlayOneShot (_explosionSnd1, 0.7f);
			break;
		case 2:
			audio.PlayOneShot (_explosionSnd2, 0.7f);
			break;
		case 3:
			audio.PlayOneShot (_explosionSnd3, 0.7f);
			break;
		default: 
			break;
		}
		
		ParticleSystem MagicThunderText=GetPooledObjectExplosionText();
		MagicThunderText.transform.position = GameObject.Find (clickedGridName).transform.position;
		MagicThunderText.gameObject.SetActive(true);		
	}

	IEnumerator magicThunderBoltCoroutine(){
		thunderBgFX.Play ();
		audio.PlayOneShot (_thuderSnd, 5.5f);
		// The two-second delay covers the thunder sound and background effect before any bolt
		// strikes.
		yield return new WaitForSeconds(2);
		
		GameObject currentKnight=GameObject.FindWithTag ("player2");
		int bulletCount=currentKnight.GetComponent<PlayerAStar>().magicThunderBoltCount;
		
		// The enemy array is taken once, after the 2 s warm-up. Enemies spawned later during this
		// spell are never targeted.
		GameObject[] enemys=GameObject.FindGameObjectsWithTag("enemy");
		if(enemys.Length>0){
			//shuffle the list of enemies
			for (int i = 0; i < enemys.Length; i++) {
				GameObject tmp=enemys[i];
				int r = UnityEngine.Random.Range(i, enemys.Length);
				enemys[i] = enemys[r];
				enemys[r] = tmp;
			}
			
			//choose a different enemy for each thunder
			int boltCheckIndex=0;
			// Bolts are dealt round-robin over the shuffled enemies. With 3 enemies and a bolt
			// count of 5, the targets are enemies 0,1,2,0,1, so an enemy is hit twice only once
			// every enemy has been hit.
			for (int i=0;i<bulletCount;i++) {
				//play lightning 
				GameObject boltEnemy=enemys[boltCheckIndex];
				boltCheckIndex++;
				if(boltCheckIndex>=enemys.Length) boltCheckIndex=0;
				createMagicThunderBolt(boltEnemy);
				yield return new WaitForSeconds(0.1f);
				
				//special effect on thunder attack
				if(boltEnemy!=null){
					boltEnemy.gameObject.GetComponent<EnemyAStar>().reducePower(currentKnight.GetComponent<PlayerAStar>().thunderBolthitFactor,gameObject,currentKnight.GetComponent<PlayerAStar>().criticalHitProbability,currentKnight.GetComponent<PlayerAStar>().criticalHitDamageRatio);
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Stopped with or without enemies to strike.
		thunderBgFX.Stop ();
	}
		
	public void createMagicIceBall(){
		GameObject currentKnight=GameObject.FindWithTag ("player3");
		ParticleSystem bullet=GetPooledObjectIceBall();
		bullet.transform.position = currentKnight.transform.parent.position;
		bullet.gameObject.SetActive(true);
		currentKnight.GetComponent<PlayerAStar>().fireFX.Play();
		audio.PlayOneShot (_shooticeBallSnd, 1.5f);
	}
	
	IEnumerator magicIceBallCoroutine(){
		GameObject currentKnight=GameObject.FindWithTag ("player3");
		int bulletCount=currentKnight.GetComponent<PlayerAStar>().magicIceBallCount;
		for(int i=0; i<bulletCount;i++){
			createMagicIceBall();
			yield return new WaitForSeconds(0.3f);
		}
	}

	public void createMagicIceStorm(){
		audio.PlayOneShot (_iceStormExplosionSnd, 1.5f);
		
		GameObject currentKnight=GameObject.FindWithTag ("player3");
		// Storm centres are spread at random over a fixed world area, x in [-5, 5) and y in [-8,
		// 10). They are not placed relative to the knight.
		float xOffset=UnityEngine.Random.Range(-5f,5f);
		float yOffset=UnityEngine.Random.Range(-8f,10f);
		ParticleSystem bullet1=GetPooledObjectIceStorm();
		bullet1.transform.position = new Vector3(xOffset,yOffset,1);
		bullet1.gameObject.SetActive(true);
		
		Vector2 explosionPos1 = bullet1.transform.position;
		float explosionRadius=currentKnight.GetComponent<PlayerAStar>().iceStormRadius;
		// Only colliders on the "Enemy" layer are returned. The bit shift turns the layer index
		// into a mask; if the layer name does not exist, NameToLayer returns -1 and the mask is
		// not valid.
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(explosionPos1, explosionRadius, 1 << LayerMask.NameToLayer("Enemy"));
		// Process all collisions
		for (int index = 0; index < hitColliders.Length; index++) {
				// Enemies that are already frozen are skipped. Overlapping storms therefore
				// neither restart the freeze timer nor overwrite frozenHitFactor.
				if (hitColliders [index].gameObject.tag == "enemy" && !hitColliders[index].gameObject.GetComponent<EnemyAStar>().isFreezing) {
					hitColliders [index].gameObject.GetComponent<EnemyAStar>().isFreezing=true;
					// A storm freeze stores half of the knight's freezing hit factor. For example,
					// 40 gives 20.
					hitColliders [index].gameObject.GetComponent<EnemyAStar>().frozenHitFactor=currentKnight.GetComponent<PlayerAStar>().hitFactorFreezing/2f;
					hitColliders [index].gameObject.GetComponent<EnemyAStar>().activateFreezing(currentKnight.GetComponent<PlayerAStar>().freezingTime);				
				}
		}
	}

	IEnumerator magicIceStormCoroutine(){
		iceStormBgFX.Play ();
		audio.PlayOneShot (_iceStormSnd, 3.5f);
		// The one-second delay lets the storm background and sound start before the first storm
		// lands.
		yield return new WaitForSeconds(1);
		GameObject currentKnight=GameObject.FindWithTag ("player3");
		int bulletCount=currentKnight.GetComponent<PlayerAStar>().magicIceStormCount;
		for(int i=0; i<bulletCount;i++){
			createMagicIceStorm();
			yield return new WaitForSeconds(0.1f);
		}
		iceStormBgFX.Stop ();
	}
	
	public IEnumerator fadeOutBackgroundCoroutine(){
		float t = 0;
		
		// Each frame eases from the current alpha rather than from the starting one, so the fade
		// closes in faster than one plain SmoothStep. Multiplying deltaTime by 3 ends the loop
		// after about a third of a second.
		while(t < 1){
			float currentBackgroundAlpha = background.GetComponent<SpriteRenderer>().color.a;
			t += Time.deltaTime * 3;
			
			background.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.SmoothStep(currentBackgroundAlpha, 0, t));
			
			yield return null;
		}
	}
	
	public IEnumerator fadeInBackgroundCoroutine(){
		float t = 0;
		
		// The fade back in uses deltaTime without a factor, so it lasts about one second, three
		// times as long as the fade out.
		while(t < 1){
			float currentBackgroundAlpha = background.GetComponent<SpriteRenderer>().color.a;
			t += Time.deltaTime;
			
			background.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.SmoothStep(currentBackgroundAlpha, 1, t));
			
			yield return null;
		}
	}
	
	/// <summary>
	/// This fades out over about 0.33 s, holds for delayTime seconds, then fades in over about 1 s.
	/// With delayTime 5 the whole dim lasts roughly 6.3 s. Alpha is the only channel written; RGB
	/// is always reset to white.
	/// </summary>
	public IEnumerator fadeInOutBackgroundCoroutine(float delayTime){
		float t = 0;
		
		while(t < 1){
			float currentBackgroundAlpha = background.GetComponent<SpriteRenderer>().color.a;
			t += Time.deltaTime * 3;
			
			background.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.SmoothStep(currentBackgroundAlpha, 0, t));
			
			yield return null;
		}
		
		// The hold starts only after the fade out has reached t >= 1. It is not counted from when
		// the coroutine started.
		yield return new WaitForSeconds(delayTime);
		
		t = 0;
		while(t < 1){
			float currentBackgroundAlpha = background.GetComponent<SpriteRenderer>().color.a;
			t += Time.deltaTime;
			
			background.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.SmoothStep(currentBackgroundAlpha, 1, t));
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Skills fire only for the hero that is both in the scene and selected. Each skill starts its
	/// effect, dims the background for roughly as long as the effect lasts, starts the cooldown
	/// overlay with its spawnTime, and fades the small skill icon to 20% alpha. A disabled skill
	/// still plays the button sound but does nothing else.
	/// </summary>
	public void selectMagic(int magicNum){
		if (GameObject.FindWithTag ("player1")!=null && selectedKnight!=null && selectedKnight.tag=="player1") {
			audio.PlayOneShot (_buttonSnd, 0.3f);
			if (magicNum == 1 && !isDisabledKnight1_magic1) {
				StartCoroutine ("magicFireBallCoroutine");
				StartCoroutine (fadeInOutBackgroundCoroutine (1));
				StartCoroutine (scaleBlackBoxKnight1 (blackBox1_knight1, spawnTimePlayer1Magic1));
				small_skill1_1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
			} else if (magicNum == 2 && !isDisabledKnight1_magic2) {
				StartCoroutine ("magicMeteorFireBallCoroutine");
				StartCoroutine (fadeInOutBackgroundCoroutine (5));
				StartCoroutine (scaleBlackBoxKnight1 (blackBox2_knight1, spawnTimePlayer1Magic2));
				small_skill1_2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
			}
		}
		else if(GameObject.FindWithTag ("player2")!=null&&selectedKnight!=null&&selectedKnight.tag=="player2"){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			if(magicNum==1 && !isDisabledKnight2_magic1){
				// This skill has no coroutine. The hero component finds a target in range and
				// fires immediately.
				GameObject currentKnight=GameObject.FindWithTag ("player2");
				StartCoroutine(fadeInOutBackgroundCoroutine(2));
				currentKnight.GetComponent<PlayerAStar>().findEnemyInRanageAndShoot();
				StartCoroutine(scaleBlackBoxKnight1(blackBox1_knight2,spawnTimePlayer2Magic1));
				small_skill2_1.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
			}
			else if(magicNum==2 && !isDisabledKnight2_magic2){
				StartCoroutine("magicThunderBoltCoroutine");
				StartCoroutine(fadeInOutBackgroundCoroutine(5));
				StartCoroutine(scaleBlackBoxKnight1(blackBox2_knight2,spawnTimePlayer2Magic2));
				small_skill2_2.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
			}
		}
		else if(GameObject.FindWithTag ("player3")!=null&&selectedKnight!=null&&selectedKnight.tag=="player3"){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			if(magicNum==1 && !isDisabledKnight3_magic1){
				StartCoroutine("magicIceBallCoroutine");
				StartCoroutine(fadeInOutBackgroundCoroutine(1f));
				StartCoroutine(scaleBlackBoxKnight1(blackBox1_knight3,spawnTimePlayer3Magic1));
				small_skill3_1.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
			}
			else if(magicNum==2 && !isDisabledKnight3_magic2){
				StartCoroutine("magicIceStormCoroutine");
				StartCoroutine(fadeInOutBackgroundCoroutine(2));
				StartCoroutine(scaleBlackBoxKnight1(blackBox2_knight3,spawnTimePlayer3Magic2));
				small_skill3_2.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
			}
		}
	}
}
