using UnityEngine;

public class KnightsWalkingScript : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {
		// Needs an Animator on this object with a bool parameter walk.
		anim = gameObject.GetComponent<Animator> ();
		anim.SetBool("walk", true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
