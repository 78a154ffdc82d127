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
                
        // A UI text has a CanvasRenderer but no Renderer: it gets a canvas of its own, whose sorting
        // overrides its parent's, and the variables supplied above are applied to it.
        Canvas canvas = GetComponent<Canvas>();
        if (canvas == null) canvas = gameObject.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerName = SortingLayer;
        canvas.sortingOrder = LayerOrder;
    }
  
}
