/*
 * Button handlers that find the AdsTwoCap object and forward ad readiness checks or show requests
 * to its AdsTest.
 */
using UnityEngine;

public class FuncAdsBtn : MonoBehaviour
{
    public void chkReady() {
        GameObject.Find("AdsTwoCap").GetComponent<AdsTest>().isReady();
    }
    public void showAds() {
        GameObject.Find("AdsTwoCap").GetComponent<AdsTest>().ShowAd();
    }

}
