/*
 * Dropped gold that waits for a player and then flies to them. While enabled, it checks every 0.5
 * s for a player-tagged collider within 4 units on the Player layer. Once it finds one, the checks
 * stop and a coroutine eases the coin toward that player, adds gold to the on-screen total and
 * deactivates the coin. If it is never collected, the coin hides itself after durationTime
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour
{
	private AudioSource audio;
	
	public GameManager Game;
	public GameObject currentEnemy;
	public int gold;
	
	public float durationTime = 30.0f;

	void OnEnable()
	{
		Game = GameObject.Find ("GameManager").gameObject.GetComponent<GameManager> ();
		currentEnemy = null;
		audio = Game.GetComponent<AudioSource> ();

		InvokeRepeating ("findKnight", 0.0f, 0.5f);
		
		Invoke("hideGameObject", durationTime);
		
	}

	private void findKnight()
	{
		Vector2 center = new Vector2 (transform.position.x, transform.position.y);

		float characterDetectionRadius = 4f;
		
		int playerLayerMask = 1 << LayerMask.NameToLayer("Player");
		
		Collider2D[] objectCollidersInRadius = Physics2D.OverlapCircleAll(center, characterDetectionRadius, playerLayerMask);
		int i = 0;
		while(i < objectCollidersInRadius.Length) 
		{
			if(objectCollidersInRadius[i].gameObject.tag == "player1" 
			   || objectCollidersInRadius[i].gameObject.tag == "player2" 
			   || objectCollidersInRadius[i].gameObject.tag == "player3") 
			{
				currentEnemy = objectCollidersInRadius[i].gameObject;

				CancelInvoke ("findKnight");
				
				StartCoroutine ("moveToKnight");
				
				break;
			}		
			++i;
		}
	}
	
	private IEnumerator moveToKnight()
	{
		float t = 0f; 
		while (t < 1f) 
		{
			t += Time.deltaTime * 1f;
			
			if (currentEnemy != null) 
			{
				// The target point is 1 unit above the player, and t grows 1 per second, so the
				// flight lasts about 1 s.
				transform.position = new Vector2 (Mathf.SmoothStep (transform.position.x, currentEnemy.transform.position.x, t), Mathf.SmoothStep (transform.position.y, currentEnemy.transform.position.y + 1f, t));
				yield return null;
			} 
			else 
			{
				currentEnemy = null;
				// If the target is gone, the checks restart at 1 s intervals.
				InvokeRepeating ("findKnight", 0.0f, 1f);
				yield return 0;
			}
		}
		
		if (currentEnemy != null) 
		{
			audio.PlayOneShot(Game._coinSnd, 1.5f);
			currentEnemy.GetComponent<PlayerAStar>().getItemFX.Play();
			
			
			// The label must hold an integer; for example, "120" plus gold 15 shows "135".
			Game.goldText.text = (int.Parse(Game.goldText.text) + gold).ToString();
			
			
			hideGameObject ();
			yield return 0;
		}
	}

	private void hideGameObject()
	{
		// This clears both timers and stops the flight, so none of them keeps running from this
		// enable.
		CancelInvoke ("findKnight");
		CancelInvoke ("hideGameObject");
		StopCoroutine ("moveToKnight");
		
		gameObject.SetActive (false);
	}
}
