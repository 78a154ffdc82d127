/*
 * Assigns guiDepth to GUI.depth during every OnGUI pass of this component.
 */
using UnityEngine;

public class SetGUIDepth : MonoBehaviour {

	public int guiDepth = 1;

	void OnGUI(){
		
		  GUI.depth = guiDepth; 
		 
	}

}
