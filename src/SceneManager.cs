/*
 * Picks the cutscene dialogue set for the device language (Korean, Japanese, any Chinese variant,
 * otherwise English) and copies it into the displayed Dialogue fields. It then wires up the effect
 * and music sources, applies the saved mute flags, and reads "_enterLevelNum" to choose a
 * background sprite and turn on that level's dialogue object. skipDialogue reads the same key:
 * level 29 goes to the "Ending" scene, and any other level is saved back as a negative marker
 * before "PreLoading" loads.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	/// <summary>
	/// Effect source on this object, used for the click sound; it must be assigned in OnEnable
	/// before initSoundState dereferences it.
	/// </summary>
	AudioSource audio;
	AudioSource audioBGM;
	/// <summary>
	/// Must carry an AudioSource, which OnEnable takes as the music source.
	/// </summary>
	public GameObject BGM;
	
	[Header("Dialogue Korean")]
	public GameObject Dialogue0_kr;
	public GameObject Dialogue7_kr;
	public GameObject Dialogue8_kr;
	public GameObject Dialogue14_kr;
	public GameObject Dialogue15_kr;
	public GameObject Dialogue21_kr;
	public GameObject Dialogue22_kr;
	public GameObject Dialogue28_kr;
	public GameObject Dialogue29_kr;
	
	[Header("Dialogue English")]
	public GameObject Dialogue0_en;
	public GameObject Dialogue7_en;
	public GameObject Dialogue8_en;
	public GameObject Dialogue14_en;
	public GameObject Dialogue15_en;
	public GameObject Dialogue21_en;
	public GameObject Dialogue22_en;
	public GameObject Dialogue28_en;
	public GameObject Dialogue29_en;
	
	[Header("Dialogue Japanese")]
	public GameObject Dialogue0_jp;
	public GameObject Dialogue7_jp;
	public GameObject Dialogue8_jp;
	public GameObject Dialogue14_jp;
	public GameObject Dialogue15_jp;
	public GameObject Dialogue21_jp;
	public GameObject Dialogue22_jp;
	public GameObject Dialogue28_jp;
	public GameObject Dialogue29_jp;
	
	[Header("Dialogue Chinese")]
	public GameObject Dialogue0_cn;
	public GameObject Dialogue7_cn;
	public GameObject Dialogue8_cn;
	public GameObject Dialogue14_cn;
	public GameObject Dialogue15_cn;
	public GameObject Dialogue21_cn;
	public GameObject Dialogue22_cn;
	public GameObject Dialogue28_cn;
	public GameObject Dialogue29_cn;
	
	[Header("Displaied Dialogue")]
	public GameObject Dialogue0;
	public GameObject Dialogue7;
	public GameObject Dialogue8;
	public GameObject Dialogue14;
	public GameObject Dialogue15;
	public GameObject Dialogue21;
	public GameObject Dialogue22;
	public GameObject Dialogue28;
	public GameObject Dialogue29;
	
	[Header("Settings")]
	public GameObject background; //to display scene background image
	public Sprite _spr_Green_sprBackground;
	public Sprite _spr_Mine_sprBackground;
	public Sprite _spr_Ice_sprBackground;
	public Sprite _spr_Castle_sprBackground;
	public Sprite _spr_Castle_sprBackground2;
	public GameObject avatarLeo;
	public GameObject avatarLucy;
	public GameObject avatarLloyd;
	public GameObject avatarOgreInTheWoods;
	public GameObject avatarKingOfPirates;
	public GameObject avatarOrcKing;
	public GameObject avatarMadKing;
	public GameObject avatarMysteriousMan;
	public GameObject arrowObj;
	public GameObject nextBtnObj;
	
	public AudioClip _buttonSnd;		//Button sound
	
	/// <summary>
	/// A stored value of 0 mutes and any other value unmutes. The object named "BRAMEVIA_UI_GROUP"
	/// must exist and have an AudioSource, or this throws.
	/// </summary>
	void initSoundState(){
		if(ES2.Load<int>("_musicSnd") == 0){
			audioBGM.mute = true;
		}else{
			audioBGM.mute = false;
		} //set sound state here
		if(ES2.Load<int>("_effectSnd") == 0){
			audio.mute = true;
			GameObject.Find ("BRAMEVIA_UI_GROUP").GetComponent<AudioSource>().mute = true;
		}else{
			audio.mute = false;
			GameObject.Find ("BRAMEVIA_UI_GROUP").GetComponent<AudioSource>().mute = false;
		} //set sound state here
	}
	
	void OnEnable(){
		if(Application.systemLanguage == SystemLanguage.Korean){
			Dialogue0 = Dialogue0_kr;
			Dialogue7 = Dialogue7_kr;
			Dialogue8 = Dialogue8_kr;
			Dialogue14 = Dialogue14_kr;
			Dialogue15 = Dialogue15_kr;
			Dialogue21 = Dialogue21_kr;
			Dialogue22 = Dialogue22_kr;
			Dialogue28 = Dialogue28_kr;
			Dialogue29 = Dialogue29_kr;
		}else if(Application.systemLanguage == SystemLanguage.Japanese){
			Dialogue0 = Dialogue0_jp;
			Dialogue7 = Dialogue7_jp;
			Dialogue8 = Dialogue8_jp;
			Dialogue14 = Dialogue14_jp;
			Dialogue15 = Dialogue15_jp;
			Dialogue21 = Dialogue21_jp;
			Dialogue22 = Dialogue22_jp;
			Dialogue28 = Dialogue28_jp;
			Dialogue29 = Dialogue29_jp;
		}else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional){
			Dialogue0 = Dialogue0_cn;
			Dialogue7 = Dialogue7_cn;
			Dialogue8 = Dialogue8_cn;
			Dialogue14 = Dialogue14_cn;
			Dialogue15 = Dialogue15_cn;
			Dialogue21 = Dialogue21_cn;
			Dialogue22 = Dialogue22_cn;
			Dialogue28 = Dialogue28_cn;
			Dialogue29 = Dialogue29_cn;
		}else{
			Dialogue0 = Dialogue0_en;
			Dialogue7 = Dialogue7_en;
			Dialogue8 = Dialogue8_en;
			Dialogue14 = Dialogue14_en;
			Dialogue15 = Dialogue15_en;
			Dialogue21 = Dialogue21_en;
			Dialogue22 = Dialogue22_en;
			Dialogue28 = Dialogue28_en;
			Dialogue29 = Dialogue29_en;
		}
		
		// Both sources are assigned before initSoundState because that method mutes or unmutes
		// them directly.
		audio = GetComponent<AudioSource>();
		audioBGM = BGM.GetComponent<AudioSource>();
		initSoundState();
		
		// Only levels 0, 7, 8, 14, 15, 21, 22, 28 and 29 have a case here; any other value leaves
		// the background sprite as it was and activates no dialogue.
		int currentLevel = ES2.Load<int>("_enterLevelNum");
		switch(currentLevel){
			case 0:
			case 7:
			case 8:
					// For example, level 8 lands here for the green background, and the next
					// switch turns on Dialogue8.
					background.GetComponent<SpriteRenderer>().sprite = _spr_Green_sprBackground;
			break;
			case 14:
			case 15:
					background.GetComponent<SpriteRenderer>().sprite = _spr_Ice_sprBackground;
			break;
			case 21:
					background.GetComponent<SpriteRenderer>().sprite = _spr_Mine_sprBackground;
			break;
			case 22:
					background.GetComponent<SpriteRenderer>().sprite = _spr_Castle_sprBackground;
			break;
			case 28:
			case 29:
					background.GetComponent<SpriteRenderer>().sprite = _spr_Castle_sprBackground2;
			break;
			
			default : break;
		}
		
		switch(currentLevel){
			// Activates the object for the language OnEnable chose, so that language's field for
			// this level must be assigned or this throws.
			case 0	: Dialogue0.SetActive(true); break;
			case 7	: Dialogue7.SetActive(true); break;
			case 8	: Dialogue8.SetActive(true); break;
			case 14	: Dialogue14.SetActive(true); break;
			case 15	: Dialogue15.SetActive(true); break;
			case 21	: Dialogue21.SetActive(true); break;
			case 22	: Dialogue22.SetActive(true); break;
			case 28	: Dialogue28.SetActive(true); break;
			case 29	: Dialogue29.SetActive(true); break;
			default: break;
		}
	}
	
	//skip button click
	public void skipDialogue(){ 
		// The click plays at 0.3 volume before the scene change starts.
		audio.PlayOneShot(_buttonSnd,0.3F);
		
		int enterLevel = ES2.Load<int>("_enterLevelNum");

		if(enterLevel == 29) { //IF THE PLAYER ENTERS THE FINAL LEVEL CUTSCENE, LOAD ENDING SCENE
			Application.LoadLevel("Ending");
		} else { //ELSE FOR ALL STAGE, TRIGGER INGAMEDIALOGUE	
			// The level is negated, giving a marker distinct from a normal level number; level 7
			// is saved as -7.
			enterLevel = enterLevel * -1;
			//IF THE CUT SCENE BELONGS TO THE BEGINNING OF A TERRITORY, THE VALUE IS MULTIPLIED BY 1000 SO THAT WE CAN TRIGGER THE INTRODUCTION INGAMEDIALOGUE
			if (enterLevel == 0) enterLevel = -1;
			// Worked cases: 0 negates to 0 and becomes -1 on the line before; 8 becomes -8 and
			// then -8000; 15 becomes -15000; 22 becomes -22000; and 14 simply becomes -14.
			if(enterLevel == -8 || enterLevel == -15 || enterLevel == -22) enterLevel = enterLevel * 1000;
			
			// The stored key now holds the negative value, which matches none of OnEnable's cases.
			ES2.Save(enterLevel, "_enterLevelNum");
			Application.LoadLevel("PreLoading");
		}
	}
	
	void OnDisable(){
	}
	
}
