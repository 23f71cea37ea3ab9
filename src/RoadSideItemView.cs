/*
 * Drives one slot of the roadside shop. UpdateView stores the slot's model and switches between
 * the empty, for-sale and sold layouts, with a separate greyed sold layout when visiting a friend.
 * A click uses the slot's GameObject name as its index. At a friend's, it buys the listed item
 * with coins, or with diamonds through a dialog callback. On the player's own farm, it opens the
 * selection or removal dialog, or collects the coins for a sold item. Friend slots holding items
 * the player has not unlocked are greyed out, show an unlock level, and ignore clicks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CommonDialogsNs;

public class RoadSideItemView : MonoBehaviour {

	/// <summary>
	/// When set before a sale-slot refresh, the item's fly-out animation plays once. On the
	/// player's own farm, ShowSaleSlot clears the flag after checking it.
	/// </summary>
	public bool isCameFromSale = false ;
	
	public GameObject saleView;
	public GameObject soldView;
	public GameObject lockedView;
	
	/// <summary>
	/// Once CheckForLockItem sets this, OnClick ignores every tap on this slot.
	/// </summary>
	private bool isLocked = false ;
	
	public GameObject coinAnimation;
	public UILabel coinAnimationLabel;
	public UISprite newspaperImage ;
	
	public UILabel unlockedLevelLabel ;
	public UILabel emptySlotText;

	public UISprite itemImage;
	public UISprite coinImage;
	public UILabel itemPrice;
	public UILabel itemQuantity;

	/// <summary>
	/// The model most recently passed to UpdateView. It is null until then, and OnClick treats null
	/// as an empty slot on the player's own farm.
	/// </summary>
	private RSSItemModel rssItemModelForView;

	public UILabel personNameForSold;
	public UITexture persomImageForSold;
    public UILabel coinsEarnedForSold;
    public UISprite bg;

	void Start()
	{
		if(GameController.GetGameDataController().IsOnFriend)
		{
			emptySlotText.text = string.Empty;
		}
	}

	/// <summary>
	/// A status other than the three RSSManager constants leaves the view as it was.
	/// </summary>
	public void UpdateView(RSSItemModel itemModel)
	{
		rssItemModelForView = itemModel;
		if(itemModel.status == RSSManager.Slot_Empty)
		{
			ShowEmptySlot();
		}
		else if(itemModel.status == RSSManager.Slot_Sale)
		{
			ShowSaleSlot();
		}
		else if(itemModel.status == RSSManager.Slot_Sold)
		{
			if(GameController.GetGameDataController().IsOnFriend)
			{
				ShowSoldSlotAtFriend();
			}
			else
			{
				ShowSoldSlot();
			}
		}
	}

	private void ShowEmptySlot()
	{
		saleView.SetActive(false);
		soldView.SetActive(false);
		emptySlotText.enabled = true;
		newspaperImage.enabled = false ;
	}

	private void BuyItemFromFriend(int selectedindex)
	{


		// Storage is checked before coins, so a full storage shows its message even when the
		// player also cannot afford the item.
		if(!GFUtil.isStorageAvailable(rssItemModelForView.quantity))
		{
			
			GameController.PopupMessage("Not Enough Space","Get the Extra storage space by upgrading your storage.","Okay");
			return;
		}
		if(GameStateManager.Instance().User.Coins < rssItemModelForView.price)
		{
			Hashtable hashForRequirement = new Hashtable();
			// Shortfall example: a price of 500 with 320 coins needs 180 more coins. The 180 is
			// converted to a diamond cost and passed to the dialog as the "coin" requirement.
			int userCoins = Convert.ToInt32(GameStateManager.Instance().User.Coins);
			int requiredCoins = rssItemModelForView.price;
			int remainingAmountInCoins = requiredCoins - userCoins;
			GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(remainingAmountInCoins);
			
			hashForRequirement.Add("coin", remainingAmountInCoins + string.Empty);
			
			// The callback is registered before the dialog opens. Choosing diamonds then finishes
			// the purchase through the same steps as below.
			CommonDialogs.onDiamondsButtonClicked = SoldItemFromFriendAgainstDiamonds;
			GameController.OpenMachineMissingItemsDialog(hashForRequirement);
			
			return;
		}
		
		AudioBox.PlayAudio("sell");
		
		ShowAnimation(this.transform.position,GFUtil.GetIconName(rssItemModelForView.itemId),rssItemModelForView.quantity + string.Empty,this.transform,false);
		
		// The purchase is recorded with the buyer's name and id first. Then the price is deducted,
		// the item is added to the stash, and the slot is redrawn as sold.
		RSSManager.getInstance().PurchaseItem(rssItemModelForView,GameStateManager.Instance().User.UserName,GameController.GetUserId());
		
		GameStateManager.Instance().User.setCoins(rssItemModelForView.price,arithMatic.subtract);
		
		// add stash item
		StashManager.getInstance().updateItem(rssItemModelForView.itemId,rssItemModelForView.quantity,arithMatic.add);
		
		
		ShowSoldSlotAtFriend();
	}
	
	private void SoldItemFromFriendAgainstDiamonds()
	{
		
		AudioBox.PlayAudio("sell");
		
		ShowAnimation(this.transform.position,GFUtil.GetIconName(rssItemModelForView.itemId),rssItemModelForView.quantity + string.Empty,this.transform,false);
		
		RSSManager.getInstance().PurchaseItem(rssItemModelForView,GameStateManager.Instance().User.UserName,GameController.GetUserId());
		
		GameStateManager.Instance().User.setCoins(rssItemModelForView.price,arithMatic.subtract);
		
		// add stash item
		StashManager.getInstance().updateItem(rssItemModelForView.itemId,rssItemModelForView.quantity,arithMatic.add);
		
		ShowSoldSlotAtFriend();
	}
	
	private void OnClick()
	{
		if(isLocked)
		{
			return ;
		}
		
		AudioBox.PlayAudio("tap");
		
		// The slot's GameObject name must be an integer string; for example, "3" gives index 3.
		// Any other name makes Convert.ToInt32 throw a FormatException.
		int selectedindex = Convert.ToInt32(gameObject.name);
		
		if(GameController.GetGameDataController().IsOnFriend)
		{
			// At a friend's, only slots that are for sale react; empty or sold slots just play the
			// tap sound.
			if(rssItemModelForView != null && rssItemModelForView.status == RSSManager.Slot_Sale)
			{
				BuyItemFromFriend(selectedindex);
			}
			
		}
		else
		{
			if(rssItemModelForView == null )
			{
				ShowItemSelectionUI(selectedindex);
			}
			else if(rssItemModelForView.status == RSSManager.Slot_Empty)
			{
				ShowItemSelectionUI(selectedindex);
			}
			else if(rssItemModelForView.status == RSSManager.Slot_Sale)
			{
				ShowItemDeleteUI(selectedindex);
			}
			else  if(rssItemModelForView.status == RSSManager.Slot_Sold)
			{
				// add coins
				AddSoldItemReward(selectedindex);
			
				// The status is set to empty here, so the next tap opens the selection dialog
				// instead of paying the reward again.
				rssItemModelForView.status = RSSManager.Slot_Empty;
				
			}

		}
	}

	/// <summary>
	/// Adds the sale price to the player's coins and shows a gold icon with the amount. It then
	/// removes the listing from RSSManager and switches the slot to its empty layout.
	/// </summary>
	private void AddSoldItemReward(int selected_index)
	{
		int coins = rssItemModelForView.price;
		
		AudioBox.PlayAudio("sell");
		
		GameStateManager.Instance().User.setCoins(coins,arithMatic.add);
		
		ShowAnimation(this.transform.position,"icon_gold",coins + string.Empty,this.transform,false);
		
		RSSManager.getInstance().RemoveFromSale(rssItemModelForView);
		
		UpdateSlotView();
	}

	private void PlayCoinZoomAnimation()
	{
		Hashtable hash = new Hashtable();
		// Scales the coin to 2 and back once per second; the pingPong loop type repeats this until
		// it is stopped.
		hash.Add("scale",new Vector3(2f,2f,0f));
		hash.Add("islocal",true);
		hash.Add("time",1f);
		hash.Add("easetype",iTween.EaseType.linear);
		hash.Add("looptype",iTween.LoopType.pingPong);
		
		iTween.ScaleTo(this.coinAnimation ,hash);
	}

	private void PlayCoinMoveAnimation(int cost)
	{
		coinAnimationLabel.text = "+" + cost;
		
		coinAnimation.SetActive(true);
		
		Hashtable hash = new Hashtable();
		// Moves the coin up to local y 20 over two seconds. iTween then calls CoinAnimationDone by
		// name on this GameObject, so renaming that method stops the coin from hiding.
		hash.Add("y",20);
		hash.Add("islocal",true);
		hash.Add("time",2f);
		hash.Add("easetype",iTween.EaseType.linear);
		hash.Add("oncomplete" , "CoinAnimationDone");
		hash.Add("oncompletetarget", this.gameObject);
		
		iTween.MoveTo(this.coinAnimation ,hash);
	}
	
	public void CoinAnimationDone()
	{
		coinAnimation.SetActive(false);
	}

	private void ShowItemSelectionUI(int selected_index)
	{
		ErrandBoyManager.getInstance().PopulateErrandBoyData();
		GameObject prefab = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("RSS/RSSItemSelectionPrefab"));
		RSSItemSelectionView itemSelectionUI = prefab.GetComponent<RSSItemSelectionView>();
		itemSelectionUI.selectedIndex = selected_index ;
		
		// Setting transform.parent keeps the world transform, so scale and local position are
		// reset afterwards to sit the dialog at the origin of the tagged DialogCamera object.
		GameObject go = GameObject.FindWithTag("DialogCamera");
		prefab.transform.parent = go.transform;
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = Vector3.zero;
		
	}

	private void ShowItemDeleteUI(int selected_index)
	{
		// Touch counting on the grid is disabled before the delete dialog is created; the
		// selection dialog path does not do this.
		GameController.GridMovement.DisableTouchesCount();
		
		GameObject prefab = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("RSS/RSSItemDeletePrefab"));
		
		RSSDeleteItemView itemSelectionUI = prefab.GetComponent<RSSDeleteItemView>();
		
		itemSelectionUI.selectedIndex = selected_index ;
		itemSelectionUI.UpdateView(rssItemModelForView);

		GameObject go = GameObject.FindWithTag("DialogCamera");
		prefab.transform.parent = go.transform;
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = Vector3.zero;
	}

	private void ShowSaleSlot()
	{
		saleView.SetActive(true);
		soldView.SetActive(false);
		emptySlotText.enabled = false;
		
		
		itemImage.spriteName = GFUtil.GetIconName(rssItemModelForView.itemId);
		itemQuantity.text = rssItemModelForView.quantity + "x";
		itemPrice.text = rssItemModelForView.price + string.Empty;
		
		// At a friend's, the slot checks for a locked item instead of showing the featured badge
		// or the sale animation.
		if(GameController.GetGameDataController().IsOnFriend)
		{
			CheckForLockItem(rssItemModelForView.itemId);
		}
		else
		{
			if(rssItemModelForView.isFeatured == true)
			{
				newspaperImage.enabled = true ;
			}
			
			if(isCameFromSale)
			{
				ShowAnimation(this.transform.position,GFUtil.GetIconName(rssItemModelForView.itemId),rssItemModelForView.quantity + string.Empty,this.transform,true);
			}
			
			// Clearing the flag here means the animation plays only on the first refresh after a
			// sale.
			isCameFromSale = false ;
		}
	}
	
	private void CheckForLockItem(string itemName)
	{
		// The unlocked-items table is filled on demand whenever it holds fewer than two entries.
		if(LevelUpManager.getInstance().hashtableForUnlockedItems.Count < 2)
		{
			LevelUpManager.getInstance().PopulateInventoryItemsHashtable();
		}
		
		if(!LevelUpManager.getInstance().hashtableForUnlockedItems.ContainsKey(itemName))
		{
			// The level shown comes from GetUnlockingLevel, which falls back to 90.
			int level = GetUnlockingLevel(itemName);
			unlockedLevelLabel.text = level + string.Empty;
			lockedView.SetActive(true);
			
			bg.color = Color.grey;
			
			isLocked = true;
		}
	}

	private void ShowSoldSlot()
	{
		saleView.SetActive(false);
		soldView.SetActive(true);
		emptySlotText.enabled = false;
		
		personNameForSold.text = rssItemModelForView.buyerName;
		GFUtil.ShowProfileImage(rssItemModelForView.buyerId,persomImageForSold);
		coinsEarnedForSold.text = rssItemModelForView.price + string.Empty;
	}
	
	private void ShowSoldSlotAtFriend()
	{
		saleView.SetActive(true);
		soldView.SetActive(false);
		emptySlotText.enabled = false;
		
		// With the coin icon hidden, the price label shows SOLD and is moved to the fixed local
		// position (27, 8).
		coinImage.enabled = false ;
		
		itemImage.spriteName = GFUtil.GetIconName(rssItemModelForView.itemId);
		itemQuantity.text = rssItemModelForView.quantity + "x";
		itemPrice.text = "SOLD";
		itemPrice.transform.localPosition = new Vector3(27f,8f,0f);
	
		bg.color = Color.grey;
	}
	
	/// <summary>
	/// Hides both layouts and shows the empty-slot text; the newspaper badge is left as it was.
	/// </summary>
	private void UpdateSlotView()
	{
		saleView.SetActive(false);
		soldView.SetActive(false);
		emptySlotText.enabled = true;
	}

	/// <summary>
	/// The same isSubstract flag is passed to both the icon animation and the text animation.
	/// </summary>
	private void ShowAnimation(Vector3 pos, string iconName,string quantity, Transform parent,bool isSubstract )
	{
		GFUtil.ShowIconAnimationAtDialogCamera(pos,iconName,parent,isSubstract);
		GFUtil.ShowTextAnimationAtDialogCamera(pos,quantity,parent,isSubstract);
	}
	
	/// <summary>
	/// Returns the offerChance of the first offer whose name matches. If none matches, it logs an
	/// error and returns 90.
	/// </summary>
	private int GetUnlockingLevel(string itemName)
	{
		foreach(KeyValuePair<int, OffersModel> offer in GameController.GlobalCustomerData.offerList)
		{
			OffersModel model = offer.Value;
			
			if(model != null && model.name.Equals(itemName))
			{
				return model.offerChance;
			}
		}
			
		Debug.LogError("WHY Offer NOT Found" + itemName)	;
		return 90;
	}
	
}
