using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Google Play in-app billing on Android. Inapp names are looked up in the local parameters for
/// their product ids, and a bought inapp is kept in PlayerPrefs under its name's hash. The store's
/// answers come back as messages to this object: the inventory as one line per product
/// ("productId;price;currencySymbol;formattedPrice"), a purchase's product id, the restored product
/// ids separated by commas.
/// </summary>
public class AndroidIABProvider : MonoBehaviour
{
	public event AdActionString PurchaseSucesfullEvent;
	public event AdActionString PurchaseFailEvent;
	public event AdAction RestoreInappsSuccessfullEvent;
	public event AdAction RestoreInappsFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction InitInappsSuccessfullEvent;

	internal bool purchaseInProgress;
	bool restoreInProgress;
	readonly Dictionary<string, string[]> products = new Dictionary<string, string[]>();

	void OnPurchaseSucesfull(string key)
	{
		if(PurchaseSucesfullEvent != null)
		{
			PurchaseSucesfullEvent(key);
		}
	}

	void OnPurchaseFail(string key)
	{
		if(PurchaseFailEvent != null)
		{
			PurchaseFailEvent(key);
		}
	}

	void OnRestoreInappsSuccesssfull()
	{
		if(RestoreInappsSuccessfullEvent != null)
		{
			RestoreInappsSuccessfullEvent();
		}
	}

	void OnRestoreInappsFail()
	{
		if(RestoreInappsFailEvent != null)
		{
			RestoreInappsFailEvent();
		}
	}

	void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	void OnInitInappsSuccessfull()
	{
		if(InitInappsSuccessfullEvent != null)
		{
			InitInappsSuccessfullEvent();
		}
	}

	/// <summary>
	/// ids[0] is the game's public key for Google Play.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if(parent != null)
		{
			transform.parent = parent;
		}
		GoogleIAB.init(ids[0], name);
	}

	public void InitInapps(string[] keys)
	{
		string[] skus = new string[keys.Length];
		for(int i = 0; i != keys.Length; i++)
		{
			if(!PluginManager.TryGetLocalParameter(keys[i], out skus[i]))
			{
				return;
			}
		}
		GoogleIAB.queryInventory(skus);
	}

	public void BuyInapp(string key)
	{
		string sku;
		if(PluginManager.TryGetLocalParameter(key, out sku))
		{
			purchaseInProgress = true;
			GoogleIAB.purchaseProduct(sku);
		}
	}

	public bool IsInappBought(string key)
	{
		return PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0;
	}

	public void RestoreInapps()
	{
		restoreInProgress = true;
		GoogleIAB.restoreTransactions();
	}

	/// <summary>
	/// "0" with no symbol until the inventory has brought the product's price.
	/// </summary>
	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		string sku = PluginManager.GetLocalParameter(key);
		string[] product;
		priceSymbol = string.Empty;
		if(sku == null || !products.TryGetValue(sku, out product))
		{
			return "0";
		}
		priceSymbol = product[2];
		return getFormattedPrice ? product[3] : product[1];
	}

	#region messages from the store
	void queryInventorySucceeded(string inventory)
	{
		foreach(string line in inventory.Split('\n'))
		{
			string[] product = line.Split(';');
			if(product.Length == 4)
			{
				products[product[0]] = product;
			}
		}
		OnInitInappsSuccessfull();
	}

	void purchaseSucceeded(string sku)
	{
		purchaseInProgress = false;
		OnPurchaseSucesfull(MarkBought(sku));
	}

	void purchaseFailed(string sku)
	{
		purchaseInProgress = false;
		OnPurchaseFail(PluginManager.GetLocalParameterKey(sku) ?? sku);
	}

	void restoreSucceeded(string skus)
	{
		restoreInProgress = false;
		foreach(string sku in skus.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			MarkBought(sku);
		}
		OnRestoreInappsSuccesssfull();
	}

	void restoreFailed(string error)
	{
		restoreInProgress = false;
		OnRestoreInappsFail();
	}
	#endregion

	/// <summary>
	/// Returns the inapp's name, or string.Empty for a product the local parameters do not name.
	/// </summary>
	string MarkBought(string sku)
	{
		string key = PluginManager.GetLocalParameterKey(sku);
		if(key == null)
		{
			Logger.Log("Plugin Manager dont have inapp =" + sku + " in file with local parameters, please add this tag to local parameters file");
			return string.Empty;
		}
		PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
		return key;
	}

	void OnApplicationPause(bool pause)
	{
		if(pause && (purchaseInProgress || restoreInProgress))
		{
			OnFalseBackFromBackground();
		}
	}
}
