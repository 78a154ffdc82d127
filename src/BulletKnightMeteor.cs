/*
 * Meteor fireball that falls onto enemies. It never looks up a shooter: its direction is fixed,
 * and only the damage is loaded from saved data on each enable. Each physics step it moves along
 * its local down axis while local x stays above -5 and local y above -10, probing a 0.3-unit
 * circle on the Enemy layer. The first enemy-tagged hit takes damage, a randomly chosen pooled
 * explosion appears on that enemy's grid cell, and the meteor deactivates.
 */
using UnityEngine;
public class BulletKnightMeteor : MonoBehaviour 
{
	public float hitFactor = 5.0f;			// this should be 5.0f
	
	public float criticalHitProbability = 10.0f;		// between 10 - 20
	public float criticalHitDamageRatio = 2.0f; 		// between 2 - 3
	public float moveSpeed = 7.0f;			// this should be 7.0f
	/// <summary>
	/// Multiplied with Vector2.up below, -1 makes the motion downward in the object's own space,
	/// since Translate defaults to self space.
	/// </summary>
	private float directionBullet = -1;
	
	public GameManager Game;
	public GameObject playerObj;
	
	private AudioSource audio;
	private bool isHit;

	void OnEnable()
	{	

		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();

		isHit = false;

		readKnightMeteorFireballStats();
	}

	private void readKnightMeteorFireballStats()
	{
		hitFactor = ES2.Load<float> ("_mMagicMeteorFireBallHitFactor");

		
	}

	public void Start ()
	{
		// Start runs after the first OnEnable, so Game is already assigned; later re-enables reuse
		// the cached source.
		audio = Game.GetComponent<AudioSource> ();
	}

	void FixedUpdate()								// Make sure that it is FIXED update
	{
		if (!isHit) 
		{
			
			// There is no upper bound, so only passing the left or bottom limit ends the flight.
			if (gameObject.transform.localPosition.x > -5f && gameObject.transform.localPosition.y > -10) 
			{
				// For example, with moveSpeed 7 and a 0.02 s physics step the meteor drops 0.14
				// units per step.
				transform.Translate (Vector2.up * directionBullet * moveSpeed * Time.deltaTime);

				
				Vector2 center = new Vector2 (transform.position.x, transform.position.y);
				findCollisionObjectsAndReducePower (center, 0.3f);
			}
			
			else
				
			{
				gameObject.SetActive (false);
				
			}
		}		
	}

	
	
	
	void findCollisionObjectsAndReducePower(Vector2 center, float radius)
	{		
		int enemyUnitLayerMask = 1 << LayerMask.NameToLayer("Enemy");
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, radius, enemyUnitLayerMask);
		
		int i = 0;
		while(i < objectCollidersInRadius.Length)
		{			
			if(objectCollidersInRadius[i].gameObject.tag == "enemy")
			{
				
				isHit = true;

				// -- reduce power
				objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
				
				int x = objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.x;
				int y = objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.y;

				// Grid cell names take the form "x,y", so (4, 1) gives "4,1". A cell with that
				// name must exist for the explosion to be placed.
				string clickedGridName = string.Format("{0:G},{1:G}", x, y);
				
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
		
		ParticleSystem explosion = Game.GetPooledObjectExplosionText();
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;
		explosion.gameObject.SetActive(true);
	}
	

	
}            // END OF CLASS
