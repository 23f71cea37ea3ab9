/*
 * Picks offers for customers and planes, then derives quantities, prices and XP from the offer and
 * quantity tables in GameController.GlobalCustomerData. ReadForUseableOffers draws a weighted
 * random offer id. The draw range is capped by both the player's level sum and the number of
 * offers, and for customers the id steps away from prohibited crops. The Get methods then look up
 * that id: quantity methods pick a random amount from half to just below the table value, and
 * price and XP multiply per-unit values by the quantity stored for the customer. All members are
 * static and read shared global tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OffersManager 
{
	public OffersManager ()
	{
	}
	public static void PopulateOffers (){
		OfferDefinationData.ReLoad ();
	}

	public static int ReadForUseableOffers (bool IsCustomers)
	{
		// The draw range is the level-based sum capped at the triangular number of the offer
		// count, so FindIndex cannot return an id above the offer count.
		int levelSum = GetLevelSumFromExpForLevel ();

		// Unity's integer Random.Range excludes its upper bound, so the draw runs from 1 to
		// levelSum-1.
		int random = UnityEngine.Random.Range (1, levelSum);
		int offerId = FindIndex (random);
		if (IsCustomers) {
			// Customer offers must not be prohibited crops; callers passing false keep the raw id.
			offerId = CheckForProhibitedCrops (offerId);
		}
		Debug.Log ("offer ID is" + offerId);
		return offerId;
	}
	/// <summary>
	/// Check if the offerId is id the list of prohibited crops in customers offers
	/// </summary>
	/// <returns>The for prohibited crops.</returns>
	/// <param name="offerId">Offer identifier.</param>
	private static int CheckForProhibitedCrops (int offerId)
	{
		OffersModel offerModel=null;
		int startId = offerId;
		bool moveUp = false;
		// An id with no entry in the offer list is returned unchanged, with no crop check.
		GameController.GlobalCustomerData.offerList.TryGetValue (offerId, out offerModel);
		if (offerModel != null) {
			while (isDrugCrop (offerModel.name)) {
			
				int nextId = moveUp ? offerId + 1 : offerId - 1;
				if (!moveUp && !GameController.GlobalCustomerData.offerList.ContainsKey (nextId)) {
					moveUp = true;
					nextId = startId + 1;
				}
				// Walks down to the lowest id with an entry, then up from the starting id; stops
				// when no higher entry exists.
				if (!GameController.GlobalCustomerData.offerList.TryGetValue (nextId, out offerModel) || offerModel == null) {
					// When the walk runs out of entries, the id of the last prohibited entry
					// visited is what gets returned.
					break;
				}
				offerId = nextId;

			}
		}

		return offerId;
	}

	/// <summary>
	/// Returns the smallest h whose running total 1+2+...+h reaches random, so id h owns h
	/// consecutive draw values and higher ids are likelier. Trace: random 4 becomes 3, 1, -2 and
	/// returns 3; random 2 and 3 both return 2.
	/// </summary>
	private static int FindIndex (int random)
	{
		int height = 0;
		while (random > 0) {
			height++;
			random = random - height;
		}
		return height;
	}

	/// <summary>
	/// Caps the level's offer sum at the triangular maximum for the current offer count, e.g. a
	/// level sum of 15 with 4 offers gives min(15, 10) = 10.
	/// </summary>
	private static int GetLevelSumFromExpForLevel ()
	{
		int levelSum = LevelForExpManager.GetOfferSum (GameStateManager.Instance ().User.Level);
		int temp = levelSum;
		int maxPossible = GetHigherPossibleLevelSumValue ();
		if (temp > maxPossible) {
			temp = maxPossible;
		}
		return temp;

	}

	/// <summary>
	/// Adds offerCount down to 1, i.e. n(n+1)/2: 4 offers give 4+3+2+1 = 10, and an empty list
	/// gives 0.
	/// </summary>
	private static int GetHigherPossibleLevelSumValue ()
	{
		int offerCount = GameController.GlobalCustomerData.offerList.Count;
		int maxSumValue = 0;
		while (offerCount > 0) {
			maxSumValue = maxSumValue + offerCount;
			offerCount--;
		}
		return maxSumValue;
	}

	/// <summary>
	/// Picks the crop or product column of the customer quantity table by whether the type contains
	/// "crop" (case-insensitive); an id with no quantity row yields 0.
	/// </summary>
	public static int GetQuantity (int offerId)
	{
		int itemQuantity=0;
		bool available =false;
		int countOfOffer = GameController.GlobalCustomerData.levelList.Count;
		OffersModel offersModel = new OffersModel ();
		OffersQuantityModel offerQuantity = new OffersQuantityModel ();
		offersModel = GameController.GlobalCustomerData.offerList[offerId];
		if (offersModel != null) {
			available = GameController.GlobalCustomerData.levelList.TryGetValue(offerId,out offerQuantity);
			if(available){
				if(offersModel.type.ToLower().Contains("crop")){
					itemQuantity =  offerQuantity.cropQuantity;
				}else{
					itemQuantity =  offerQuantity.productQuantity;

				}
			}
		}

		if (itemQuantity > 0) {
			// Random amount from half the table value up to one below it, e.g. 40 gives 20..39; a
			// table value of 1 gives Range(0,1) = 0, which the next check raises to 1.
			itemQuantity = UnityEngine.Random.Range (itemQuantity/2, itemQuantity);
			if (itemQuantity <= 0) {
				itemQuantity = 1;
			}
			if(offersModel.type.ToLower().Contains("crop")){
				// Crop amounts round to the nearest ten: 27 gives 2.7, then 3, then 30.
				// Mathf.RoundToInt sends .5 to the even neighbour, so 25 becomes 20, and amounts
				// below 5 become 0.
				itemQuantity = Mathf.RoundToInt(itemQuantity/10f)*10;
			}
		}
		return itemQuantity;
	}

	/// <summary>
	/// Returns the icon name, or an empty string with a warning when the stored entry is null.
	/// </summary>
	public static string GetIconImageName (int offerId)
	{
		OffersModel offersModel = GameController.GlobalCustomerData.offerList [offerId];
		if (offersModel != null) {
			return offersModel.iconname;
		} else {
			Debug.LogWarning ("Someting wrong to get image:  see the Offer_NEW XML for offer" + offerId);
		}
		return string.Empty;
	
	}

	/// <summary>
	/// Same lookup as GetIconImageName, returning the raw type string.
	/// </summary>
	public static string GetOfferType (int offerId)
	{
		OffersModel offersModel = GameController.GlobalCustomerData.offerList [offerId];
		if (offersModel != null) {
			return offersModel.type;
		} else {
			Debug.LogWarning ("Someting wrong to get TYPE:  see the Offer_NEW XML for offer" + offerId);
		}
		return string.Empty;
	
	}
	/// <summary>
	/// Same lookup again, returning the offer name.
	/// </summary>
	public static string GetItemName (int offerId)
	{
		OffersModel offersModel = GameController.GlobalCustomerData.offerList [offerId];
		if (offersModel != null) {
			return offersModel.name;
		} else {
			Debug.LogWarning ("Someting wrong to get image:  see the Offer_NEW XML for offer" + offerId);
		}
		return string.Empty;
	
	}


	/// <summary>
	/// Price is the per-unit reward times the quantity already stored for that customer (CustomerA,
	/// otherwise the B quantity), so that quantity must be set first. An unknown id logs a warning
	/// and gives 0. Convert.ToInt32 rounds ties to even: reward 2.5 × 3 = 7.5 gives 8.
	/// </summary>
	public static int GetPrice (int offerId, GameController.GlobalCustomerData.Customer customer)
	{
		float cash = 0;
		int quantity = 0;
		OffersModel offersModel = new OffersModel ();
		bool available = GameController.GlobalCustomerData.offerList.TryGetValue (offerId, out offersModel);
		if (available) {
			cash = offersModel.offerReward;
			if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
				quantity = GameController.GlobalCustomerData.quantityCustomerA;
			} else {
				quantity = GameController.GlobalCustomerData.quantityCustomerB;
			}
			
		} else {
			
			Debug.LogWarning ("Someting wrong see the Offer_NEW XML for offer" + offerId);
		}
		cash = cash * quantity;
		return Convert.ToInt32 (cash);
		
	}

	/// <summary>
	/// Same lookup as GetPrice but with integer xp per unit, so no rounding occurs; an unknown id
	/// gives 0.
	/// </summary>
	public static int GetXps (int offerId, GameController.GlobalCustomerData.Customer customer)
	{
		int xps = 0;
		int quantity = 0;
		OffersModel offersModel = new OffersModel ();
		bool available = GameController.GlobalCustomerData.offerList.TryGetValue (offerId, out offersModel);
		if (available) {
			xps = offersModel.xp;
			if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
				quantity = GameController.GlobalCustomerData.quantityCustomerA;
			} else {
				quantity = GameController.GlobalCustomerData.quantityCustomerB;
			}
		} else {
			Debug.LogWarning ("Someting wrong see the Offer_NEW XML for offer" + offerId);
		}
		xps = xps * quantity;
		return xps;
		
	}

	public static int GetPlaneProductsCount (int currentOffer)
	{
		int planeProductCount = 0;
		OffersModel offersModel = new OffersModel ();
		bool available = GameController.GlobalCustomerData.offerList.TryGetValue (currentOffer, out offersModel);
		if (available) {
			planeProductCount = offersModel.productsInPlaneOffers;
		} else {
			Debug.LogError ("Someting wrong see the Offer_NEW XML for plane , at user offer" + currentOffer);
		}
		return planeProductCount;
	}


	/// <summary>
	/// Tops a plane order up to a random total of 3, 4 or 5 items: with 2 products and a draw of 4,
	/// 2 crops are added; a product count at or above the draw gives 0.
	/// </summary>
	public static int  GetPlaneCropsCount (int productCount)
	{
		int count = UnityEngine.Random.Range (3, 6);
		count = count - productCount;
		if (count < 0)
			count = 0;
		return count;
	}

	/// <summary>
	/// Finds the nearest product offer by scanning lower ids down to 1, then from offerId+1 upward
	/// while the id stays below the offer count. If neither scan finds one, it logs an error and
	/// returns the last model checked.
	/// </summary>
	public static OffersModel GetProductOfferModel (int offerId)
	{
		int offerIdNo = offerId;
		bool prospectValue = true;
		OffersModel offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
		while (!offersModel.type.ToLower ().Contains ("product")) {
		
			offerIdNo = offerIdNo - 1;//go down to get the product 
			if (offerIdNo > 0) {
				offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
			} else {
				prospectValue = false;
				break;
			}
		}
		if (!prospectValue) {
			prospectValue = true;//refresh the condition;
			offerIdNo = offerId + 1;
			offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
			//otherwise go up to get it
			while (!offersModel.type.ToLower ().Contains ("product")) {
			
				offerIdNo = offerIdNo + 1;//go up to get the product 
				if (offerIdNo < GameController.GlobalCustomerData.offerList.Count) {
					offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
				} else {//error occurded
					prospectValue = false;
					break;
				}
			}
		}
		if (!prospectValue) {
			Debug.LogError ("Something wrong Happen, We must have products in OFFERS" + offerId);
		}
		return offersModel;
	}

	/// <summary>
	/// Finds the nearest offer whose type contains "crop" and whose name is not prohibited,
	/// scanning down first and switching to ids above offerId once the id reaches 0. From 3 it
	/// checks 2, 1, 4, 5 and so on; passing the offer count returns the last model looked at.
	/// </summary>
	public static OffersModel GetCropOfferModel (int offerId)
	{
		int offerIdNo = offerId;
		bool prospectValue = true;
		bool isMoveUp = false;
		int offerCount = GameController.GlobalCustomerData.offerList.Count;
		OffersModel offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
		while ((!offersModel.type.ToLower ().Contains ("crop")) || isDrugCrop (offersModel.name)) {
		
			offerIdNo = isMoveUp ? offerIdNo + 1 : offerIdNo - 1;
			if (offerIdNo <= 0) {
				offerIdNo = offerId + 1;
				isMoveUp = true;
			}
			if (offerIdNo > offerCount) {
				break;
			}
			offersModel = GameController.GlobalCustomerData.offerList [offerIdNo];
		}
		return offersModel;
	}

	/// <summary>
	/// Same selection, range and rounding as GetQuantity, but amounts come from the plane quantity
	/// table while the type still comes from the customer offer list.
	/// </summary>
	public static int GetPlaneQuantity (int offerId)
	{
		int itemQuantity=0;
		bool available =false;
		int countOfOffer = GameController.GlobalPlaneData.planeQuantityList.Count;
		OffersModel offersModel = new OffersModel ();
		OffersQuantityModel offerQuantity = new OffersQuantityModel ();
		offersModel = GameController.GlobalCustomerData.offerList[offerId];
		if (offersModel != null) {
			available = GameController.GlobalPlaneData.planeQuantityList.TryGetValue(offerId,out offerQuantity);
			if(available){
				if(offersModel.type.ToLower().Contains("crop")){
					itemQuantity =  offerQuantity.cropQuantity;
				}else{
					itemQuantity =  offerQuantity.productQuantity;
					
				}
			}
		}
		
		if (itemQuantity > 0) {
			itemQuantity = UnityEngine.Random.Range (itemQuantity/2, itemQuantity);
			if (itemQuantity <= 0) {
				itemQuantity = 1;
			}if(offersModel.type.ToLower().Contains("crop")){
				itemQuantity = Mathf.RoundToInt(itemQuantity/10f)*10;
			}
		}
		return itemQuantity;
	}

	/// <summary>
	/// These are the crops prohibited to reward or to give to customers
	/// </summary>
	/// <param name="key">Key.</param>
	private static bool isDrugCrop (string key)
	{
		// Exact, case-sensitive match on the offer name; both the customer check and the crop
		// search skip these five names.
		return (key == "corn"
		|| key == "grain"
		|| key == "sugarbeet"
		|| key == "cotton"
		|| key == "pumpkin");
	}

	/// <summary>
	/// Collects product offers whose offerChance is within both the player's level and that level's
	/// offer sum, in the list's enumeration order. Offers above the level are skipped. The first
	/// offer within the level but above the sum ends the whole scan, so later entries are never
	/// considered.
	/// </summary>
	public static List<OffersModel> GetUnlockedProductsList ()
	{
		List<OffersModel> productList = new List<OffersModel> ();
		
		foreach (KeyValuePair<int,OffersModel> item in GameController.GlobalCustomerData.offerList) {
			OffersModel offersModel =  item.Value;

			if(offersModel.offerChance <= GameStateManager.Instance ().User.Level){
				// condition added if offers are distributed as per chanceOffer sum in xml & level is increased
				if (offersModel != null && offersModel.offerChance <= LevelForExpManager.GetOfferSum (GameStateManager.Instance ().User.Level)) {
					if (offersModel.type.ToLower ().Contains ("product")) {
						productList.Add (offersModel);
					}
				} else {
					break;
				}
			}
		}
		
		return productList;
	}
}
