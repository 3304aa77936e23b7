// Stands in for the iOS StoreKit binding that StoreKitProvider reaches: the requests (StoreKitBinding)
// and StoreKitManager, whose events carry the store's answers. Each call logs itself. The store
// answers a product request with no products known, a purchase as unpaid (failed) and a restore as
// finished with nothing bought; any other answer, a paid purchase included, is raised by the host's
// part through the manager's method of the same name.
using System.Collections.Generic;

public class StoreKitProduct
{
	public string productIdentifier;
	public string price;
	public string formattedPrice;
	public string currencySymbol;
}

public static class StoreKitBinding
{
	public static void requestProductData(string[] productIdentifiers)
	{
		SdkCall.Log("StoreKitBinding.requestProductData", (object)productIdentifiers);
		StoreKitManager.productListReceived(new List<StoreKitProduct>());
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		SdkCall.Log("StoreKitBinding.purchaseProduct", productIdentifier, quantity);
		StoreKitManager.purchaseFailed(productIdentifier);
	}

	public static void restoreCompletedTransactions()
	{
		SdkCall.Log("StoreKitBinding.restoreCompletedTransactions");
		StoreKitManager.restoreTransactionsFinished();
	}
}

public static class StoreKitManager
{
	public static event System.Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event System.Action<string> purchaseSuccessfulEvent;
	public static event System.Action<string> purchaseFailedEvent;
	public static event System.Action restoreTransactionsFinishedEvent;
	public static event System.Action<string> restoreTransactionsFailedEvent;

	public static void productListReceived(List<StoreKitProduct> productList) { if (productListReceivedEvent != null) productListReceivedEvent(productList); }
	public static void purchaseSuccessful(string productIdentifier) { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(productIdentifier); }
	public static void purchaseFailed(string productIdentifier) { if (purchaseFailedEvent != null) purchaseFailedEvent(productIdentifier); }
	public static void restoreTransactionsFinished() { if (restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent(); }
	public static void restoreTransactionsFailed(string error) { if (restoreTransactionsFailedEvent != null) restoreTransactionsFailedEvent(error); }
}
