/*
 * Runs iOS in-app purchases through the StoreKit plugin, translating between the game's own keys
 * and the store product ids held in PluginManager's local parameters. Initialize must be called
 * first to hook the plugin's static events. InitInapps then requests product data, and BuyInapp
 * and RestoreInapps start store operations. The hooked handlers clear the in-progress flags,
 * record purchases in PlayerPrefs, and raise this class's events with keys, not product ids.
 */
#region

using UnityEngine;
using System.Collections.Generic;

#endregion

public class StoreKitProvider : MonoBehaviour
{
    public event AdActionString PurchaseSucesfullEvent;
    public event AdActionString PurchaseFailEvent;
    public event AdAction RestoreInappsSuccessfullEvent;
    public event AdAction RestoreInappsFailEvent;
    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction InitInappsSuccessfullEvent;

    void OnInitInappsSuccessfull()
    {
        if (InitInappsSuccessfullEvent != null)
            InitInappsSuccessfullEvent();
    }

    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
    }

    protected void OnPurchaseSucesfull(string key)
    {
        if (PurchaseSucesfullEvent != null)
            PurchaseSucesfullEvent(key);
    }

    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null)
            PurchaseFailEvent(key);
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null)
            RestoreInappsSuccessfullEvent();
    }

    protected void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null)
            RestoreInappsFailEvent();
    }

   

    /// <summary>
    /// Each is set when a purchase or restore starts and cleared by its result handler;
    /// OnApplicationPause reads them.
    /// </summary>
    private bool purchaseInProgress = false;
    private bool restoreInProgress = false;
    /// <summary>
    /// Null until the first product list arrives, so GetInappPrice returns empty strings before
    /// then.
    /// </summary>
    private Dictionary<string, StoreKitProduct> products = null;
   
    void PurchaseFail(string inapp)
    {
        purchaseInProgress = false;
        string key;
        if (TryGetInappKey(inapp, out key))
        {
            OnPurchaseFail(key);
        }
        else
        {
            // A product id with no matching key still raises the failure event, with an empty key.
            OnPurchaseFail(string.Empty);
        }
    }

    /// <summary>
    /// A paid purchase is kept in PlayerPrefs under the hashed key, where IsInappBought reads it.
    /// </summary>
    void PurchaseSuccessfull(string inapp)
    {
        purchaseInProgress = false;
        string key;
        // A product id with no matching key raises the success event with an empty key and stores
        // nothing.
        if (!TryGetInappKey(inapp, out key))
        {
            key = string.Empty;
        }
        else
        {
            PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
        }
        OnPurchaseSucesfull(key);
    }

    /// <summary>
    /// Keeps the store's products by key, where GetInappPrice reads them.
    /// </summary>
    void ProductListReceived(List<StoreKitProduct> productList)
    {
        // Each list replaces the earlier one. Products whose id has no key are dropped, and a
        // repeated key keeps the last product.
        products = new Dictionary<string, StoreKitProduct>();
        foreach (StoreKitProduct product in productList)
        {
            string key;
            if (TryGetInappKey(product.productIdentifier, out key))
            {
                products[key] = product;
            }
        }
        // Raised even when the list is empty or no product matched a key.
        OnInitInappsSuccessfull();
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

    public void Initialize(Transform parent)
    {
        if (parent != null)
        {
            transform.parent = parent;
        }
        this.purchaseInProgress = false;
        // These are static events, so each call adds another subscription. Calling Initialize
        // twice makes every handler, and every event it raises, run twice.
        StoreKitManager.productListReceivedEvent += ProductListReceived;
        StoreKitManager.purchaseSuccessfulEvent += PurchaseSuccessfull;
        StoreKitManager.purchaseFailedEvent += PurchaseFail;
        StoreKitManager.restoreTransactionsFinishedEvent += RestoreSuccessfull;
        StoreKitManager.restoreTransactionsFailedEvent += RestoreFail;
    }

    public void Initialize()
    {
        Initialize(null);
    }

    public void InitInapps(string[] keys)
    {
        string[] inapps = new string[keys.Length];
        for (int i = 0; i != keys.Length; ++i)
        {
            string inapp;
            // One unknown key aborts the whole request: with keys a, b and c and no product id for
            // b, no product data is requested at all.
            if (!TryGetInapp(keys[i], out inapp))
            {
                return;
            }
            inapps[i] = inapp;
        }
        StoreKitBinding.requestProductData(inapps);
    }

    public void BuyInapp(string key)
    {
        string inapp;
        // An unknown key starts nothing and raises no event.
        if (TryGetInapp(key, out inapp))
        {
            purchaseInProgress = true;
            StoreKitBinding.purchaseProduct(inapp, 1);
        }        
    }

    public bool IsInappBought(string key)
    {
        // Any positive value under the hashed key counts as bought; a key never bought reads the
        // default 0.
        if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0 )
        {
            return true;
        }
        return false;
    }

    

    public void RestoreInapps()
    {
        restoreInProgress = true;
        StoreKitBinding.restoreCompletedTransactions();
    }

    bool TryGetInapp(string key, out string inapp)
    {
        // Only a null result counts as a missing product id.
        inapp = PluginManager.GetLocalParameter(key);
        if (inapp == null)
        {
            Logger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }
        return true;
    }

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

    public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        priceSymbol = string.Empty;
        if (products == null || !products.ContainsKey(key))
        {
            return string.Empty;
        }

        // The currency symbol is filled in for both the formatted and the plain price.
        priceSymbol = products[key].currencySymbol;

        if (getFormattedPrice)
        {
            return products[key].formattedPrice;
        }

        return products[key].price;
    }
   
    public void DisplayAppInStore(string appId)
    {
    }

    void OnApplicationPause(bool pause)
    {
        // Unity passes true when the app is paused or sent to the background. If a purchase or
        // restore is still waiting for its result, the back-from-background event fires.
        if (pause)
        {
            if (purchaseInProgress || restoreInProgress)
            {
                OnFalseBackFromBackground();
            }
        }
    }
}
