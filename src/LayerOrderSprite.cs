/*
 * Moves this sprite onto the FX sorting layer, order 50, at start.
 */
using UnityEngine;

public class LayerOrderSprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sortingLayerName = "FX";
		GetComponent<SpriteRenderer>().sortingOrder = 50;
	}
}
