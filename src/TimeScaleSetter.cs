/*
 * Cycles the game speed button from 1x up to one below a play-mode cap and shows the saved speed
 * as its label.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimeScaleSetter : MonoBehaviour {

	 public Text timeScaleText;
	 ObscuredFloat maxRatio;

     void Start()      
	 {
	 	float ratio = 3;

        //Set Scale
        if ((ES2.Load <int>("_gamePlayMode")) != 1)
            ratio = 4;

		maxRatio = ratio;
		Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
		audio = Game.GetComponent<AudioSource>();

		timeScaleText.text = ((ES2.Load <float>("_timeScale")).ToString()) + "x";
	 }


	 public void callTimeScaleSetter()
	 {
		 audio.PlayOneShot(Game._buttonSnd, 0.3f);
		 
		 // Only the first character of the label is read, e.g. "2x" gives 2. With cap 3 (mode 1)
		 // the next value 3 wraps to 1, so mode 1 alternates between 1 and 2, and other modes
		 // cycle through 1, 2 and 3.
		 string firstDigit = timeScaleText.text.ToString()[0].ToString();
		 ObscuredFloat currentRatio = float.Parse(firstDigit);
		 
		 float calRatio = (float)(currentRatio) + 1; 
		 
		 if (calRatio >= (float)maxRatio)  //최대 배율 이상일 시
			 calRatio = 1;
		 
		 Game.setTimeScale(calRatio);
		 
		 timeScaleText.text = ((ES2.Load <float>("_timeScale")).ToString()) + "x";
	 }


	 void Update()      
	 {
	 
	 
	 }
	
	private GameManager Game;
	AudioSource audio;
}
