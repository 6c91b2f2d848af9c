// Stand-ins for the store billing plug-ins (IAP, GoogleIAB, GoogleIABEventListener, GooglePurchase): there is no
// store, so every purchase answers unpaid, unless a test's own call sets testPurchasesSucceed.
using System;
using System.Collections.Generic;

public class IAPProduct
{
	public string productId;
}

public class GooglePurchase
{
	public string productId;
}

public static class IAP
{
	/// <summary>Set only by a test's own call: purchases then go through.</summary>
	public static bool testPurchasesSucceed;

	/// <summary>Purchases not yet consumed; the store stand-in never leaves one behind.</summary>
	public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completion)
	{
		Console.WriteLine("IAP.purchaseConsumableProduct: " + productId + (testPurchasesSucceed ? " (paid)" : " (unpaid)"));
		completion(testPurchasesSucceed, testPurchasesSucceed ? null : "unpaid");
	}

	public static void ClearPurchaseCompletionAction()
	{
	}

	/// <summary>No store to ask: the product list is empty.</summary>
	public static void requestProductData(string[] iosProductIds, string[] androidProductIds, Action<List<IAPProduct>> completion)
	{
		completion(new List<IAPProduct>());
	}
}

public static class GoogleIABEventListener
{
	public static Action consumePurchaseSucceededEventCallBack;
}

public static class GoogleIAB
{
	public static void consumeProduct(string productId)
	{
		if (IAP.androidPurchasedItems.RemoveAll(p => p.productId == productId) > 0 && GoogleIABEventListener.consumePurchaseSucceededEventCallBack != null)
		{
			GoogleIABEventListener.consumePurchaseSucceededEventCallBack();
		}
	}
}
