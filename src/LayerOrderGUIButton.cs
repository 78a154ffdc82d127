using UnityEngine;

public class LayerOrderGUIButton : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
}
