/*
 * On start, reads the saved entry level number, shows one knights object and a background sprite
 * matching its range, then asks the async loader singleton for a scene chosen from the same
 * number. Each frame copies the loader's smoothed progress into a field that OnGUI draws as a bar
 * with a label on the lower half of the screen. Start runs the sprite step first, so it reads the
 * saved value before loadLevelStage can rewrite it.
 */
using UnityEngine;

public class PreLoadingScript : MonoBehaviour {
	public GUISkin 	Skin;

	private float 	mProgress;
	
	[Header("Knights")]
	public GameObject knights1;
	public GameObject knights2;
	public GameObject knights3;

	[Header("Backgrounds")]
	public GameObject background;
	public Sprite _spr_Green_sprBackground;
	public Sprite _spr_Ice_sprBackground;
	public Sprite _spr_Mine_sprBackground;
	public Sprite _spr_Castle_sprBackground;
	public Sprite _spr_Castle_sprBackground_Night;

	void Start () {
		replaceTileSpritesByContinental ();
		loadLevelStage ();
    }

	void Update ()
	{
		mProgress = SingletonLoadLevelAsync.GetInstance().FullSmoothProgress;
	}

	void OnGUI ()
	{
		GUI.skin = Skin;

		// The group begins at mid-height, so the y values inside it are offsets from the screen's
		// middle.
		GUI.BeginGroup(new Rect(0,Screen.height/2f,Screen.width,Screen.height));
		// Progress runs from 0 to 1 and is used as the thumb size, so the thumb grows across the
		// bar as loading advances.
		GUI.HorizontalScrollbar (new Rect (Screen.width * 0.05f, 0, Screen.width * 0.9f, 70), 0, mProgress, 0, 1);
		GUI.Label (new Rect (Screen.width * 0.05f, 33, Screen.width * 0.9f, 70), "loading……");
		GUI.EndGroup ();
	}

	public void loadLevelStage()
	{
		int lvlNum = ES2.Load<int>("_enterLevelNum");
		if (lvlNum == -100 || lvlNum <= -1000) // Bring me to World Map.
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("WorldMap");
		else if (lvlNum == -101) // Bring me to Intro Cutscene.
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Intro");
		else if (lvlNum == -102) // Bring me to Title Screen.
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Title");
		else if (lvlNum == 0 || lvlNum == 7 || lvlNum == 14 || lvlNum == 21 || lvlNum == 28) // These are dialogues
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Dialogues");
		else if (lvlNum == -8 || lvlNum == -15 || lvlNum == -22 || lvlNum == -29)
		{
			// For example, -8 becomes 8 and is saved back, so the stored key then holds the
			// positive number.
			lvlNum = lvlNum * -1;
			ES2.Save(lvlNum, "_enterLevelNum");
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Dialogues");
		}
		else if (lvlNum == -1 || lvlNum == -7 || lvlNum == -14 || lvlNum == -21 || lvlNum == -28 || lvlNum == -29)
		{
			lvlNum = lvlNum * -1;
			// -1 loads Stage_0, while -7 loads Stage_7.
			if (lvlNum == 1)
				lvlNum = 0;
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Stage_" + lvlNum);
		}
		else
			SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Stage_" + lvlNum);
	}

	void replaceTileSpritesByContinental()
	{
		int lvlNum = ES2.Load<int>("_enterLevelNum");

		//Reset cinematic stages
		if (lvlNum == -1 || lvlNum == -7 || lvlNum == -8 || lvlNum == -14 || lvlNum == -15 || lvlNum == -21 || lvlNum == -22 || lvlNum == -28 || lvlNum == -29)
		{
			// For example, -8 turns into 8 and then 7, picking the Green range, and -1 turns into
			// 0.
			lvlNum = lvlNum * -1;
			if (lvlNum == 1)
				lvlNum = 0;
			if (lvlNum == 8 || lvlNum == 15 || lvlNum == 22 || lvlNum == 29)
				lvlNum = lvlNum - 1;
		}

		// Integer division maps, for example, -2000 to 2.
		if (lvlNum <= -1000)
			lvlNum = lvlNum / -1000;

		// The ranges don't overlap, so at most one branch runs; a value such as -100 matches none
		// and changes nothing.
		if (lvlNum >= 0 && lvlNum < 8) {
			knights1.SetActive (true);
			background.GetComponent<SpriteRenderer>().sprite = _spr_Green_sprBackground;
		}
		if (lvlNum >= 8 && lvlNum < 15) {
			knights2.SetActive (true);
			background.GetComponent<SpriteRenderer>().sprite = _spr_Ice_sprBackground;
		}
		if (lvlNum >= 15 && lvlNum < 22) {
			knights3.SetActive (true);
			background.GetComponent<SpriteRenderer>().sprite = _spr_Mine_sprBackground;
		}
		if (lvlNum >= 22 && lvlNum < 28) {
			knights3.SetActive (true);
			background.GetComponent<SpriteRenderer>().sprite = _spr_Castle_sprBackground;
		}
		if (lvlNum >= 28) {
			knights3.SetActive (true);
			background.GetComponent<SpriteRenderer>().sprite = _spr_Castle_sprBackground_Night;
		}
	}
}
