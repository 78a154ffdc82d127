/*
 * Shows the logo for 2 s, fades it over 1 s, then loads Title if the saved intro state is 1 and
 * Intro otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class SplashManager : MonoBehaviour {

	public Image imgLogo;
	void Start () 
	{
		Application.targetFrameRate = 30;
		Invoke("fadeLogo", 2f);
		
	}
	
	void OnEnable()
	{
		Time.timeScale = 1f;

		// OnEnable runs before Start, so first-run data setup begins before the logo timers;
		// resetData is polled once per frame until it returns true.
		if(!ES2.Exists("_isExistedData")) //최초 구동일 경우
			StartCoroutine( resetDataCoroutine() );
	}
	
	IEnumerator resetDataCoroutine()
	{
		//최초 구동 시 데이터 저장되는 클래스 실행
		while (!GetComponent<ResetData>().resetData()) 
		{ 
			yield return null; 
		} 

		yield return 0;
	}
	
	void fadeLogo()
	{
		float duration = 1.0f;
		imgLogo.CrossFadeAlpha(0f, duration, false);

		Invoke("moveTitle", duration);
	
	}

	void moveTitle()
	{
		if((ES2.Load <int>("_IntroState")) == 1)
			Application.LoadLevel("Title");
		else
			Application.LoadLevel("Intro");
	}
}
