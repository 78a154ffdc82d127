using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown shown above a monster gate; tapping it starts the wave early and pays a gold bonus for
/// the seconds left.
/// </summary>
public class TextGateCounter : MonoBehaviour {

	AudioSource audio;
	public GameObject coinFX;
	public GameManager Game;
	public bool isFirstWave;  //SitBoard에서 OnEnable되는 경우는 첫 게임 시작의 경우

	public float t;	//소환 대기 시간
	private float durationTime; //gate counter가 살아 있는 시간
	public string btnWaveStartName;
    public string monGateName;
	
	void Start()
	{
		audio = Game.GetComponent<AudioSource>();
  
	}

	void OnEnable()
	{
		audio = Game.GetComponent<AudioSource>();

		if(GameObject.Find(monGateName) != null)
			coinFX = GameObject.Find(monGateName).transform.FindChild("coinFX").gameObject;

 		// Color components here are clamped to 0..1, so 255 gives full white.
 		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		//게이트 다시 활성화
		if(GameObject.Find(monGateName) != null)
		GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.
			GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);  

		// Keeps the counter alive one second past the countdown so "GO" shows before it hides.
		durationTime = t+1;  
		
		if(isFirstWave == false)
		{
			//invoke 방식으로 isFirstWave 플래그 넘길 시 문제가 생김
			Invoke("hideGameObject", durationTime);
			InvokeRepeating("gateCounter", 0f, 1.0f);
		}
		else if(isFirstWave == true)
		{
			setFirstWaveCounter();
		}
	}

	public void setFirstWaveCounter()
	{
		transform.GetComponent<Text>().text = "GO";
	}

	public void gateCounter()
	{	
		// Every tick once t reaches 0 repeats the start effects until hideGameObject cancels the
		// timer.
		transform.GetComponent<Text>().text = ((int)t).ToString(); //integer로 출력
		if(t <= 0)
		{
			GameObject.Find(btnWaveStartName).gameObject.SetActive(false); //몬스터가 나올 wave stage 버튼 모두 비활성화
			transform.GetComponent<Text>().text = "GO";
			audio.PlayOneShot(Game._monsterGrowlSnd,5);
			
			GameObject.Find(monGateName).transform.FindChild("Fire_1").gameObject.SetActive(true);
			//해당 몬스터 게이트 카운터 비활성화
			GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.GetComponent<SpriteRenderer>().
				color = new Color(255, 0, 0, 255); 

			// start effect 출력
			GameObject.Find(monGateName).transform.FindChild("startFX").gameObject.SetActive(true);
			
		}
		else
		{
			t--;
		}
	}
	
	void hideGameObject()
	{
		GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.SetActive(false);
		// fx 숨김
		GameObject.Find(monGateName).transform.FindChild("startFX").gameObject.SetActive(false);

		coinFX.SetActive(false);
		CancelInvoke("gateCounter");
		gameObject.SetActive(false);
	}

	public void setZeroToStart()
	{
		//사운드 출력 및 wave 카운터 중지
		audio.PlayOneShot(Game._buttonSnd, 0.3f);

		// Bonus is 5 gold per whole second remaining, e.g. 7 s left gives 35 gold.
		if(isFirstWave == false)  // 첫 wave는 보상이 없으므로
		{
			audio.PlayOneShot(Game._coinSnd, 2.0f);
			// 코인 fx 출력
			coinFX.SetActive(true);

			//allocate coin Rewards
			int extraCoins	= ((int)t)*5;

			// Gold is kept as the label text, so it must always parse as an integer.
			Game.goldText.text = (int.Parse (Game.goldText.text) + extraCoins).ToString();
		}

		// Later enables then run the normal countdown instead of the first-wave "GO".
		isFirstWave = false;	
		Game.cancelInvokeCreateWave();
		CancelInvoke("gateCounter");
		// Both pending calls are cancelled so the countdown does not keep firing after the early
		// start.
		CancelInvoke("hideGameObject");

		GameObject.Find(btnWaveStartName).gameObject.SetActive(false);
		transform.GetComponent<Text>().text = "GO";
		audio.PlayOneShot(Game._monsterGrowlSnd,5);
		
		GameObject.Find(monGateName).transform.FindChild("Fire_1").gameObject.SetActive(true);
		//해당 몬스터 게이트 카운터 비활성화
		GameObject.Find(monGateName).transform.FindChild("bg_count").gameObject.GetComponent<SpriteRenderer>().
			color = new Color(255, 0, 0, 255); 

		// start effect 출력
		GameObject.Find(monGateName).transform.FindChild("startFX").gameObject.SetActive(true);
		
		//counter는 숨김
		Invoke ("hideGameObject",1);
	}
}
