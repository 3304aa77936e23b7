// Stands in for the Google Play in-app billing plugin for Android. Each call logs itself. The store
// answers a purchase unpaid: as the native side does, it sends "purchaseFailed" with the product id
// to the object named at init. Any other answer (inventory, a paid purchase, a restore) is a message
// that the host's part sends to that object (the messages AndroidIABProvider takes).
using System.Linq;
using UnityEngine;

public static class GoogleIAB
{
	static string listener;

	public static void init(string publicKey, string listenerName) { SdkCall.Log("GoogleIAB.init", publicKey, listenerName); listener = listenerName; }
	public static void queryInventory(string[] skus) { SdkCall.Log("GoogleIAB.queryInventory", (object)skus); }
	public static void restoreTransactions() { SdkCall.Log("GoogleIAB.restoreTransactions"); }

	public static void purchaseProduct(string sku)
	{
		SdkCall.Log("GoogleIAB.purchaseProduct", sku);
		var target = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(go => go.name == listener);
		if (target != null) target.SendMessage("purchaseFailed", sku);
	}
}
