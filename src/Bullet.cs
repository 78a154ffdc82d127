/*
 * Straight projectile that takes its damage from whoever fired it and flies sideways until it
 * leaves the play area or touches a player-tagged object. OnEnable copies the shooter's hitFactor
 * and sets the direction, and Start caches the manager's audio source. Each physics step then
 * moves the bullet and probes a 0.3-unit circle around it. On the first player hit it applies
 * damage, plays a sound and a pooled explosion, and deactivates itself.
 */
using UnityEngine;
public class Bullet : MonoBehaviour
{
	public float hitFactor = 5.0f;			// this should be 5.0f
	
	public float criticalHitProbability = 10.0f;		// between 10 - 20
	public float criticalHitDamageRatio = 2.0f; 		// between 2 - 3
	public float moveSpeed = 7.0f;			// this should be 7.0f
	public float directionBullet;
	
	public GameManager Game;
	public GameObject playerObj;
	
	private AudioSource audio;
	private bool isHit;
	
	void OnEnable()
	{
		// playerObj must be assigned before the object is enabled. hitFactor comes from the player
		// or enemy component that matches its tag; any other tag keeps the current value.
		if (playerObj.tag == "player1"
		    || playerObj.tag == "player2"
		    || playerObj.tag == "player3") 
		{
			
			hitFactor = playerObj.GetComponent<PlayerAStar> ().hitFactor;
			
			
		}
		
		else if (playerObj.tag == "enemy") 
		{
			
			hitFactor = playerObj.GetComponent<EnemyAStar> ().hitFactor;
			
		}
		
		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();
		isHit = false;
		detectDirection (playerObj);
	}

	void Start ()
	{
		// Start runs once after the first OnEnable, so Game is already set here.
		audio = Game.GetComponent<AudioSource> ();
	}
	
	void FixedUpdate()								// Make sure that it is FIXED update
	{
		if (!isHit) 
		{
			
			// A local x outside -6..6 counts as off the field, and deactivating ends the flight
			// until the bullet is enabled again.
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
	{		if (playerObj.GetComponent <EnemyAStar>().faceright == true)
		     {
			// A shooter facing right fires toward negative x.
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
			if(objectCollidersInRadius[i].gameObject.tag == "player1" 
			   ||  objectCollidersInRadius[i].gameObject.tag == "player2"
			   ||  objectCollidersInRadius[i].gameObject.tag == "player3")
			{
				isHit = true;

				// -- reduce c_power of player 'A'
				objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
				
				DisplayExplosionFX();
				
				gameObject.SetActive(false);
				
				break;
			}            // END OF IF STATEMENT		
			++i;
		}            // END OF WHILE LOOP
		
	}            // END OF findCollisionObjectsAndReducePower METHOD	
	
	private void DisplayExplosionFX()
	{		
		audio.PlayOneShot(Game._shootHitSnd, 2.5f);
		
		ParticleSystem explosion = Game.GetPooledObjectBulletExplosion();
		explosion.transform.position = transform.position;
		explosion.gameObject.SetActive(true);
	}		
	
}            // END OF CLASS
