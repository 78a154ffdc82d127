/*
 * Deactivates this component's own GameObject whenever hideCanvas is called.
 */
using UnityEngine;

public class ShareBonusScript : MonoBehaviour {

	public GameObject socialShareObj;
	
	public void hideCanvas(){
		gameObject.SetActive(false);
	}
	
}
