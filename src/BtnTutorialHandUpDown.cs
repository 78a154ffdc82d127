/*
 * Bobs a tutorial hand vertically in a loop while the object is enabled. It eases 0.02 units up
 * over about half a second, then back to its start over about a fifth of a second.
 */
using UnityEngine;
using System.Collections;

public class BtnTutorialHandUpDown : MonoBehaviour
{
	private float upY;
	private float oriY;

	void Start()
	{
		upY = transform.localPosition.y + 0.02f;
		oriY = transform.localPosition.y;

	}

	void OnEnable()
	{
		// Started and stopped by name, so disabling the object halts the loop.
		StartCoroutine ("upDownMoving");
	}

	void OnDisable()
	{
		StopCoroutine ("upDownMoving");
	}

	public IEnumerator upDownMoving()
	{
		while(true)
		{
			float t = 0 ;

			while(t < 1)
			{
				t += Time.deltaTime * 2;

				transform.localPosition = new Vector2( transform.localPosition.x, Mathf.SmoothStep (transform.localPosition.y, upY , t));

				yield return null;
			}

			t = 0 ;

			while(t < 1)
			{
				t += Time.deltaTime * 5;

				transform.localPosition = new Vector2( transform.localPosition.x, Mathf.SmoothStep(transform.localPosition.y, oriY, t) );

				yield return null;
			}

		}
	}
}
