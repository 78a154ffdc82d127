using UnityEngine;

public class StateText : MonoBehaviour {

	void OnEnable()  //스크립트(오브젝트) 활성화
	{
		// The object hides itself 2 seconds after each enable.
		Invoke("Destroy", 2f);
    }


    void Destroy() //setActive(false)
	{
		gameObject.SetActive(false);
	}


    void OnDisable()  //스크립트(오브젝트) 비활성화.
	{
		// Cancels the pending hide so a later enable starts a fresh 2-second timer.
		CancelInvoke();//함수 취소
	}
}
