/*
 * Adds price to cash, records in PlayerPrefs that the inventory was sold, then destroys the popup
 * object.
 */
using UnityEngine;

public class SellInventoryPopup : MonoBehaviour {

	[SerializeField]
	private UILabel priceLbl;

	int price;
	// Use this for initialization
	void Start () {
	}

	public void SellInventory(){
		
		GameController.AddData("cash", price);
		PlayerPrefs.SetInt ("InventorySold", 1);

		Destroy(gameObject);

	}

}
