// Stands in for Amazon's in-app purchasing SDK's Unity binding: the requests (AmazonIAP), the items
// and receipts, and AmazonIAPManager, whose events carry the store's answers. Each call logs itself.
// The store answers an item data request with nothing known and a purchase as unpaid (failed); any
// other answer, a paid purchase included, is raised by the host's part through the manager's method
// of the same name.
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		SdkCall.Log("AmazonIAP.initiateItemDataRequest", (object)skus);
		AmazonIAPManager.itemDataRequestFinished(new List<string>(), new List<AmazonItem>());
	}

	public static void initiatePurchaseRequest(string sku)
	{
		SdkCall.Log("AmazonIAP.initiatePurchaseRequest", sku);
		AmazonIAPManager.purchaseFailed(sku);
	}
}

public class AmazonItem
{
	public string sku;
	public string price;
}

public class AmazonReceipt
{
	public string sku;
}

public class AmazonIAPManager : MonoBehaviour
{
	public static event System.Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event System.Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event System.Action<string> purchaseFailedEvent;
	public static event System.Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event System.Action purchaseUpdatesRequestFailedEvent;

	public static void itemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> items) { if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(unavailableSkus, items); }
	public static void purchaseSuccessful(AmazonReceipt receipt) { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(receipt); }
	public static void purchaseFailed(string sku) { if (purchaseFailedEvent != null) purchaseFailedEvent(sku); }
	public static void purchaseUpdatesRequestSuccessful(List<string> revokedSkus, List<AmazonReceipt> receipts) { if (purchaseUpdatesRequestSuccessfulEvent != null) purchaseUpdatesRequestSuccessfulEvent(revokedSkus, receipts); }
	public static void purchaseUpdatesRequestFailed() { if (purchaseUpdatesRequestFailedEvent != null) purchaseUpdatesRequestFailedEvent(); }
}
