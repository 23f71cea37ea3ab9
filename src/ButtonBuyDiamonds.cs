using UnityEngine;

/// <summary>
/// A diamond pack in the Purchasements screen: shows the pack's diamonds and the store's price
/// (LoadInappProductData), and buys it through the billing plug-in; OutOfPluginsABListener grants
/// the diamonds once the store reports it paid.
/// </summary>
public class ButtonBuyDiamonds : MonoBehaviour
{
	public string productId;

	[SerializeField]
	private UILabel quantity;
	[SerializeField]
	private UILabel price;

	void Start()
	{
		quantity.text = _GA._getQuantity(productId) + string.Empty;
		string storePrice;
		if (_GA.DiamondsPriceFromGoogle.TryGetValue(productId, out storePrice))
		{
			price.text = storePrice;
		}
	}

	void OnClick()
	{
		AudioBox.PlayAudio("tap");
		if (GanjaFarmerIAB.instance != null)
		{
			GameController.IsPurchasementInProgress = true;
			GanjaFarmerIAB.instance.PurchaseProduct(productId);
		}
	}
}
