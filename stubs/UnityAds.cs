// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): Advertisement, ShowOptions and
// ShowResult. Supported always; ready once initialised. Show prints "ad ZONE" ("ad default" for a
// null zone), is showing for two frames and then reports the result to the callback:
// Finished, or Failed if nothing was initialised. A test may set Advertisement.NextResult to make
// the next shown ad end Skipped or Failed; it goes back to Finished after that ad. As on Android,
// where the ad plays in its own activity, the game is sent OnApplicationPause(true) on the frame
// after Show and OnApplicationPause(false) when the ad closes, just before the callback.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // For tests only: the result of the next ad shown.
        public static ShowResult NextResult = ShowResult.Finished;

        static bool initialized;
        static bool showing;
        static AdvertisementRunner runner;

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isShowing
        {
            get { return showing; }
        }

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
        }

        public static bool isReady()
        {
            return isReady(null);
        }

        public static bool isReady(string zoneId)
        {
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("ad " + (zoneId ?? "default"));
            ShowResult result = initialized ? NextResult : ShowResult.Failed;
            NextResult = ShowResult.Finished;
            showing = true;
            if (runner == null)
            {
                var go = new GameObject("UnityAds");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<AdvertisementRunner>();
            }
            runner.StartCoroutine(Finish(result, options));
        }

        static IEnumerator Finish(ShowResult result, ShowOptions options)
        {
            yield return null;
            ApplicationPause(true);
            yield return null;
            showing = false;
            ApplicationPause(false);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }

        // OnApplicationPause to every active object, as the player sends it when its activity pauses or resumes.
        static void ApplicationPause(bool paused)
        {
            foreach (GameObject g in Engine.ActiveObjects())
                g.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The hidden object that carries the ads' coroutines across frames and scene loads.
    internal class AdvertisementRunner : MonoBehaviour
    {
    }
}
