// Stands in for the OpenIAB billing plug-in (OnePF). The store answers unpaid: every purchase fails
// unless a test has called ConfirmNextPurchase (internal: only the tests' assembly can call it).
// Prices is the store's price list (sku -> price text); a sku without a price has no details.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace OnePF
{
	public class SkuDetails
	{
		public string Sku;
		public string Price;
	}

	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();

		internal void Add(SkuDetails sku)
		{
			details[sku.Sku] = sku;
		}

		public SkuDetails GetSkuDetails(string sku)
		{
			SkuDetails found;
			return details.TryGetValue(sku, out found) ? found : null;
		}
	}

	public static class OpenIABEventManager
	{
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		internal static void QueryInventorySucceeded(Inventory inventory)
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(inventory);
			}
		}

		internal static void PurchaseSucceeded(Purchase purchase)
		{
			if (purchaseSucceededEvent != null)
			{
				purchaseSucceededEvent(purchase);
			}
		}

		internal static void PurchaseFailed(string message)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent(message);
			}
		}
	}

	public static class OpenIAB
	{
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
		static bool confirmNext;

		internal static void ConfirmNextPurchase()
		{
			confirmNext = true;
		}

		public static void queryInventory(string[] skus)
		{
			Inventory inventory = new Inventory();
			foreach (string sku in skus)
			{
				string price;
				if (Prices.TryGetValue(sku, out price))
				{
					inventory.Add(new SkuDetails { Sku = sku, Price = price });
				}
			}
			// The event fires before queryInventory returns, unlike the real plug-in, which
			// reports the inventory later, once the native store answers.
			OpenIABEventManager.QueryInventorySucceeded(inventory);
		}

		public static void purchaseProduct(string sku)
		{
			bool paid = confirmNext;
			confirmNext = false;
			Console.WriteLine("Billing: purchase of " + sku + (paid ? " confirmed" : " not paid"));
			if (paid)
			{
				// The purchase result also arrives inside purchaseProduct, not after a store
				// purchase screen as with the real plug-in.
				OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
			}
			else
			{
				OpenIABEventManager.PurchaseFailed("payment not made");
			}
		}
	}
}
