using UnityEngine;
using UnityEngine.Advertisements;


public class InitAdsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Initializes ads only when not yet ready and the device supports them.
		if(!Advertisement.isReady()) {								// 준비 완료 상태인지 확인
			if(Advertisement.isSupported) {							// 광고기능이 지원되는 기기인지 확인
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);			// 광고 초기화
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
