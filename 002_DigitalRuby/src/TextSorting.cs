using UnityEngine;
using UnityEngine.UI;

public class TextSorting : MonoBehaviour
{
    public string SortingLayer;     // public variable to store the name of a layer in the inspector.
    private int LayerOrder;         // integer to store the layer order number.

    //  Use this for initialization
    void Start()
    {
		// Fixed order so the text draws above sprites on the same sorting layer.
		LayerOrder = 35;
                
                                                            // get the text object renderer on screen and apply the variables to the 
        GetComponent<CanvasRenderer>().GetComponent<Renderer>().sortingLayerName = SortingLayer;     // supplied ones above.
        GetComponent<CanvasRenderer>().GetComponent<Renderer>().sortingOrder = LayerOrder;
    }
  
}
