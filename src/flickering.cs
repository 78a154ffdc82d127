/*
 * Flickers a Light around its starting intensity by up to one fifth of it, so a base of 2 varies
 * between 1.6 and 2.4.
 */
using UnityEngine;

public class flickering : MonoBehaviour {

	float intensity,t;

	void Start () {
		intensity =  GetComponent<Light>().intensity;
		
	}

	void Update () {
		t += Time.deltaTime;
		// The inner sine makes the outer sine's rate wander between 0 and 10 radians per second,
		// which gives the flicker its uneven rhythm.
		GetComponent<Light>().intensity = intensity+Mathf.Sin(t*(1-Mathf.Sin(t*25))*5)*intensity/5;
	}
}
