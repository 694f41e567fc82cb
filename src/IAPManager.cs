/*
 * Integrates Unity IAP for purchases. Start initializes purchasing once, and OnInitialized stores
 * the store controller and extension provider in static fields. Buy requests go through
 * BuyProductID, which only starts a purchase when both are set and the product is available.
 * ProcessPurchase then matches the product ID and, for the no-ads product, tells GameGlobal to
 * record it. RestorePurchases works only on iOS and macOS and reports its outcome through
 * UI_Dialog alerts.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoSingleton<IAPManager>, IStoreListener
{
	/// <summary>
	/// These fields are static, so they outlive this instance. Start skips re-initialization if
	/// they were already set.
	/// </summary>
	private static IStoreController _storeController;
	private static IExtensionProvider _storeExtensionProvider;

	public static string _productId_NoAds = "noads";
	public static string kProductIDConsumable =  "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";

	private static Action<bool> _callback;

	public void Initialize ()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
		if (_storeController == null)
		{
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing() 
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Only the no-ads product is registered, as non-consumable, and it uses the same store ID
		// on Google Play and the Apple App Store.
		builder.AddProduct(_productId_NoAds, ProductType.NonConsumable, new IDs()
			{
				{ _productId_NoAds, GooglePlay.Name }, { _productId_NoAds, AppleAppStore.Name }
			});

		// Initialization is asynchronous. Until OnInitialized runs, IsInitialized is false and buy
		// and restore requests only log a failure.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return _storeController != null && _storeExtensionProvider != null;
	}

	public void BuyConsumable()
	{
		BuyProductID(kProductIDConsumable);
	}


	public void BuyNonConsumable()
	{
		BuyProductID(kProductIDNonConsumable);
	}

	public void BuyNoAds()
	{
		BuyProductID(_productId_NoAds);
	}

	void BuyProductID(string productId)
	{
		if (IsInitialized ())
		{
			// WithID looks the ID up among the products registered in InitializePurchasing.
			Product product = _storeController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// The result comes back later through ProcessPurchase or OnPurchaseFailed.
				_storeController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restore uses the Apple extension, so every other platform only gets the "not supported"
		// alert.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
			// The result only says whether the restore request succeeded. Each restored product is
			// still delivered through ProcessPurchase.
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

				if(result)
				{
					UI_Dialog.CreateAlert("Successfully restored your purhcase.");
				}
				else
				{
					UI_Dialog.CreateAlert("There are no items to restore your purhcase.");
				}
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			UI_Dialog.CreateAlert("Not supported on this platform.");
		}
	}
	
	//
	// --- IStoreListener
	//
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("Unity IAP OnInitialized()");
		_storeController = controller;
		_storeExtensionProvider = extensions;
	}
	
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// IDs are compared ordinally, so they must match exactly, including case.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else if (String.Equals(args.purchasedProduct.definition.id, _productId_NoAds, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Recording no-ads here is the only effect a purchase has in this method.
			MonoSingleton<GameGlobal>.Instance.SetNoAds();
		}
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Complete tells Unity IAP the purchase is finished and need not be delivered again, so
		// any state change must already have happened above, including for unrecognized IDs.
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// The log shows the store-specific ID, which can differ from the definition ID used
		// everywhere else.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}
}
