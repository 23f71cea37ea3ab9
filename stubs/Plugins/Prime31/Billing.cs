// Stand-in for Prime31's in-app billing plug-ins (IAP combo, GoogleIAB, AmazonIAP and the Amazon
// event listener): products are listed, but no purchase is ever paid unless a test sets
// IAP.TestPurchasesSucceed or AmazonIAPEventListener.isAmazonProductPurchased itself.
using System;
using System.Collections.Generic;

public class IAPProduct
{
	public string productId;
	public string title;
	public string price;
	public string currencyCode;
}

public static class IAP
{
	public const string Price = "$0.99";
	public const string CurrencyCode = "USD";
	public static string Key;
	// Only a test's own code may set this.
	public static bool TestPurchasesSucceed;
	public static readonly List<string> Purchases = new List<string>();

	public static void init(string androidPublicKey)
	{
		Key = androidPublicKey;
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		List<IAPProduct> products = new List<IAPProduct>();
		foreach (string sku in androidSkus)
			products.Add(new IAPProduct { productId = sku, title = sku, price = Price, currencyCode = CurrencyCode });
		completionHandler(products);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Purchases.Add(productId);
		if (TestPurchasesSucceed)
			completionHandler(true, null);
		else
			completionHandler(false, "unpaid");
	}
}

public static class GoogleIAB
{
	public static readonly List<string> Consumed = new List<string>();

	public static void consumeProduct(string sku)
	{
		Consumed.Add(sku);
	}
}

public static class AmazonIAP
{
	public static readonly List<string> Calls = new List<string>();

	public static void initiateItemDataRequest(string[] items)
	{
		Calls.Add("initiateItemDataRequest " + string.Join(",", items));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		Calls.Add("initiatePurchaseRequest " + sku);
	}
}

public static class AmazonIAPEventListener
{
	public static bool isAmazonProductPurchased;
	public static string purchasedAmazonProductID = string.Empty;
}
