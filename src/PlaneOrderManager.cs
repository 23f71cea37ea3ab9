/*
 * Holds the current user's plane orders in one lazily created shared instance, and builds, loads
 * and saves them. SetPlaneOrderList replaces the list from a server map. For users at level 5 or
 * above, LoadPlaneOrders creates six fresh orders when fewer than two exist. CreateNewOrder fills
 * one slot with random products and crops from OffersManager and computes its rewards.
 * InsertNewNoteAt and RemoveDiscardTime each end by sending that single order to DeltaManager.
 * Every index-based call assumes the list already holds the slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/*
 * 	This Class Store the List Of incomming orders for the current user.
 *  It is supposed to be maintain one per user
 *  
 */
public class PlaneOrderManager 
{
	/// <summary>
	/// CreateNewOrder picks an index from 1 to 5 here, since integer Random.Range excludes its
	/// upper bound, so the first entry is not drawn.
	/// </summary>
	public string[] spriteNames = new string[] { "Mr. Sosa", "Al cappuccino", "Barack Oganja", "Chinese Triads", "Russian Maffia","Uncle sam"}; 

	public enum PlaneState {Idle,Flying};
	/// <summary>
	/// Static, so it is shared by every instance; the view sets it back to Idle when the order
	/// screen closes.
	/// </summary>
	public static PlaneState planeEnumState;
	private const int ORDER_DISCARD_TIME = 10;

    private const string PLANE_ORDER_LIST_PREFS = "GF_PlaneOrdersList";

    private static PlaneOrderManager sharedInstance;
	private List<PlaneOrderModel> currentOrdersList=new List<PlaneOrderModel>();
	
	public PlaneOrderManager()
	{
       
	}

	public static PlaneOrderManager getInstance()
    {
        if (sharedInstance == null)
        {
            sharedInstance = new PlaneOrderManager();
        }
        return sharedInstance;
    }

    public List<PlaneOrderModel> GetPlaneOrderList()
    {
        return currentOrdersList;
    }

    /// <summary>
    /// Drops the current list before reading, so a map without planeOrders leaves it empty; entries
    /// with no keys are skipped.
    /// </summary>
    public void SetPlaneOrderList(ELMap planeMap)
    {
        currentOrdersList = new List<PlaneOrderModel>();
        IList list = planeMap.GetIList("planeOrders");
        if (list != null)
        {
            foreach (ELMap aMap in list)
            {
                if (aMap.count > 0)
                {
                    PlaneOrderModel item = new PlaneOrderModel(aMap);
                    currentOrdersList.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Sends only the order at index, as a map rebuilt from its JSON, as a planeorders delta.
    /// </summary>
    private void SavePlaneData(int index)
    {
        Debug.LogError("Save Plane Data");
        DeltaManager.sharedDeltaManager().UpdateObject(currentOrdersList[index].getMap(),objectType.planeorders, false);
    }

    public void LoadPlaneOrders()
    {       
        if (GameStateManager.Instance().User.Level >= 5)
        {
            // Fewer than two orders counts as never created: six blank models are made first so
            // CreateNewOrder can index slots 0 to 5.
            if (currentOrdersList == null || currentOrdersList.Count < 2)
            {
                Debug.LogError("new orders are created. SHOULD NOT DO MOER THEN ONCE IN WHOLE GAME LIFE");
                //Lazy Initialization
                currentOrdersList = new List<PlaneOrderModel>();
                for (int i = 0; i < 6; i++)
                {
                   currentOrdersList.Add(new PlaneOrderModel());
                }
                 CreateOrdersFirstTime();
            }
        }
    }
    

    public void CreateOrdersFirstTime()
	{
        if (GameStateManager.Instance().User.Level < 5)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            CreateNewOrder(i);
            SavePlaneData(i);
        }
	}

    /// <summary>
    /// Rebuilds slot k in place. It clears the products, picks a client, adds prodCount products
    /// and then cropCount crops, and totals rewards only for items actually added. An item whose
    /// name is already in the order is dropped, so an order can hold fewer than prodCount +
    /// cropCount items.
    /// </summary>
    public void CreateNewOrder(int k,bool isDiscarded = false)
	{
        currentOrdersList[k].products.Clear();
        int l = Random.Range(1, spriteNames.Length);
		string name = spriteNames[l];
		int offerType = OffersManager.ReadForUseableOffers(false);
		int prodCount = OffersManager.GetPlaneProductsCount (offerType);
		int cropCount = OffersManager.GetPlaneCropsCount (prodCount);
         
        Debug.Log("product count is" + prodCount + " crop count is" + cropCount);
        
		 int offer;
			
					
		float reward = 0f;
		int expReward = 0;
		for (int i = 0; i < prodCount; i++) {
				OffersModel offerProduct = new OffersModel ();
				offer = OffersManager.ReadForUseableOffers (false);
				offerProduct = OffersManager.GetProductOfferModel (offer);
					
					
				string ipName = offerProduct.name;
				int ipQuantity = OffersManager.GetPlaneQuantity (offerProduct.offerChance);
				string ipIcon = offerProduct.iconname;
				PlaneItemModel pr = new PlaneItemModel (offerProduct.offerChance, ipName, ipQuantity, ipIcon);
				bool isProductAlreadyAdded = false;
				if(currentOrdersList.Count>0)
					isProductAlreadyAdded = CheckIfAlreadyAdded (currentOrdersList[k].products, pr);
				if (!isProductAlreadyAdded) {
					currentOrdersList[k].products.Add(pr);
					expReward += offerProduct.xp * ipQuantity;
					reward += offerProduct.offerReward * ipQuantity;
				}
			
			}
		for (int i = 0; i < cropCount; i++) {
			OffersModel offerCrops = new OffersModel ();
			offer = OffersManager.ReadForUseableOffers (false);
			offerCrops = OffersManager.GetCropOfferModel (offer);
					
			string pName = offerCrops.name;
			int pQuantity = OffersManager.GetPlaneQuantity (offerCrops.offerChance);
			string pIcon = offerCrops.iconname;
			PlaneItemModel pr = new PlaneItemModel (offerCrops.offerChance, pName, pQuantity, pIcon);
			bool isProductAlreadyAdded=false;
			if(currentOrdersList.Count>0)
				isProductAlreadyAdded = CheckIfAlreadyAdded (currentOrdersList[k].products, pr);
			if (!isProductAlreadyAdded) {
				currentOrdersList[k].products.Add(pr);
				expReward += offerCrops.xp * pQuantity;
				reward += offerCrops.offerReward * pQuantity;
			}
		}
			
		//Add 25 percent more to reward and exp
		reward = reward + reward * 0.25f;
		expReward = expReward + System.Convert.ToInt32(expReward * 0.25f);
		
		currentOrdersList[k].coinsEarn = System.Convert.ToInt32 (reward);
        currentOrdersList[k].expEarn = expReward;
        currentOrdersList[k].clientName = name;

        // A discarded slot starts a 600-second wait from the current server time; otherwise both
        // fields are zeroed.
        if (!isDiscarded)
        {
            currentOrdersList[k].discardTimeSetAt = 0;
            currentOrdersList[k].remainingDiscardTime = 0;
        }
        else
        {
            currentOrdersList[k].discardTimeSetAt = GFUtil.getServerTimeInSeconds();
            currentOrdersList[k].remainingDiscardTime = 600;
        }
		
		Debug.LogError ("Create orders frist sthime kim");
	}

    /// <summary>
    /// Matches by itemName only; a null list counts as no match.
    /// </summary>
    private bool CheckIfAlreadyAdded(List<PlaneItemModel> listProduct, PlaneItemModel product)
	{
		if (listProduct != null) {
			foreach (PlaneItemModel p in listProduct) {
				if (p.itemName.Equals(product.itemName))
					return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Serializes the whole list with LitJson; returns null only when the list is null.
    /// </summary>
    public string getOrdersListJson()
    {
        if (currentOrdersList != null)
        {
            return JsonMapper.ToJson(currentOrdersList);
        }
        return null;
    }

    /// <summary>
    /// Regenerates the slot and persists it; the view passes true on discard and false after a
    /// delivery.
    /// </summary>
    public void InsertNewNoteAt(int index,bool isDiscarded)
    {
        CreateNewOrder(index, isDiscarded);
        SavePlaneData(index);
    }

    /// <summary>
    /// Zeroes only the remaining time, keeps discardTimeSetAt, and saves the slot.
    /// </summary>
    public void RemoveDiscardTime(int index)
    {
        currentOrdersList[index].remainingDiscardTime = 0;
        SavePlaneData(index);
    }
}
