/*
 * Fireball fired by the object tagged player1 that damages enemies. Each enable finds the manager
 * and the shooter, picks a direction from the shooter's facing, and loads the damage from saved
 * data under a fixed key. Every physics step it moves sideways within local x -6..6 and probes a
 * 0.3-unit circle. The first enemy found takes damage, one of two pooled explosion effects appears
 * on that enemy's grid cell, and the fireball deactivates.
 */
using UnityEngine;
public class BulletKnight : MonoBehaviour {
	public float hitFactor = 5.0f;            // this should be 5.0f
	
	public float criticalHitProbability = 10.0f;    // between 10 - 20
	public float criticalHitDamageRatio = 2.0f; // between 2 - 3
	public float moveSpeed = 7.0f;            // this should be 7.0f
	public float directionBullet;
	
	public GameManager Game;
	public GameObject playerObj;
	
	private AudioSource audio;
	private bool isHit;
	
	void OnEnable()
	{
		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();
		playerObj = GameObject.FindWithTag ("player1");
		isHit = false;
		detectDirection (playerObj);
		readKnightFireballStats ();
	}

	
	
	private void readKnightFireballStats()
	{
		// This overrides the inspector value on every enable, so hitFactor always reflects the
		// saved value.
		hitFactor = ES2.Load<float> ("_mMagicFireBallHitFactor");
	}
	
	public void Start ()
	{
		audio = Game.GetComponent<AudioSource> ();
		
	}
	
	void FixedUpdate()                                // Make sure that it is FIXED update
	{
		if (!isHit) 
		{
			
			if (gameObject.transform.localPosition.x > -6 && gameObject.transform.localPosition.x < 6) 
			{
				transform.Translate (Vector2.right * directionBullet * moveSpeed * Time.deltaTime);
				
				Vector2 center = new Vector2 (transform.position.x, transform.position.y);
				findCollisionObjectsAndReducePower (center, 0.3f);
			}
			
			else
				
			{
				gameObject.SetActive (false);
				
			}
		}		
	}
	
	public void detectDirection(GameObject playerObj)
	{		if (playerObj.GetComponent <PlayerAStar>().faceright == true)
		     {
			directionBullet = -1;
		} 
		else 
		{
			directionBullet = 1;
		}		
	}
	
	void findCollisionObjectsAndReducePower(Vector2 center, float radius)
	{		
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, radius);		
		
		int i = 0;
		while(i < objectCollidersInRadius.Length)
		{			
			// No layer filter is used here, so every collider is checked and only the enemy tag
			// counts.
			if(objectCollidersInRadius[i].gameObject.tag == "enemy")
			{
				
				isHit = true;
				// -- reduce power of the enemy
				objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
				int x = objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.x;
				int y = objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.y;

				// Grid cells are looked up by name; for example, grid position (3, 2) becomes
				// "3,2".
				string clickedGridName = string.Format("{0:G},{1:G}", x, y);
				
				// Integer Random.Range excludes its upper bound, so this yields 0 or 1 and each
				// effect is chosen half the time.
				int rangeIndex = Random.Range(0,2);
				
				if (rangeIndex == 0)
				{
					DisplayExplosionFX (clickedGridName);
				}
				else
				{
					DisplayExplosionTextFX (clickedGridName);
				}
				
				gameObject.SetActive (false);
				
				break;

			}            // END OF IF STATEMENT		
			++i;
		}            // END OF WHILE LOOP
		
	}            // END OF findCollisionObjectsAndReducePower METHOD	
	
	
	private void DisplayExplosionFX(string clickedGridName)         // Line Explosions
	{
		
		//RANDOM PICK SOUNDS FROM 3 DIFFERENT SOUNDS
		int i = Random.Range (1, 4);
		
		// Random.Range(1, 4) gives 1, 2 or 3, so exactly one case plays, at volume 0.7.
		switch (i) 
		{
		case 1:
			audio.PlayOneShot(Game._explosionSnd1, 0.7f);
			break;
		case 2:
			audio.PlayOneShot(Game._explosionSnd2, 0.7f);
			break;
		case 3:
			audio.PlayOneShot(Game._explosionSnd3, 0.7f);
			break;
		}
		
		ParticleSystem explosion = Game.GetPooledObjectExplosion();
		// GameObject.Find must locate a grid object with that name, or reading its transform
		// throws.
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;
		explosion.gameObject.SetActive(true);
	}
	
	
	private void DisplayExplosionTextFX(string clickedGridName)         // Text Explosions
	{
		
		//RANDOM PICK SOUNDS FROM 3 DIFFERENT SOUNDS
		int i = Random.Range (1, 4);
		
		switch (i) 
		{
		case 1:
			audio.PlayOneShot(Game._explosionSnd1, 0.7f);
			break;
		case 2:
			audio.PlayOneShot(Game._explosionSnd2, 0.7f);
			break;
		case 3:
			audio.PlayOneShot(Game._explosionSnd3, 0.7f);
			break;
		}
		
		// The sound choice matches the line explosion; only the pooled effect differs.
		ParticleSystem explosion = Game.GetPooledObjectExplosionText();
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;
		explosion.gameObject.SetActive(true);
	}
}            // END OF CLASS
