/*
 * Wraps the Android billing plugin for two consumable products, hearts and diamonds. Start hooks
 * the plugin's purchase, consume and setup events and loads the store. Once setup succeeds,
 * product details are fetched and a product still owned is consumed. A successful purchase only
 * asks for consumption. Only a successful consume adds 100 to the saved heart or diamond count and
 * refreshes the bound text. The handlers are static and reach the UI through Instance, which is
 * set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPurchase : MonoBehaviour 
{
    public const string COINS_ITEM_HEART              = "heart100";
	public const string COINS_ITEM_DIA                = "diamond100";

	public static MainMenuPurchase Instance = null;
	public Text	heartValue;
	public Text	diaValue;

	void Awake()
	{
		Instance = this;
	}

    void Start() {

        //billing support
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        // The setup handler is attached before LoadStore is called, so the setup result is
        // handled.
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
	}

	public void HeartCharge()
	{
		purchase(COINS_ITEM_HEART);	//"heart100"
	}

	public void DiaCharge()
	{
		purchase(COINS_ITEM_DIA);	//"diamond100"
	}

    public static void purchase(string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
    }

    public static void consume(string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU);
    }
	/// <summary>
	/// No reward is given here. The reward comes in the consume callback, so a purchase that is
	/// never consumed adds nothing.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case COINS_ITEM_HEART:
                MainMenuPurchase.consume(COINS_ITEM_HEART);
                break;
            case COINS_ITEM_DIA:
                MainMenuPurchase.consume(COINS_ITEM_DIA);
                break;
        }
    }

	/// <summary>
	/// Adds 100 to the saved count. Hearts default to 10 when unset and diamonds to 0, so an unset
	/// heart count becomes 110. The text is updated only if a field is bound.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case COINS_ITEM_HEART:
				int heartValue2 = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10);
				heartValue2 += 100;
                PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, heartValue2);
				// heartValue is assigned by scene setup, while diaValue is handed over by the
				// stage select screen, so either may be missing.
				if(Instance.heartValue != null)
                	Instance.heartValue.text = heartValue2.ToString();
				break;
			case COINS_ITEM_DIA:
				int diaValue2 = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_DIA, 0);
				diaValue2 += 100;
                PlayerPrefs.SetInt(MainMenuGameManager.SAVE_DIA, diaValue2);
				if(Instance.diaValue != null)
                	Instance.diaValue.text = diaValue2.ToString();
				break;
        }
    }

    /// <summary>
    /// The result is logged after both success and failure.
    /// </summary>
    private static void OnProductPurchased(BillingResult result) {
        if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
            Debug.Log("Product Purchase Failed -" + result.response.ToString() + " " + result.message);
        }
        Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
    }

    private static void OnProductConsumed(BillingResult result) {
        if (result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
        } else {
            Debug.Log("Product Cousume Failed" + result.response.ToString() + " " + result.message);
        }
        Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
    }

    private static void OnBillingConnected(BillingResult result) {


        // Unsubscribes first, so setup is handled only once. Product details are requested only
        // when setup succeeded.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
        }

        Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
        
    }

    private static void OnRetrieveProductsFinised(BillingResult result) {
        // Also removes itself, so a later retrieval would need a new subscription.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

        if (result.isSuccess) {
            UpdateStoreData();
        } else {
            Debug.Log("Connection Responce" + result.response.ToString() + " " + result.message);
        }
    }

    private static void UpdateStoreData() {
	    foreach(GoogleProductTemplate tpl in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + tpl.Title);
        }

		// Consumes at most one leftover product per call and checks hearts first. If both are
		// owned, only the heart product is consumed here.
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(MainMenuPurchase.COINS_ITEM_HEART)) {
            MainMenuPurchase.consume(MainMenuPurchase.COINS_ITEM_HEART);
			
		} else if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(MainMenuPurchase.COINS_ITEM_DIA)) {
			MainMenuPurchase.consume(MainMenuPurchase.COINS_ITEM_DIA);
		}
    }
}
