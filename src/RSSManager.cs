/*
 * Singleton that holds the player's roadside-sale slot data and their sale listings. It forwards
 * sale, delete, feature and purchase requests to RSSHandler, keeps a local list in step, and
 * stores the featured-ad lock time in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class RSSManager
{
	private RSSModel rssModel;
	private static RSSManager sharedInstance = null;

	/// <summary>
	/// Status codes for a slot: empty, on sale, sold.
	/// </summary>
	public static int Slot_Empty = 0;
	public static int Slot_Sale = 1;
	public static int Slot_Sold = 2;
	public bool isItemDeleted;
	public bool isItemPurchased;


	private List<RSSItemModel> rssItemsList = new List<RSSItemModel>();

	public List<RSSItemModel> RssItemsList
	{
		get { return rssItemsList; }
		set { rssItemsList = value; }
	}

	private RSSManager() {}

	public RSSModel GetRSSModel()
	{
		return rssModel;
	}
	/// <summary>
	/// Created lazily on first call and then shared by every caller.
	/// </summary>
	public static RSSManager getInstance ()
	{
		if (sharedInstance == null) {
			sharedInstance = new RSSManager ();
		}
		return sharedInstance;
	}

	/// <summary>
	/// The local list gains a listing only here, and this also hides the loading indicator that
	/// PutOnSale shows.
	/// </summary>
	public void SaveSaleItem(RSSItemModel saleItem)
	{
		if (saleItem!=null) 
		{
			rssItemsList.Add (saleItem);
		}
		GFUtil.ShowLoadingIndicator (false,false);
	}

	public void PutOnSale(RSSItemModel saleItem)
	{
		GFUtil.ShowLoadingIndicator (true,true);
		RSSHandler.Instance.putItemOnSale (saleItem);
	}

	public void RemoveFromSale(RSSItemModel removeItem)
	{
		GFUtil.ShowLoadingIndicator (true,true);
		isItemDeleted = true;
		if (removeItem!=null)
		{
			rssItemsList.Remove (removeItem);
		} 
		RSSHandler.Instance.deleteItem (removeItem.cid);
	}

	/// <summary>
	/// Removing and re-adding moves the changed item to the end of the list.
	/// </summary>
	public void UpdateToFeatured(RSSItemModel itemModel)
	{

		if (itemModel != null) 
		{
			rssItemsList.Remove (itemModel);
			itemModel.isFeatured = true;
			rssItemsList.Add (itemModel);
		}
		RSSHandler.Instance.updateItemToFeatured (itemModel.cid);
	}

	public void PurchaseItem(RSSItemModel itemModel,string buyerName,string buyerID)
	{
		if (itemModel != null)
		{
			rssItemsList.Remove (itemModel);
			itemModel.status = Slot_Sold;
			rssItemsList.Add (itemModel);
		}
		GFUtil.ShowLoadingIndicator (true,true);
		isItemPurchased = true;
		RSSHandler.Instance.purchaseItem (itemModel.cid,buyerName,buyerID);
	}

	/// <summary>
	/// Each slot bought with diamonds adds 3 to the next slot's diamond price, for example 2 to 5.
	/// The model is then saved.
	/// </summary>
	public void AddNewSlotAgainstDiamonds()
	{
		if (rssModel != null)
		{
			rssModel.slotsCount++;
			rssModel.diamondsForNewSlot = rssModel.diamondsForNewSlot + 3;
			SaveRSSData ();
		}
	}

	/// <summary>
	/// Each slot unlocked by friends adds 10 to the next friend requirement.
	/// </summary>
	public void AddNewSlotAgainstFriends()
	{
		if (rssModel != null)
		{
			rssModel.slotsCount++;
			rssModel.friendsForNewSlot = rssModel.friendsForNewSlot +10;
			SaveRSSData ();
		}
	}

	public void FetchRSSItemList(String userid,Action<string> onCompleteMethodName)
	{
		RSSHandler.Instance.getUserSaleItems (userid,onCompleteMethodName);
	}

	public void LoadRSSModelForFriend (string json)
	{
		Debug.Log ("RSS Json of FRIEND = " + json);
		RSSModel model = JsonMapper.ToObject<RSSModel> (json);
		rssModel = model;
	}

	public void CreateNewRSSModel()
	{
		Debug.LogError("Should do only once in life span");
		rssModel = new RSSModel ();
	}
	public void LoadRSSModel(RSSModel model)
	{
		rssModel = model;
	}

	/// <summary>
	/// Stores the lock end as server-time ticks, written as a string. The value "0" stored by
	/// MakeFreeAdAvailable means no lock.
	/// </summary>
	public void LockFreeAdForMinutes(int min)
	{
		long adDismissedTime = GFUtil.GetServerTime ().AddMinutes (min).Ticks;
		PlayerPrefs.SetString ("freeAdRemainingTime", Convert.ToString (adDismissedTime));
	}

	public void MakeFreeAdAvailable()
	{
		PlayerPrefs.SetString ("freeAdRemainingTime", "0");
	}


	/// <summary>
	/// Returns 0 when no lock time was ever saved.
	/// </summary>
	public long GetSavedTimeofAd()
	{
		long savedTime = 0;
		if (PlayerPrefs.HasKey ("freeAdRemainingTime")) {
			savedTime = Convert.ToInt64 (PlayerPrefs.GetString ("freeAdRemainingTime"));
		} else {
			savedTime = 0;
		}
		return savedTime;

	}

	/// <summary>
	/// Sends the model to the server manager and queues its map as an rss delta.
	/// </summary>
	private void SaveRSSData()
	{
		Debug.LogError ("Save RSS  is calleds");
		ServerGameManager.getInstance().SaveRSSModel(rssModel);
		DeltaManager.sharedDeltaManager().UpdateObject(rssModel.getJsonMap(), objectType.rss, false);
	}

}
