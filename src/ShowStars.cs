/*
 * On enable, reads the stage number from the parent's name and the saved play mode, then loads
 * that stage's star count for the mode. It sets this Image to the matching bronze (mode 1), silver
 * (2) or gold (3) sprite held by the "LevelManager" object. Star counts outside 1–3, or any other
 * mode, leave the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStars : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// The parent name needs an integer after its first underscore, e.g. "X_12" gives stage 12;
		// without one, the index or the parse throws.
		string[] waypointName = transform.parent.gameObject.name.Split('_');
		int stage = int.Parse (waypointName[1]);
		
		if(ES2.Load<int>("_gamePlayMode")==1){
			//NORMAL MODE - BRONZE
			int star = ES2.Load<int>("_nstarsStage"+stage);
			switch(star){
				case 1: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starBronze1; break;
				case 2: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starBronze2; break;
				case 3: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starBronze3; break;
				default: break;
			}
		}else if(ES2.Load<int>("_gamePlayMode")==2){
			//HARD MODE - SILVER
			int star = ES2.Load<int>("_hstarsStage"+stage);
			switch(star){
				case 1: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starSilver1; break;
				case 2: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starSilver2; break;
				case 3: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starSilver3; break;
				default: break;
			}
		}else if(ES2.Load<int>("_gamePlayMode")==3){
			//EXPERT MODE - GOLD
			int star = ES2.Load<int>("_estarsStage"+stage);
			switch(star){
				case 1: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starGold1; break;
				case 2: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starGold2; break;
				case 3: GetComponent<Image>().sprite = GameObject.Find("LevelManager").GetComponent<LevelManager>().starGold3; break;
				default: break;
			}
		}
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
