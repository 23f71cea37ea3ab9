/*
 * Handles in-app purchases. Start stores this component in the static instance and passes
 * androidKey to IAP.init. RequestProductData fills the shared price table once. PurchaseProduct
 * starts a purchase and, on success, passes the product id to OutOfPluginsABListener.
 * ConsumeProduct consumes a bought item. When isAmazon is true, initialisation, price requests and
 * consumption do nothing, and purchases go through AmazonIAP.
 */
using UnityEngine;
using System.Collections.Generic;

public class GanjaFarmerIAB : MonoBehaviour {
	public const string SPENDING_BEHAVIOUR = "spendingBehaviour";
	public const string PAYING = "paying";
	public const string NON_PAYING = "nonpaying";

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static GanjaFarmerIAB instance;
	public bool isAmazon = false;
	private static System.Action<List<IAPProduct>> OnInventoryQuery;
	private static Dictionary<string, int> BuyCountGoogle;
	private static Dictionary<string, int> BuyCountAmazon;
	public string androidKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// Both id arrays hold the same eleven ids and are passed together to requestProductData, one
	/// per store platform.
	/// </summary>
	private string[] androidSkus = {
		"diamond001", "diamond002", "diamond003","diamond004", "diamond005", "diamond006","discount02","discount03","discount04","discount05","discount06"
	}; 
	private string[] iosProductIds = {
		"diamond001", "diamond002", "diamond003","diamond004", "diamond005", "diamond006","discount02","discount03","discount04","discount05","discount06"
	};
	
	void Start () {
		GanjaFarmerIAB.instance = this;
		Init ();
	}
	
	private void Init(){
		if (isAmazon) {
			return;
		}
		IAP.init (androidKey);
	}
	
	public void RequestProductData(){
		if (isAmazon) {
			return;
		}
		// Sends the request only while the price table exists and is still empty. A null table
		// skips it, and a second call after prices have arrived sends nothing.
		if (_GA.DiamondsPriceFromGoogle != null && _GA.DiamondsPriceFromGoogle.Count == 0) {
			IAP.requestProductData (iosProductIds, androidSkus, productList => {
				if (productList != null) {
					foreach (IAPProduct product in productList) {
						Debug.Log ("Product received" + product.currencyCode + "  " + product.price + " bb " + product.productId);
						// Overwritten for each product, so currency ends up as the code of the
						// last product in the list.
						_GA.currency = product.currencyCode;
						// Keeps the first price seen for an id. A repeated id is skipped instead
						// of making Add throw.
						if(!_GA.DiamondsPriceFromGoogle.ContainsKey(product.productId))
							_GA.DiamondsPriceFromGoogle.Add(product.productId, product.price); 									
					}
					Debug.Log ("Product list received");			
				}
			});
		}
	}
	
	
	public void PurchaseProduct(string productId){
		if (isAmazon) {
			// This list uses the discountNN_40 and discountNN_30 ids that the purchase callback
			// below handles. The item data request is sent before every purchase request.
			string[] productSkusAmazon = {
				"diamond001", "diamond002", "diamond003","diamond004", "diamond005", "diamond006",
				"discount01_40","discount02_40","discount03_40","discount04_30","discount05_30","discount06_30"
			};
			AmazonIAP.initiateItemDataRequest(productSkusAmazon);
			AmazonIAP.initiatePurchaseRequest (productId);
		} else {
			IAP.purchaseNonconsumableProduct (productId,  (didSucceed, error) => {
				Debug.Log ("purchasing product " + productId + " result of consumeble: " + didSucceed); 
				// Only a failed purchase clears the in-progress flag here. A successful one leaves
				// it as it is.
				if(!didSucceed){
					GameController.IsPurchasementInProgress = false;
				}else{
					switch(productId){
					// The test product id is credited as diamond001.
					case "android.test.purchased":
						OutOfPluginsABListener.instance.UpdateGameData ("diamond001");
						break;
					case "diamond001":
					case "diamond002":
					case "diamond003":
					case "diamond004":
					case "diamond005":
					case "diamond006":
					case "discount01_40":
					case "discount02_40":
					case "discount03_40":
					case "discount04_30":
					case "discount05_30":
					// Any id not listed here, such as discount02, succeeds without a call to
					// UpdateGameData.
					case "discount06_30":
						OutOfPluginsABListener.instance.UpdateGameData (productId);
						break;
					}
				}
			});
		}
	}
	
	public void ConsumeProduct(string productId){
		if (!isAmazon) {
			GoogleIAB.consumeProduct(productId);
		}
	}
}
