using UnityEngine;

/// <summary>
/// GUI.depth is set only once, in Start, so later changes to guiDepth are not applied.
/// </summary>
public class SetGUITextDepth : MonoBehaviour {

	public int guiDepth = 1;
	
	// Use this for initialization
	void Start () {
		
		  GUI.depth = guiDepth;
	}
}
