using UnityEngine;
using System.Collections;

/// <summary>
/// Rising damage number. It grows from 0.5 up to scaleUpLimit and hides after ScoreDelay seconds.
/// </summary>
public class DamageGUIText : MonoBehaviour {
	
	
	public float ScoreDelay = 0.5f; //How long until the score fades away
	public float scaleUpLimit = 2.0f; //The required x-scale of the label arrives
	
	public float upSpeed; //Random speed each gameobject travels
	
	public float upSpeedMin = 1.5f; //Minimum speed of each gameobject travels
	public float upSpeedMax = 2.0f;	//Maximum speed of each gameobject travels

	private Transform myTrans;		//transform
	private float widthHeightRatio; //width vs height ratio of gameobject
	private Camera cam = null;		//camera

	void OnDisable()
	{
		// Stops scaling so a reused label starts again from the default size.
		StopAllCoroutines ();
	}

	void OnEnable()
	{
		cam = Camera.main;
		
		Invoke ("hideText", ScoreDelay);
		
		myTrans = transform; 

		float defaultSize = 0.5f;
		
		transform.localScale = new Vector3 (defaultSize, defaultSize, defaultSize);
		
		upSpeed = UnityEngine.Random.Range (upSpeedMin, upSpeedMax);
		
		StartCoroutine ("ScaleUp");
	}

	void FixedUpdate() //Run script at same time frame interval every time
	{
		Vector3 pos = this.gameObject.transform.localPosition;		         //The current local position of the label
		// upSpeed is added once per physics step, not scaled by time. At the default 0.02-second
		// step, 1.5 gives 75 local units per second.
		pos.y += upSpeed;
		this.gameObject.transform.localPosition = pos;			              //Move the label up by upSpeed
	}

	void hideText()
	{
		gameObject.SetActive (false);
	}
	
	IEnumerator ScaleUp() //Scale up the gameobject over time
	{
		while (transform.localScale.x < scaleUpLimit)  //only run when the x-scale is smaller than limit
		{
			// Grows 0.1 per frame, so going from 0.5 to 2.0 takes 15 frames.
			transform.localScale += Vector3.one * 0.1f;
			yield return null;
		}
	}
}
