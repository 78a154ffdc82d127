/*
 * Scrolls this object up by upSpeed local units per frame. At y 4000, or on Escape, moveToTitle
 * saves the intro and level keys and requests the Title and PreLoading scenes.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {
	public GameObject closeBtn;

	public float upSpeed = 1f;

	// Update is called once per frame
	void Update () {
		if (transform.localPosition.y < 4000f){
			Vector3 pos = transform.localPosition;
			pos.y += upSpeed;
			transform.localPosition = pos;
		} else {
			moveToTitle();
		}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			moveToTitle();
		}
	}

	public void moveToTitle() {
		ES2.Save(1, "_IntroState");
		Application.LoadLevel("Title");
		ES2.Save(-102, "_enterLevelNum");
		Application.LoadLevel("PreLoading");
	}

	void OnEnable() {
		Time.timeScale = 1f;
	}
}
