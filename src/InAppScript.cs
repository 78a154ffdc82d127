/*
 * Registers six gem packs with the Android billing manager and carries each purchase through to a
 * gem grant. init adds the SKUs, hooks the purchase, consume and setup events, then loads the
 * store. Once setup succeeds, product details are requested, and isInited turns true when they
 * arrive. A successful purchase is consumed at once, and only a successful consume adds that
 * pack's gems to the saved _currentGem total and refreshes the coin shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppScript : MonoBehaviour {

	// In-App Purchase Item
	public const string SMALL_PACK1 = "gemproc01";			// In-App Purchase Item 1
	public const string SMALL_PACK2 = "gemproc02";			// In-App Purchase Item 2
	public const string SMALL_PACK3 = "gemproc03";			// In-App Purchase Item 3
	public const string SMALL_PACK4 = "gemproc04";			// In-App Purchase Item 4
	public const string SMALL_PACK5 = "gemproc05";			// In-App Purchase Item 5
	public const string SMALL_PACK6 = "gemproc06";			// In-App Purchase Item 6

	// ~ In-App Purchase

	static bool _isInited = false;

	static Dictionary<string, int> productFlags;
	static Dictionary<string, int> productGems;

	void Awake() {
		// Keeps this object across scene loads; the billing handlers it sets up through init are
		// static.
		DontDestroyOnLoad(gameObject);
		init ();
	}

	static bool ListnersAdded = false;

	// In-App Purchase Eventlistener ================================================================
	public static void init() {
		Debug.Log("초기화실행");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK1);		// In-App Purchase Item 1
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK2);		// In-App Purchase Item 2
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK3);		// In-App Purchase Item 3
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK4);		// In-App Purchase Item 4
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK5);		// In-App Purchase Item 5
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(SMALL_PACK6);		// In-App Purchase Item 6

		// Each init call adds one more subscription per event, so a handler runs once for every
		// init call made.
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		// Starts billing setup; its outcome comes back through ActionBillingSetupFinished to
		// OnBillingConnected.
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
	}

	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
	}

	public static void consume(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU);
	}

	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	/// <summary>
	/// A purchase grants nothing by itself: it asks for the SKU to be consumed, and gems are added
	/// in the consume callback. SKUs outside the six packs are ignored.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		
		switch (purchase.SKU) {
		case SMALL_PACK1: consume(SMALL_PACK1); break;
		case SMALL_PACK2: consume(SMALL_PACK2); break;
		case SMALL_PACK3: consume(SMALL_PACK3); break;
		case SMALL_PACK4: consume(SMALL_PACK4); break;
		case SMALL_PACK5: consume(SMALL_PACK5); break;
		case SMALL_PACK6: consume(SMALL_PACK6); break;
		}
	}
	

	
	/// <summary>
	/// Reads the saved gem total, adds the pack's amount and saves it back; e.g. 50 gems plus
	/// SMALL_PACK2 saves 269. An unknown SKU adds nothing but still refreshes the display.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
		case SMALL_PACK1:
			ES2.Save(ES2.Load<int>("_currentGem") + 104, "_currentGem");
			break;
		case SMALL_PACK2:
			ES2.Save(ES2.Load<int>("_currentGem") + 219, "_currentGem");
			break;
		case SMALL_PACK3:
			ES2.Save(ES2.Load<int>("_currentGem") + 519, "_currentGem");
			break;
		case SMALL_PACK4:
			ES2.Save(ES2.Load<int>("_currentGem") + 1079, "_currentGem");
			break;
		case SMALL_PACK5:
			ES2.Save(ES2.Load<int>("_currentGem") + 1499, "_currentGem");
			break;
		case SMALL_PACK6:
			ES2.Save(ES2.Load<int>("_currentGem") + 2078, "_currentGem");
			break;
		}

		// GameObject.Find only returns active objects, so Canvas_coinShop must be active in the
		// scene when the consume result arrives.
		GameObject.Find("Canvas_coinShop").GetComponent<GuiCoinShop>().updateDisplay(2);
	}
	
	
	private static void OnProductPurchased(BillingResult result) {
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			// On failure, shows a native dialog with the billing response code and message instead
			// of granting anything.
			AndroidMessage.Create("Product Purchase Failed", result.response + " " + result.message);
		}
	}
	
	private static void OnProductConsumed(BillingResult result) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Cousume Failed", result.response + " " + result.message);
		}
	}

	private static void OnBillingConnected(BillingResult result) {
		// Unsubscribes first so this handler runs once per setup; product details are requested
		// only after a successful setup.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		}
	}
	
	private static void OnRetrieveProductsFinised(BillingResult result) {
		// Same one-shot unsubscribe for the product-details result.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if(result.isSuccess) {
			UpdateStoreData();

			// Stays false if setup or product retrieval fails; nothing here retries.
			_isInited = true; //set true when store loaded
		}
	}

	static void UpdateStoreData() {
		// Only logs each loaded product's title; no store data is kept here.
		foreach(GoogleProductTemplate product in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {
			Debug.Log("Loaded product: " + product.title);
		}
	}

}
