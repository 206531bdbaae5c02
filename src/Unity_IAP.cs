/*
 * Sells the values of Store.PurchasableItems through Unity Purchasing, using each enum name as the
 * product id. Start registers every value, coins as consumable and the rest as non-consumable, and
 * initializes with this behaviour as listener. OnInitialized keeps the controller that Buy needs,
 * and each BuyNow method starts one purchase. ProcessPurchase parses the id back to the enum, then
 * hands world 6 to the active MainMenu and anything else to the active Store.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. The products are named after Store.PurchasableItems; a paid one is handed on to
/// the scene's Store, or for world 6 to the scene's MainMenu.
/// </summary>
public class Unity_IAP : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Null until OnInitialized; Buy refuses while it is.
	/// </summary>
	IStoreController controller;

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Enum.GetValues covers every value, so a new PurchasableItems member becomes a product
		// with no other change here.
		foreach (Store.PurchasableItems item in Enum.GetValues(typeof(Store.PurchasableItems)))
		{
			// Coins can be bought again; the packs, world 6 and no ads only once.
			if (item == Store.PurchasableItems.Coins500 || item == Store.PurchasableItems.Coins1000)
				builder.AddProduct(item.ToString(), ProductType.Consumable);
			else
				builder.AddProduct(item.ToString(), ProductType.NonConsumable);
		}
		// Initialization is asynchronous; its result arrives in OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyNow_Coins_500()
	{
		Buy(Store.PurchasableItems.Coins500);
	}

	public void BuyNow_Coins_1000()
	{
		Buy(Store.PurchasableItems.Coins1000);
	}

	public void BuyNow_Super_Pack()
	{
		Buy(Store.PurchasableItems.SuperPack);
	}

	public void BuyNow_Exclusive_Set()
	{
		Buy(Store.PurchasableItems.Exclusive);
	}

	public void BuyNow_World_6()
	{
		Buy(Store.PurchasableItems.Level6Unlock);
	}

	public void BuyNow_No_Ads()
	{
		Buy(Store.PurchasableItems.NoAds);
	}

	void Buy(Store.PurchasableItems item)
	{
		// A purchase asked for before initialization is only logged.
		if (controller == null)
			Debug.Log("Purchase of " + item + " failed: the store is not initialized");
		else
			controller.InitiatePurchase(item.ToString());
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Store initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// The id is the enum name registered in Start, so parsing it restores the item.
		Store.PurchasableItems item = (Store.PurchasableItems)Enum.Parse(typeof(Store.PurchasableItems), e.purchasedProduct.definition.id);
		// FindObjectOfType returns the first active instance, so the handler is the one in the
		// loaded scene.
		if (item == Store.PurchasableItems.Level6Unlock)
			FindObjectOfType<MainMenu>().Level6PurchaseCallback();
		else
			FindObjectOfType<Store>().PurchaseCallBack(item);
		// Complete tells Unity Purchasing the purchase has been handled and need not be delivered
		// again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		// product may be null here, so its id is read only when it is present.
		Debug.Log("Purchase of " + (product == null ? "an unknown product" : product.definition.id) + " failed: " + reason);
	}
}
