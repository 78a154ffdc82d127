/*
 * Puts this object's particle renderer on the sorting layer and order set in the inspector, once
 * at Start.
 */
using UnityEngine;

public class ParticleSorting : MonoBehaviour {
    public string SortingLayer = "Default";
    public int LayerOrder = 35;
    // Use this for initialization
    void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = SortingLayer;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = LayerOrder;
    }
}
