/*
 * Drives in-app purchases through AmazonIAPManager's static events and records ownership in
 * PlayerPrefs. Initialize must come first: it creates the manager object and subscribes the
 * handlers that OnDestroy removes. InitInapps then requests item data for the mapped SKUs. Its
 * reply fills products and sets initializedSuccesfull, which BuyInapp requires. Purchase results
 * and purchase-update receipts both pass through PurchaseSuccessfull, which marks the key bought
 * under a hashed PlayerPrefs name that IsInappBought reads back.
 */
using UnityEngine;
using System.Collections.Generic;


public class AmazonIAPProvider : MonoBehaviour
{
    #region ProviderEvents
    public event AdActionString PurchaseSucesfullEvent;
    public event AdActionString PurchaseFailEvent;
    

    public event AdAction RestoreInappsSuccessfullEvent;
    public event AdAction RestoreInappsFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction InitInappsSuccessfullEvent;
    #endregion

    /// <summary>
    /// True from BuyInapp until a purchase callback arrives. While this or restoreInProgress is
    /// set, an app pause raises FalseBackFromBackgroundEvent.
    /// </summary>
    internal bool purchaseInProgress = false;
    private bool restoreInProgress = false;

    private bool initializedSuccesfull = false;


    /// <summary>
    /// Maps game-side keys to item data. It stays null until the item-data reply arrives, so prices
    /// read as "0" before then.
    /// </summary>
    private Dictionary<string, AmazonItem> products = null;


	#region ProviderInsideMethods

	void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

	void OnInitInappsSuccessfull(List<string> unavailableSkus, List<AmazonItem> items)
	{

	    Logger.Log("AmazonPluginManager OnInitInappsSuccessfull");
		if(InitInappsSuccessfullEvent!= null)
		{
			InitInappsSuccessfullEvent();
		}

	}

    protected void OnPurchaseSucesfull(string key)
    {
        if (PurchaseSucesfullEvent != null)
        {
            PurchaseSucesfullEvent(key);
        }
    }

    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null)
        {
            PurchaseFailEvent(key);
        }
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null)
        {
            RestoreInappsSuccessfullEvent();
        }
    }

    protected void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null)
        {
            RestoreInappsFailEvent();
        }
    }

    #endregion

    #region InsideMethods

    /// <summary>
    /// The store returns SKUs, so the sku is mapped back to the game key before anything is stored.
    /// An unmapped sku still reports success, but with an empty key and nothing saved.
    /// </summary>
    void PurchaseSuccessfull(AmazonReceipt transaction)
    {
        purchaseInProgress = false;

        string key;
        if (TryGetInappKey(transaction.sku, out key))
        {
            // The key is hashed before it is used as the PlayerPrefs name; IsInappBought hashes
            // the same key, so both must go through FastHash the same way.
            PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
            OnPurchaseSucesfull(key);
        }
        else
        {
            OnPurchaseSucesfull(string.Empty);
        }
    }

    void PurchaseFail(string inapp)
    {
        purchaseInProgress = false;
        string key;
        if (!TryGetInappKey(inapp, out key))
        {
            key = string.Empty;
        }
        OnPurchaseFail(key);
    }

    void RestoreFail(string info)
    {
        restoreInProgress = false;
        OnRestoreInappsFail();
    }

    void RestoreSuccessfull()
    {
        restoreInProgress = false;
        OnRestoreInappsSuccesssfull();
    }   
    #endregion

    #region ProviderMethods
    public void Initialize(Transform parent)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        purchaseInProgress = false;
        Logger.Log("<<< AmazonIAPProvider Initialize");
        new GameObject("AmazonIAPManager", typeof(AmazonIAPManager));
        
        AmazonIAPManager.purchaseSuccessfulEvent += PurchaseSuccessfull;
        AmazonIAPManager.purchaseFailedEvent += PurchaseFail;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += PurchaseUpdateRequestSuccessfull;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent += PurchaseUpdateRequestFailed;
        AmazonIAPManager.itemDataRequestFinishedEvent += InitSuccessfull;
        // Two handlers share this event: InitSuccessfull builds the product table, then
        // OnInitInappsSuccessfull notifies listeners, in subscription order.
        AmazonIAPManager.itemDataRequestFinishedEvent += OnInitInappsSuccessfull;

    }

    void OnDestroy()
    {
        AmazonIAPManager.purchaseSuccessfulEvent -= PurchaseSuccessfull;
        AmazonIAPManager.purchaseFailedEvent -= PurchaseFail;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= PurchaseUpdateRequestSuccessfull;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= PurchaseUpdateRequestFailed;
        AmazonIAPManager.itemDataRequestFinishedEvent -= InitSuccessfull;
        AmazonIAPManager.itemDataRequestFinishedEvent -= OnInitInappsSuccessfull;
    }

    public void InitSuccessfull(List<string> unavailableSkus, List<AmazonItem> items)
    {
        Logger.Log("AMAZON Init inapps successfull");
        initializedSuccesfull = true;
        products = new Dictionary<string, AmazonItem>();
        foreach (AmazonItem item in items)
        {
            string key;
            if (TryGetInappKey(item.sku, out key))
            {
                products[key] = item;
            }
        }
    }

    /// <summary>
    /// Each returned receipt is replayed as a fresh purchase, so listeners get
    /// PurchaseSucesfullEvent for every owned item.
    /// </summary>
    public void PurchaseUpdateRequestSuccessfull(List<string> revokedSkus, List<AmazonReceipt> receipts)
    {
        Logger.Log("AMAZON PurchaseUpdateRequestSuccessfull");

        foreach (AmazonReceipt receipt in receipts)
        {
            PurchaseSuccessfull(receipt);
            Logger.Log("Repurchasing: " + receipt.sku);
        }
    }

    public void PurchaseUpdateRequestFailed()
    {
        Logger.Log("AMAZON PurchaseUpdateRequestFailed");
    }

    /// <summary>
    /// Every key must resolve. One missing mapping returns before any request is made, so no item
    /// data arrives and BuyInapp stays inert. With keys "coins" and "noads" both mapped, a single
    /// request carries both SKUs.
    /// </summary>
    public void InitInapps(string[] keys)
    {
        string[] inappValues = new string[keys.Length];

        for (int i = 0; i != keys.Length; i++)
        {
            string inapp;
            if (!TryGetInapp(keys[i], out inapp))
            {
                return;
            }

            inappValues[i] = inapp;
        }

        AmazonIAP.initiateItemDataRequest(inappValues);
    }

    /// <summary>
    /// Does nothing, and raises no fail event, if the key is unmapped or item data has not arrived
    /// yet.
    /// </summary>
    public void BuyInapp(string key)
    {
        string inapp;
        if (TryGetInapp(key, out inapp) && initializedSuccesfull)
        {
            purchaseInProgress = true;
            AmazonIAP.initiatePurchaseRequest(inapp);
        }
    }

    /// <summary>
    /// Reads only local state: it returns true once a success handler has stored 1 under the hashed
    /// key, and the default of 0 means not bought.
    /// </summary>
    public bool IsInappBought(string key)
    {
        if(PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void RestoreInapps()
    {
        Logger.Log("RestoreInapp NOT NEEDED ON KINDLE");
    }

    bool TryGetInapp(string key, out string inapp)
    {
        inapp = PluginManager.GetLocalParameter(key);

        if (inapp == null)
        {
            Logger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reverse lookup from a SKU value to its parameter key, used for results coming back from the
    /// store.
    /// </summary>
    bool TryGetInappKey(string inapp, out string key)
    {
        key = PluginManager.GetLocalParameterKey(inapp);

        if (key == null)
        {
            Logger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unknown keys or a missing product table yield "0" with an empty symbol. priceSymbol is empty
    /// on every path, and the store's price string is returned unchanged.
    /// </summary>
    public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        priceSymbol = string.Empty;
        if (products == null || !products.ContainsKey(key))
        {
            return "0";
        }

        priceSymbol = string.Empty;

        if (getFormattedPrice)
        {
            return products[key].price;
        }

        return products[key].price;
    }
    #endregion

    /// <summary>
    /// Only pauses that come while a purchase or restore is pending raise the event.
    /// </summary>
    void OnApplicationPause(bool pause) {
		if(pause) {
			if(purchaseInProgress || restoreInProgress) {
				OnFalseBackFromBackground();

			}

			
		}
	}
}
