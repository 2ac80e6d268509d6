// Stand-in for the Google Play billing plug-in: no store and no payment. Every item is unpaid; only
// a test's own call to markPaid owns one. Each answer comes in a later frame, as the device's does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "purchase " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() { return "sku " + productId; }
}

public class GoogleIAB
{
	internal static HashSet<string> paid = new HashSet<string>();

	internal static void markPaid(string sku) { paid.Add(sku); }

	public static void init(string publicKey) { Engine.Say("Billing: init"); }

	public static void queryInventory(string[] skus)
	{
		Engine.Say("Billing: query " + string.Join(", ", skus));
		List<GooglePurchase> owned = skus.Where(paid.Contains).Select(s => new GooglePurchase { productId = s }).ToList();
		List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s }).ToList();
		Engine.Later(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned, infos));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Engine.Say("Billing: buy " + sku);
		bool isPaid = paid.Contains(sku);
		Engine.Later(() =>
		{
			Engine.Say("Billing: " + sku + (isPaid ? " paid" : " unpaid"));
			if (isPaid) GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
			else GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: " + sku);
		});
	}
}

public class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
}
