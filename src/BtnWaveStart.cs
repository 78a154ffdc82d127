/*
 * Bobs the object up 0.15 units and back down in an endless loop. The loop runs only while the
 * object is enabled: OnEnable starts it and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class BtnWaveStart : MonoBehaviour
{

	float upY, oriY;

	void Start()
	{
		upY = transform.position.y + 0.15f;
		oriY = transform.position.y;

	}
	void OnEnable()
	{
		StartCoroutine ("upDownMoving");
	}
	void OnDisable()
	{
		StopCoroutine ("upDownMoving");
	}

	public IEnumerator upDownMoving() 
	{
		while (true) 
		{
			float t = 0f; 
			// The rise takes about 0.5 s because t grows 2 per second. The fall takes about 0.2 s
			// because t grows 5 per second.
			while (t < 1f)
			{
				t += Time.deltaTime * 2f;
				transform.position = new Vector2 (transform.position.x, Mathf.SmoothStep(transform.position.y, upY, t));
				yield return null;
			} 
			t = 0f; 
			while (t < 1f)
			{
				t += Time.deltaTime * 5f;
				transform.position = new Vector2 (transform.position.x, Mathf.SmoothStep(transform.position.y, oriY, t));
				yield return null;
			}
		} 
	}


}
