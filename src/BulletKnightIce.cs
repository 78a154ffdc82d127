/*
 * Ice projectile fired by the object tagged player3 that freezes enemies instead of damaging them
 * directly. Each enable resets the hit flag, aims by the shooter's facing and loads the freeze
 * damage from saved data. Each physics step moves the ball sideways within local x -6..6 and
 * probes a 0.3-unit circle on the Enemy layer. It passes through enemies that are already freezing
 * and stops on the first one that is not.
 */
using UnityEngine;

public class BulletKnightIce : MonoBehaviour
{
	public float hitFactor = 5.0f;			// this should be 5.0f
	
	public float criticalHitProbability = 10.0f;
	public float criticalHitDamageRatio = 2.0f;
	
	public float moveSpeed = 7.0f;			// this should be 7.0f
	public float directionBullet;
	
	public GameManager Game;
	public GameObject playerObj;
	
	private bool isHit;

	void OnEnable()
	{	

		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();
		playerObj = GameObject.FindWithTag ("player3");
		isHit = false;
		detectDirection (playerObj);

		readKnightIceBallStats();
	}

	private void readKnightIceBallStats()
	{
		// This key differs from the fireball's, so the two spells keep separate damage values.
		hitFactor = ES2.Load<float> ("_mMagicIceBallHitFactor");

		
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
		
		int enemyUnitLayerMask = 1 << LayerMask.NameToLayer("Enemy");
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, radius, enemyUnitLayerMask);
		
		int i = 0;
		while(i < objectCollidersInRadius.Length)
		{			
			// Skipping enemies whose isFreezing is set lets the ball fly on to the next unfrozen
			// target.
			if(objectCollidersInRadius[i].gameObject.tag == "enemy" && !objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().isFreezing)
			{
				
				isHit = true;
				
				// The flag and frozenHitFactor are set on the enemy before activateFreezing is
				// called with the freeze duration read from player3 at hit time.
				objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().isFreezing = true;
				objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().frozenHitFactor = hitFactor;
				objectCollidersInRadius[i].gameObject.GetComponent<EnemyAStar>().activateFreezing(GameObject.FindWithTag("player3").GetComponent<PlayerAStar>().freezingTime);
				
				gameObject.SetActive (false);
				
				break;
				
			}            // END OF IF STATEMENT		
			++i;
		}            // END OF WHILE LOOP
		
	}            // END OF findCollisionObjectsAndReducePower METHOD	
}            // END OF CLASS
