// Stands in for the Unibill billing plug-in (Unibiller, PurchasableItem, PurchaseEvent). There is
// no store here: every purchase the game starts fails unpaid. Only CompletePurchase, which nothing
// in the game calls, completes one (for tests); it credits the item's coins as the store would.
using UnityEngine;
using System;
using System.Collections.Generic;

public class PurchasableItem
{
	public string Id;
	public string name;
	// Coins ("Coins" currency) the item credits.
	public decimal coins;

	public PurchasableItem (string _id, string _name, decimal _coins)
	{
		Id = _id;
		name = _name;
		coins = _coins;
	}

	public override string ToString ()
	{
		return Id;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem;
	public string Receipt;

	public PurchaseEvent (PurchasableItem _purchasedItem, string _receipt)
	{
		PurchasedItem = _purchasedItem;
		Receipt = _receipt;
	}
}

public static class Unibiller
{
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	// The shop's coin packs; their ids are the shop's "pack" button names.
	public static PurchasableItem[] AllPurchasableItems = {
		new PurchasableItem ("pack1", "CoinsPack1", 500),
		new PurchasableItem ("pack2", "CoinsPack2", 1500),
		new PurchasableItem ("pack3", "CoinsPack3", 5000)
	};

	private static Dictionary<string, int> purchaseCounts = new Dictionary<string, int> ();
	private static Dictionary<string, decimal> balances = new Dictionary<string, decimal> ();

	// Items given here replace the built-in list.
	public static void Initialise (PurchasableItem[] runtimeItems)
	{
		if (runtimeItems != null)
			AllPurchasableItems = runtimeItems;
	}

	public static void initiatePurchase (PurchasableItem item, string developerPayload)
	{
		Debug.Log ("No store: purchase of " + item.Id + " failed");
		if (onPurchaseFailed != null)
			onPurchaseFailed (item);
	}

	// For tests only: the store reports the item as bought and paid.
	public static void CompletePurchase (PurchasableItem item)
	{
		purchaseCounts [item.Id] = GetPurchaseCount (item) + 1;
		balances ["Coins"] = GetCurrencyBalance ("Coins") + item.coins;
		if (onPurchaseCompleteEvent != null)
			onPurchaseCompleteEvent (new PurchaseEvent (item, "receipt-" + item.Id + "-" + purchaseCounts [item.Id]));
	}

	public static int GetPurchaseCount (PurchasableItem item)
	{
		int count;
		return purchaseCounts.TryGetValue (item.Id, out count) ? count : 0;
	}

	public static decimal GetCurrencyBalance (string currencyId)
	{
		decimal balance;
		return balances.TryGetValue (currencyId, out balance) ? balance : 0m;
	}

	public static void DebitBalance (string currencyId, decimal amount)
	{
		balances [currencyId] = GetCurrencyBalance (currencyId) - amount;
	}
}
