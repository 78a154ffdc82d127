/*
 * Shows Unity Ads and rewards the player when an ad is finished. Awake starts the ad service with
 * the serialized game ID, and ShowAd plays a zone once it is ready. The result callback adds 10
 * coins to the saved balance and tells the free-coin GUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public GameObject guiFreeCoinObj;

    [SerializeField]
    string gameID = "YOUR_UNITY_ADS_GAME_ID";

    void Awake()
    {
        Advertisement.Initialize (gameID, false);
    }

    public void ShowAd(string zone = "")
    {
        // An empty zone becomes null, so the service uses its default zone. When the zone isn't
        // ready, the call does nothing.
        if (zone == "")
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        if (Advertisement.isReady(zone))
        {
            Advertisement.Show (zone, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                ES2.Save(ES2.Load<int>("_currentCoin") + 10, "_currentCoin");
                guiFreeCoinObj.GetComponent<GuiFreeCoin>().getFreeCoins();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
        }
    }

    private IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        // Freezes game time until the ad stops showing, then restores the previous time scale.
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }


}
