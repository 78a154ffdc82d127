/*
 * Ice projectile fired by an enemy that freezes players. playerObj must be assigned before
 * enabling, because OnEnable copies its hitFactor and its EnemyAStar facing and freezingTime set
 * the direction and the freeze length. Each physics step the ball moves sideways within local x
 * -6..6 and probes a 0.3-unit circle on the Player layer. It skips players that are already
 * freezing, freezes the first unfrozen one, and then deactivates.
 */
using UnityEngine;

public class BulletMonsterIce : MonoBehaviour 
{
	
	// Parameters that are shared with other skills
	public float hitFactor = 5.0f;			// this should be 5.0f
	
	public float criticalHitProbability = 10.0f;		// between 10 - 20
	public float criticalHitDamageRatio = 2.0f; 		// between 2 - 3
	
	public float moveSpeed = 7.0f;			// this should be 7.0f
	
	public float directionBullet;
	
	public GameManager Game;

	public GameObject playerObj;			// from external game object
	
	private bool isHit;           // set back to false on Enable

	void OnEnable()
	{
		
		
		// Tags other than the three player tags and "enemy" leave hitFactor at its current value.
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
		detectDirection (playerObj);
		
	}
	
	
	void FixedUpdate()								// Make sure that it is FIXED update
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
	
	/// <summary>
	/// This reads EnemyAStar, so the shooter must carry that component or the call throws.
	/// </summary>
	public void detectDirection(GameObject playerObj)
	{		if (playerObj.GetComponent <EnemyAStar>().faceright == true)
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
		
		int playerLayerMask = 1 << LayerMask.NameToLayer("Player");
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, radius, playerLayerMask);
		
		int i = 0;
		while(i < objectCollidersInRadius.Length)
		{			
			// Each player tag is paired with its own isFreezing test, so a frozen player is passed
			// over and the ball keeps flying.
			if((objectCollidersInRadius[i].gameObject.tag == "player1" && !objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().isFreezing) 
			   ||  (objectCollidersInRadius[i].gameObject.tag == "player2" && !objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().isFreezing)
			   ||  (objectCollidersInRadius[i].gameObject.tag == "player3" && !objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().isFreezing))
			{
				isHit = true;


				objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().isFreezing = true;
				// The shooter is passed along with its freezingTime, so the freeze lasts as long
				// as the firing enemy specifies.
				objectCollidersInRadius[i].gameObject.GetComponent<PlayerAStar>().activateFreezing(playerObj, playerObj.GetComponent<EnemyAStar>().freezingTime);
				
				gameObject.SetActive (false);
				
				break;
				
			}            // END OF IF STATEMENT		
			++i;
		}            // END OF WHILE LOOP
		
	}            // END OF findCollisionObjectsAndReducePower METHOD	
}            // END OF CLASS
