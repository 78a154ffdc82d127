// Stand-in for the Android Native plug-in, as far as the game's scripts call it:
// - billing (SA_Singleton<AndroidInAppPurchaseManager>, BillingResult, GooglePurchaseTemplate,
//   GoogleProductTemplate, the inventory): the store connects and lists every added product (title =
//   its id, no price); every purchase answers unpaid, printed "purchase SKU: unpaid". A test may set
//   AndroidInAppPurchaseManager.PayNextPurchase to make the next purchase paid ("purchase SKU: paid");
//   a paid product can then be consumed once ("consume SKU").
// - pop-ups: AndroidMessage, AN_PoupsProxy and AndroidRateUsPopUp print "popup TITLE: MESSAGE". The
//   rate-us pop-up answers REMIND, printed "popup TITLE -> REMIND"; a test may set
//   AndroidRateUsPopUp.NextResult to make the next one answer otherwise.
// - the rating page (AndroidNativeUtility) opens its URL through Application.OpenURL; the share
//   intent (AndroidSocialGate) prints "share TITLE: MESSAGE" (plus "(via PACKAGE)" for one app).
// - the Play-service connection: PlayServiceConnection, a component that receives the
//   ConnectToPlaySertivce message, prints "play services connect" and answers PlayerConnectd to its
//   object.
// The plug-in's answers (billing results, the rate-us result) come on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }

    public static T Instance
    {
        get { return instance; }
    }
}

public class AndroidInAppPurchaseManager
{
    // For tests only: the next purchase is paid.
    public static bool PayNextPurchase;

    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public AndroidInventory inventory = new AndroidInventory();

    readonly List<string> paid = new List<string>();

    public void AddProduct(string SKU)
    {
        inventory.Add(SKU);
    }

    public void LoadStore()
    {
        AndroidNativeRunner.NextFrame(delegate
        {
            if (ActionBillingSetupFinished != null)
                ActionBillingSetupFinished(new BillingResult(0, "Setup successful.", null));
        });
    }

    public void RetrieveProducDetails()
    {
        AndroidNativeRunner.NextFrame(delegate
        {
            if (ActionRetrieveProducsFinished != null)
                ActionRetrieveProducsFinished(new BillingResult(0, "Products retrieved.", null));
        });
    }

    public void Purchase(string SKU)
    {
        bool pay = PayNextPurchase;
        PayNextPurchase = false;
        AndroidNativeRunner.NextFrame(delegate
        {
            BillingResult result;
            if (pay)
            {
                Debug.Log("purchase " + SKU + ": paid");
                paid.Add(SKU);
                result = new BillingResult(0, "OK", new GooglePurchaseTemplate(SKU));
            }
            else
            {
                Debug.Log("purchase " + SKU + ": unpaid");
                result = new BillingResult(1, "unpaid", new GooglePurchaseTemplate(SKU));
            }
            if (ActionProductPurchased != null)
                ActionProductPurchased(result);
        });
    }

    public void Consume(string SKU)
    {
        AndroidNativeRunner.NextFrame(delegate
        {
            BillingResult result;
            if (paid.Remove(SKU))
            {
                Debug.Log("consume " + SKU);
                result = new BillingResult(0, "OK", new GooglePurchaseTemplate(SKU));
            }
            else
            {
                Debug.Log("consume " + SKU + ": not owned");
                result = new BillingResult(8, "not owned", new GooglePurchaseTemplate(SKU));
            }
            if (ActionProductConsumed != null)
                ActionProductConsumed(result);
        });
    }
}

public class AndroidInventory
{
    readonly Dictionary<string, GoogleProductTemplate> byId = new Dictionary<string, GoogleProductTemplate>();

    public List<GoogleProductTemplate> products
    {
        get { return new List<GoogleProductTemplate>(byId.Values); }
    }

    // The product added under that id, or null.
    public GoogleProductTemplate GetProductDetails(string SKU)
    {
        GoogleProductTemplate product;
        byId.TryGetValue(SKU, out product);
        return product;
    }

    internal void Add(string SKU)
    {
        if (!byId.ContainsKey(SKU))
            byId[SKU] = new GoogleProductTemplate(SKU, "");
    }
}

public class GoogleProductTemplate
{
    public string title;
    public string price;

    public GoogleProductTemplate(string title, string price)
    {
        this.title = title;
        this.price = price;
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;

    public GooglePurchaseTemplate(string SKU)
    {
        this.SKU = SKU;
    }
}

public class BillingResult
{
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
    }

    public bool isSuccess
    {
        get { return response == 0; }
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log("popup " + title + ": " + message);
        return new AndroidMessage();
    }
}

public static class AN_PoupsProxy
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("popup " + title + ": " + message);
    }
}

public class AndroidRateUsPopUp
{
    // For tests only: the answer of the next rate-us pop-up.
    public static AndroidDialogResult NextResult = AndroidDialogResult.REMIND;

    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Debug.Log("popup " + title + ": " + message);
        AndroidDialogResult result = NextResult;
        NextResult = AndroidDialogResult.REMIND;
        var popUp = new AndroidRateUsPopUp();
        AndroidNativeRunner.NextFrame(delegate
        {
            Debug.Log("popup " + title + " -> " + result);
            if (popUp.ActionComplete != null)
                popUp.ActionComplete(result);
        });
        return popUp;
    }
}

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url)
    {
        Application.OpenURL(url);
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        string via = string.IsNullOrEmpty(packageNamePattern) ? "" : " (via " + packageNamePattern + ")";
        Debug.Log("share " + caption + ": " + message + via);
    }
}

// Receives JSUseExample's ConnectToPlaySertivce message (SendMessage) on the same object and
// answers with PlayerConnectd.
public class PlayServiceConnection : MonoBehaviour
{
    void ConnectToPlaySertivce()
    {
        Debug.Log("play services connect");
        gameObject.SendMessage("PlayerConnectd");
    }
}

// The hidden object that carries the plug-in's answers to the next frame, across scene loads.
internal class AndroidNativeRunner : MonoBehaviour
{
    static AndroidNativeRunner runner;

    internal static void NextFrame(Action action)
    {
        if (runner == null)
        {
            var go = new GameObject("AndroidNative");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<AndroidNativeRunner>();
        }
        runner.StartCoroutine(After(action));
    }

    static IEnumerator After(Action action)
    {
        yield return null;
        action();
    }
}
