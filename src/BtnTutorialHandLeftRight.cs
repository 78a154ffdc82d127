/*
 * Nudges a tutorial hand sideways in a loop while the object is enabled. It eases 0.02 units to
 * the right over about half a second, then back to its start over about a fifth of a second.
 */
using UnityEngine;
using System.Collections;

public class BtnTutorialHandLeftRight : MonoBehaviour
{
	private float upX;
	private float oriX;

	void Start()
	{
		upX = transform.localPosition.x + 0.02f;
		oriX = transform.localPosition.x;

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

				transform.localPosition = new Vector2(Mathf.SmoothStep(transform.localPosition.x, upX, t) , transform.localPosition.y);

				yield return null;
			}

			t = 0 ;

			while(t < 1)
			{
				t += Time.deltaTime * 5;

				transform.localPosition = new Vector2 (Mathf.SmoothStep(transform.localPosition.x, oriX, t) , transform.localPosition.y);

				yield return null;
			}

		}
	}
}
