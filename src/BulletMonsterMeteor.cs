/*
 * Meteor fired by an enemy that falls diagonally onto players. OnEnable copies the shooter's
 * hitFactor and resets the hit flag, and Start caches the manager's audio source. Each physics
 * step it moves toward the bottom left while local x stays above -5 and local y above -10, probing
 * a 0.3-unit circle on the Player layer. The first player-tagged hit takes damage, one of two
 * pooled explosion effects appears on that player's grid cell with a random sound, and the meteor
 * deactivates.
 */
using UnityEngine;
public class BulletMonsterMeteor : MonoBehaviour 
{
	// Parameters that are shared with other skills
	public float hitFactor = 5.0f;			// this should be 5.0f
	
	public float criticalHitProbability = 10.0f;		// between 10 - 20
	public float criticalHitDamageRatio = 2.0f; 		// between 2 - 3
	
	public float moveSpeed = 7.0f;			// this should be 7.0f

	private float directionBullet = -1;		// hardcoded -1 so the bullet always moves bottom left

	public GameManager Game;			
	public GameObject playerObj;			// from external game object

	private AudioSource audio;
	private bool isHit;           			// set back to false on Enable

	void OnEnable()
	{
		
		
		// playerObj must be set before the first enable. Its tag decides whether hitFactor comes
		// from PlayerAStar or EnemyAStar, and other tags keep the current value.
		if (playerObj.tag == "player1" 
		    || playerObj.tag == "player2" 
		    || playerObj.tag == "player3") 
		{
			
			hitFactor = playerObj.GetComponent<PlayerAStar>().hitFactor;
			
			
		}
		
		else if (playerObj.tag == "enemy") 
		{
			
			hitFactor = playerObj.GetComponent<EnemyAStar>().hitFactor;
			
		}		
				
		

		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();
		isHit = false;
	
		
	}

	public void Start ()
	{

		audio = Game.GetComponent<AudioSource> ();
	}
	
	
	void FixedUpdate()								// Make sure that it is FIXED update
	{
		if (!isHit) 
		{
			
			if (gameObject.transform.localPosition.x > -5 
			    && gameObject.transform.localPosition.y > -10) 
			{
				// Normalizing (1, 1) gives about (0.707, 0.707), so the diagonal speed equals
				// moveSpeed. With a speed of 7 and a 0.02 s step, the meteor moves 0.14 units per
				// step, about 0.099 on each axis.
				Vector2 dir = new Vector2 (1, 1);
				dir.Normalize ();
				
				transform.Translate (dir * directionBullet * moveSpeed * Time.deltaTime);

				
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
		int playerLayerMask = 1 << LayerMask.NameToLayer("Player");
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, radius, playerLayerMask);
		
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


				// The grid position is read after the damage is applied; for example, (2, 5)
				// becomes the cell name "2,5" used to place the effect.
				int x = objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().currentGridPosition.x;
				int y = objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().currentGridPosition.y;

				string clickedGridName = string.Format("{0:G},{1:G}", x, y);
				
				// This gives 0 or 1 with equal chance, since the integer overload excludes 2.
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
		
		// i is 1, 2 or 3, so one explosion sound always plays at volume 0.7.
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
		// Find returns null when no cell carries that name, and reading its transform then throws.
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
		
		// This differs from the line explosion only in which pool supplies the particle system.
		ParticleSystem explosion = Game.GetPooledObjectExplosionText();
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;
		explosion.gameObject.SetActive(true);
	}
}            // END OF CLASS
