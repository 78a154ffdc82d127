/*
 * Elevator only holds a public integer direction, defaulting to 1.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {
	public int direction = 1;
	
	void Start () {
	}
}
