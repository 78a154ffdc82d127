/*
 * A collectible gem that, once enabled, checks every half second for a player within four units
 * and then flies to it. On arrival it plays the gem sound and the player's pickup effect, adds its
 * gem value to the counter text and disables itself. It also disables itself after durationTime
 * seconds. Enabling starts the search and the timeout again.
 */
using UnityEngine;
using System.Collections;

public class Gem : MonoBehaviour {
	public GameManager Game;
	private AudioSource audio;
	
	public float durationTime = 20;
	public GameObject currentEnemy;
	public int gem = 1;
	
	
	void OnEnable(){
		Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
		currentEnemy = null;
		audio = Game.GetComponent<AudioSource>();
		
		InvokeRepeating("findKnight", 0 , 0.5f);
		Invoke ("hideGameObject", durationTime);
	}
	
	
	void findKnight(){
		Vector2 gemPosition= (Vector2)transform.position;
		float radius = 4;
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll (gemPosition, radius, 1 << LayerMask.NameToLayer ("Player"));
		for (int i = 0; i < hitColliders.Length; i++) {
			// Only objects on the Player layer tagged player1, player2 or player3 count. The first
			// match stops the search.
			if(hitColliders[i].gameObject.tag == "player1" || 
			   hitColliders[i].gameObject.tag == "player2" ||
			   hitColliders[i].gameObject.tag == "player3" ){
				currentEnemy = hitColliders[i].gameObject;
				CancelInvoke("findKnight");
				StartCoroutine("moveToKnight");
				break;
			}
		}
	}
	
	IEnumerator moveToKnight(){
		float t = 0f;
		while (t < 1){
			t+= Time.deltaTime;
			if(currentEnemy != null){
				// Each frame interpolates from the current position toward a point one unit above
				// the player, so the gem closes in faster than a single SmoothStep curve. Once t
				// reaches 1, about a second in, it lands on the target.
				transform.position = new Vector2 (Mathf.SmoothStep(transform.position.x, currentEnemy.transform.position.x, t), 
				                                  Mathf.SmoothStep(transform.position.y, currentEnemy.transform.position.y + 1, t));
				yield return null;
			}
			else{
				currentEnemy = null;
				// If the player is lost mid-flight, the search restarts at one-second intervals and
				// this flight ends; findKnight starts a new one.
				InvokeRepeating("findKnight", 0 , 1);
				yield break;
			}
		}
		if(currentEnemy != null){
			
			audio.PlayOneShot(Game._gemSnd, 1.5f);
			currentEnemy.GetComponent<PlayerAStar>().getItemFX.Play();
			Game.gemText.text = (int.Parse(Game.gemText.text) + gem).ToString();
			hideGameObject();
			yield return 0;
		}
		
		
	}
	
	void hideGameObject(){
		CancelInvoke("findKnight");
		CancelInvoke("hideGameObject");
		StopCoroutine("moveToKnight");
		gameObject.SetActive(false);
		
	}
	
}
