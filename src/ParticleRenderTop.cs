using UnityEngine;

public class ParticleRenderTop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Set once at start so these particles draw on the Foreground sorting layer.
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
}
