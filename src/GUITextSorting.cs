/*
 * At start, places this object's particle renderer on the sorting layer named in SortingLayer, at
 * a fixed order of 35.
 */
using UnityEngine;

public class GUITextSorting : MonoBehaviour
{
    public string SortingLayer;
    private int LayerOrder;
	// Use this for initialization
	void Start () 
    {
        LayerOrder = 35;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = SortingLayer;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = LayerOrder ; 
	}
}
