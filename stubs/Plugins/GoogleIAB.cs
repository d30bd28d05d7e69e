// Stand-in for the Prime31 Google Play In-App Billing plugin (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo, GoogleIABEventListener). Nothing is ever paid here: billing is
// supported after init, the inventory holds nothing, and every purchase fails. Only a test may
// complete a purchase, with GoogleIAB.TestCompletePurchase. Events fire at once, during the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo { }

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
}

/// <summary>The plugin's listener script; the menu adds it, and it needs to do nothing here.</summary>
public class GoogleIABEventListener : MonoBehaviour { }

public static class GoogleIAB
{
	// purchases completed (by a test) and not consumed yet
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

	public static void unbindService() { }

	/// <summary>Reports the owned purchases (none unless a test completed one) and no sku details.</summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.PurchaseFailed("purchase of " + sku + " not completed: no payment");
	}

	/// <summary>Consumes an owned purchase; a sku that is not owned is ignored.</summary>
	public static void consumeProduct(string sku)
	{
		GooglePurchase p = owned.Find(x => x.productId == sku);
		if (p == null) return;
		owned.Remove(p);
		GoogleIABManager.ConsumePurchaseSucceeded(p);
	}

	/// <summary>For tests only: the purchase of sku goes through, as if the player had paid.</summary>
	public static void TestCompletePurchase(string sku)
	{
		var p = new GooglePurchase { productId = sku };
		owned.Add(p);
		GoogleIABManager.PurchaseSucceeded(p);
	}
}
