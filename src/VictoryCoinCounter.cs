/*
 * Drives a countdown label before a monster wave. Unless it is the first wave, enabling it shows t
 * as a whole number each second. At zero it shows "GO", plays a growl, and switches on the gate's
 * fire, red count background and start effect. setZeroToStart skips the wait and pays 5 gold per
 * remaining second, except on the first wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryCoinCounter : MonoBehaviour {
	private AudioSource audio;
	
	public GameManager Game;
	public bool isFirstWave;
	public float t;
	private float durationTime;
	public string btnWaveStartName;
	public string monGateName;
	
	// Use this for initialization
	void Start () {
		audio = Game.GetComponent<AudioSource>();
	}
	
	void OnEnable() {
		audio = Game.GetComponent<AudioSource>();
		transform.localScale=new Vector3(0.5f, 0.5f, 0.5f);
		// The object hides one second after the count reaches 0. With t = 5, the label shows 5 to
		// 1 at seconds 0 to 4, then 0 and immediately GO at second 5, and it hides at second 6. t
		// is decremented in place, so a later enable starts from whatever value is left.
		durationTime = t+1;
		if(!isFirstWave){
			InvokeRepeating("gateCounter", 0, 1);
			Invoke("hideGameObject", durationTime);
		}else if(isFirstWave){
			setFirstWaveCounter();
		}
	}
	
	public void setFirstWaveCounter(){
		transform.GetComponent<Text>().text = "GO";
	}
	
	public void gateCounter(){
		transform.GetComponent<Text>().text = ((int)t).ToString();
		if(t <= 0){
			GameObject.Find(btnWaveStartName).gameObject.SetActive(false);
			transform.GetComponent<Text>().text = "GO";
			audio.PlayOneShot(Game._monsterGrowlSnd,5);
			GameObject.Find(monGateName).transform.FindChild("Fire_1").gameObject.SetActive(true);
			GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.GetComponent<SpriteRenderer>().color=new Color(255,0,0,255);
			GameObject.Find(monGateName).transform.FindChild("startFX").gameObject.SetActive(true);
		}else{
			t = t-1;
		}
	}
	
	private void hideGameObject(){
		CancelInvoke("gateCounter");
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Gold is the remaining whole seconds times 5; for example, t = 3.0 adds 15 to the number
	/// parsed from goldText. A first-wave press pays nothing, then clears isFirstWave so later
	/// enables run the timed countdown.
	/// </summary>
	public void setZeroToStart(){
		audio.PlayOneShot(Game._buttonSnd,0.3f);
		if(!isFirstWave){
			audio.PlayOneShot(Game._coinSnd,2);
			int gold = ((int)t)*5;
			Game.goldText.text = (int.Parse(Game.goldText.text) + gold).ToString();
		}
		isFirstWave = false;
		Game.cancelInvokeCreateWave();
		// Both pending invokes are cancelled so the timed tick and hide cannot fire after this
		// manual start. A fresh hide is scheduled for one second later.
		CancelInvoke("gateCounter");
		CancelInvoke("hideGameObject");
		GameObject.Find(btnWaveStartName).gameObject.SetActive(false);
		transform.GetComponent<Text>().text = "GO";
		audio.PlayOneShot(Game._monsterGrowlSnd,5);
		GameObject.Find(monGateName).transform.FindChild("Fire_1").gameObject.SetActive(true);
		GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.GetComponent<SpriteRenderer>().color=new Color(255,0,0,255);
		GameObject.Find(monGateName).transform.FindChild("startFX").gameObject.SetActive(true);
		Invoke("hideGameObject", 1);
	}
}
