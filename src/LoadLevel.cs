using UnityEngine;

public class LoadLevel : MonoBehaviour {



	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	

		// Any key or mouse button pressed this frame moves on to the Loading scene.
		if(Input.anyKeyDown){
			Application.LoadLevel("Loading");
		}
	}

	
      

}
