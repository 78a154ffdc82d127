/*
 * When enabled, forces a garbage collection and then loads scene Stage_0.
 */
using UnityEngine;

public class WorldMap : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}


    void OnEnable()
    {
        System.GC.Collect();

        Application.LoadLevel("Stage_0") ;


    }
}
