/*
 * Lets the player pick a stocked item, set a quantity and price, and list it in a roadside sale
 * slot. Awake builds one row per stocked item and selects the first list entry. SetSelectedItem
 * then derives the quantity range and the price range from stash count and offer reward.
 * Hold-to-repeat buttons run StartCounting, which steps the shared quantity and price fields until
 * release. PutOnSaleButtonClicked sends the listing through RSSManager, fills the slot, subtracts
 * the stock and closes the popup. Start separately shows the countdown of the featured-ad lock.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RSSItemSelectionView : MonoBehaviour
{
	/// <summary>
	/// Upper cap on the quantity of a product listing; a larger stash count is clamped to this.
	/// </summary>
	private int MAX_BOUND_PRODUCT = 10;
	/// <summary>
	/// Upper cap on the quantity of a crop listing, where crops are handled in steps of ten.
	/// </summary>
	private int MAX_BOUND_CROP = 100;

	[SerializeField]
	private GameObject errandBoyItemPrefab;
	[SerializeField]
	private Transform errandBoyItemParent;
	private ErrandBoyItemModel modelForType;
	[SerializeField]
	private UISprite selectedItem;
	[SerializeField]
	private UILabel itemName;
	[SerializeField]
	private UILabel quantityLabel;
	[SerializeField]
	private UILabel priceLabel;
	[SerializeField]
	private UILabel timerLabel;
	[SerializeField]
	private GameObject adsGameobject;
	[SerializeField]
	private GameObject adsFeatureGameobject;
	[SerializeField]
	private UISprite tickMark;
	[SerializeField]
	private GameObject itemNameDescription;
	[SerializeField]
	private UILabel itemNameDescriptionLabel;
	/// <summary>
	/// quantity, price and the MIN/MAX bounds below are reset by each SetSelectedItem call and then
	/// changed by the hold-to-repeat buttons.
	/// </summary>
	private int quantity;
	private int price;
	private bool isfeatured;
    [HideInInspector]
	public int selectedIndex;
	private int MAX_QUANTITY;
	private int MIN_QUANTITY;
	private int MAX_PRICE;
	private int MIN_PRICE;
	/// <summary>
	/// For products this is the reward of one unit; for crops it is the price of a bundle of ten.
	/// </summary>
	private int perItemCost;
	private bool isPressed;
	[SerializeField]
	private UISprite buttonBg;
	[SerializeField]
	private BoxCollider buttonCollider;
	[SerializeField]
	private CloseAndScaleButton closebutton;
	/// <summary>
	/// Seconds left on the featured-ad lock, counted down once a second by SetRemainingTimeText.
	/// </summary>
	private long remaingTimeInSeconds;
	void Awake()
	{
		// Touches on the grid are disabled while this popup is open.
		PopulateLevelUpItems ();
		DisableTouches ();
	}

	void Start()
	{
		ShowRemainingTime ();
	}

	void DisableTouches()
	{
		GameController.GridMovement.DisableTouchesCount ();
	}

	void OnDestroy()
	{

	}

	void PopulateLevelUpItems()
	{
		if (ErrandBoyManager.getInstance().errandBoyItemList!=null) 
		{
			foreach (ErrandBoyItemModel itemModel in ErrandBoyManager.getInstance().errandBoyItemList) 
			{
				if (StashManager.getInstance().getItemCount(itemModel.name)>0) 
				{
					AddItem (itemModel);
				}
			}

		}
		else
		{
			Debug.LogError("Level up items list is null");
		}
		// The first list entry is selected whether or not the player holds any; with zero stock
		// the sale button is disabled by the price setup.
		SetSelectedItem (ErrandBoyManager.getInstance().errandBoyItemList[0]);
	}

	void ShowDescriptionName()
	{
		// Cancelling first restarts the one-second timer, so quick reselection doesn't hide the
		// new name early.
		CancelInvoke ("OnSpriteRelease");
		OnSpritePress ();
		Invoke ("OnSpriteRelease",1f);
	}

	public void SetSelectedItem(ErrandBoyItemModel modelitem)
	{
		modelForType = modelitem;
		selectedItem.spriteName = modelitem.image;
		selectedItem.MakePixelPerfect ();
		// Starting at half scale lets the tween below grow the sprite to 0.9 with an elastic
		// overshoot over one second.
		selectedItem.transform.localScale = new Vector3 (0.5f,0.5f,1.0f);
		selectedItem.enabled = true;
		itemNameDescriptionLabel.text = GFUtil.GetPresentableName (modelitem.name);
		ShowDescriptionName ();
		Hashtable hash = new Hashtable ();
		hash.Add ("x", 0.9f);
		hash.Add ("y", 0.9f);
		hash.Add ("z", 0.9f);
		hash.Add ("time", 1);
		hash.Add ("easetype", "easeOutElastic");
		iTween.ScaleTo (selectedItem.gameObject, hash);

		if (modelitem.type.Equals (GFConstants.ItemType.Crop.ToString ())) 
		{
			SetPriceAndQuantityForCrop (modelitem);
		}
		else 
		{
			SetPriceAndQuantityForProduct (modelitem);

		}
	}

	/// <summary>
	/// Sets up a product listing. Quantity starts at the stash count capped at MAX_BOUND_PRODUCT,
	/// and price starts at the floor, unit reward times MAX_QUANTITY. The ceiling is three times
	/// that. Example: 12 in stash and a reward of 5 give quantity 10, price 50, MIN_PRICE 50 and
	/// MAX_PRICE 150.
	/// </summary>
	private void SetPriceAndQuantityForProduct(ErrandBoyItemModel modelItem)
	{

		int count = StashManager.getInstance ().getItemCount (modelItem.name);
		if (count > 0) 
		{
			if (count > MAX_BOUND_PRODUCT) 
			{
				MAX_QUANTITY = MAX_BOUND_PRODUCT;
				quantity = MAX_QUANTITY;
			}
			else 
			{
				MAX_QUANTITY = count;
				if (count == 1) {
					quantity = count;
				} else {
					quantity = count;
				}
			}
			MIN_QUANTITY = 1;
			EnableButton (true);
		}
		else 
		{
			// With none in stock everything is zeroed and listing is blocked.
			MAX_QUANTITY = 0;
			quantity = 0;
			MIN_QUANTITY = 0;
			EnableButton (false);
		}

		float itemPrice = 0;
		if (modelItem.type.Equals (GFConstants.ItemType.Special.ToString ())) 
		{
			itemPrice = GetSpecialItemPrice(modelItem.name);
		}
		else 
		{
			itemPrice = GetPrice (modelItem.name);
		}

		// Convert.ToInt32 rounds to nearest rather than truncating the float reward.
		perItemCost=Convert.ToInt32(itemPrice);
		MAX_PRICE = Convert.ToInt32 (itemPrice * MAX_QUANTITY);
		MAX_PRICE = MAX_PRICE * 3;
		if (quantity > 0) 
		{
			if (itemPrice == 1) 
			{
				price = Convert.ToInt32 (itemPrice * quantity);
			}
			else 
			{
				price =Convert.ToInt32(itemPrice * quantity);
			}
			MIN_PRICE = Convert.ToInt32(itemPrice * MAX_QUANTITY);
		}
		else
		{
			price = 0;
			MIN_PRICE = 0;
		}
		UpdateQuantityAndPriceLabels ();
	}

	/// <summary>
	/// Crops sell in tens, so fewer than 10 in stash disables selling. Example: 25 in stash with an
	/// offer reward of 3 gives quantity 25 and MIN_QUANTITY 10. MAX_PRICE is 3*25*3 = 225.
	/// perItemCost becomes 30 per ten, and price and MIN_PRICE both become 30*2.5 = 75.
	/// </summary>
	private void SetPriceAndQuantityForCrop(ErrandBoyItemModel modelItem)
	{
		int count = StashManager.getInstance ().getItemCount (modelItem.name);
		if (count>9) 
		{
			if (count > MAX_BOUND_CROP) 
			{
				MAX_QUANTITY = MAX_BOUND_CROP;
				quantity = MAX_QUANTITY;
			}
			else 
			{
				MAX_QUANTITY = count;
				quantity = count;
			}
			MIN_QUANTITY = 10;
			EnableButton (true);
		}
		else
		{
			MAX_QUANTITY = count;
			quantity = count;
			MIN_QUANTITY = count;
			EnableButton (false);
		}

		float itemPrice=0;
		if (modelItem.type.Equals (GFConstants.ItemType.Special.ToString ())) 
		{
			itemPrice = GetSpecialItemPrice(modelItem.name);
		}
		else 
		{
			itemPrice = GetPrice (modelItem.name);
		}
		MAX_PRICE = Convert.ToInt32 (itemPrice * MAX_QUANTITY);
		MAX_PRICE = MAX_PRICE * 3;
		// From here on itemPrice is the cost of ten crops, not one.
		itemPrice = itemPrice * 10;
		perItemCost = Convert.ToInt32 (itemPrice);
		if (quantity > 0) 
		{
			float tenProds = (quantity / 10f);
			float actualCost = itemPrice * tenProds;
			price =Convert.ToInt32(actualCost);
			float qtytenProds = (MAX_QUANTITY / 10f);
			float actualqtyCost = itemPrice * qtytenProds;
			MIN_PRICE = Convert.ToInt32(actualqtyCost);
		}
		else 
		{
			price = 0;
			MIN_PRICE = 0;
		}
		UpdateQuantityAndPriceLabels ();
	}

	void AddItem(ErrandBoyItemModel itemModel)
	{
		GameObject go = GameObject.Instantiate (errandBoyItemPrefab)as GameObject;
		if (go!=null)
		{
			go.transform.parent = errandBoyItemParent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			ErrandBoyItem erbItem = go.GetComponent<ErrandBoyItem>();
			erbItem.SetErrandBoyItemModel(itemModel,this);
		}
	}
		
	/// <summary>
	/// Looks up the item's reward in the global offer list by name. It logs an error and returns 0
	/// if no entry matches, which leaves price and its bounds at 0.
	/// </summary>
	private float GetPrice(string itemName)
	{
		foreach (KeyValuePair<int, OffersModel> entry in GameController.GlobalCustomerData.offerList)
		{
			OffersModel ofr = entry.Value;
			if (ofr != null && ofr.name.Equals(itemName))
			{
				return ofr.offerReward;
			}
		}

		Debug.LogError ("WHY Offer NOT Found" + itemName);
		return 0;
	}

	/// <summary>
	/// Names not in the switch fall through and return 0.
	/// </summary>
	int GetSpecialItemPrice(string itemname)
	{
		int price = 0;
		switch (itemname)
		{
		case "bolt":
			price = 90;
			break;
		case "plank":
			price = 130;
			break;
		case "nail":
			price = 170;
			break;
		case "tape":
			price = 200;
			break;
		}
		return price;
	}

	private void UpdateQuantityAndPriceLabels()
	{
		quantityLabel.text = quantity + "x";
		priceLabel.text = price+"";
	}

	/// <summary>
	/// Quantity is bounded by MAX_QUANTITY. Each step recomputes price as the floor for the new
	/// quantity and the ceiling as three times that, so any manual price change is lost. For crops
	/// the price uses integer division, quantity/10, so a partial ten adds nothing to price.
	/// Reaching the bound ends the hold by calling OnRelease.
	/// </summary>
	private void IncreaseQuantity()
	{
		if (quantity < MAX_QUANTITY) 
		{
			if (IsCrop ()) 
			{
				quantity = quantity + 10;
				price = perItemCost * (quantity / 10);
				MIN_PRICE = Convert.ToInt32(perItemCost * quantity / 10);
				MAX_PRICE = MIN_PRICE * 3;
			}
			else 
			{
				quantity += 1;
				if (perItemCost > 1) 
				{
					price = perItemCost * quantity;
				}
				else 
				{
					price = perItemCost * quantity;
				}
				MIN_PRICE = Convert.ToInt32(perItemCost * quantity);
				MAX_PRICE = MIN_PRICE * 3;
			}

		}
		else
		{
			OnRelease ();
		}
		UpdateQuantityAndPriceLabels ();
	}

	private void DecreaseQuantity()
	{
		if (quantity > MIN_QUANTITY)
		{
			if (IsCrop ()) 
			{
				// This guard stops a crop quantity from dropping below the minimum of ten in one
				// step.
				if ((quantity-10) < MIN_QUANTITY) 
				{
					return;
				}
				quantity = quantity - 10;
				price =  perItemCost * (quantity / 10);
				MIN_PRICE = Convert.ToInt32(perItemCost * quantity / 10);
				MAX_PRICE = MIN_PRICE * 3;
			}
			else 
			{
				
				quantity -= 1;
				if (perItemCost > 1) 
				{
					price = perItemCost * quantity;
				}
				else 
				{
					price = perItemCost * quantity;
				}
				MIN_PRICE = Convert.ToInt32(perItemCost * quantity);
				MAX_PRICE = MIN_PRICE * 3;

			}
		}
		else
		{
			OnRelease ();
		}
		UpdateQuantityAndPriceLabels ();
	}

	/// <summary>
	/// multiple comes from StartCounting and grows while the button is held. Price is clamped to
	/// MAX_PRICE either way.
	/// </summary>
	private void IncreasePrice(int multiple=1)
	{
		if (price < MAX_PRICE) 
		{
			price += (1 * multiple);
			if (price >= MAX_PRICE) 
			{
				price = MAX_PRICE;
			}
		}
		else 
		{
			price = MAX_PRICE;
		}
		UpdateQuantityAndPriceLabels ();
	}

	/// <summary>
	/// Clamps to MIN_PRICE, which is the floor value for the current quantity.
	/// </summary>
	private void DecreasePrice(int multiple=1)
	{
		if (price > MIN_PRICE)
		{
			price -= (1 * multiple);
			if (price <= MIN_PRICE) 
			{
				price = MIN_PRICE;
			}
		}
		else 
		{
			price = MIN_PRICE;
		}
		UpdateQuantityAndPriceLabels ();
	}

	bool IsCrop()
	{
		if (modelForType.type.Equals(GFConstants.ItemType.Crop.ToString ()))
		{
			return true;
		}
		return false;
	}

	public void PressIncreaseQuantity()
	{
		AudioBox.PlayAudio ("tap");
		isPressed = true;
		StartCoroutine(StartCounting(true,true));
	}

	public void PressDecreaseQuantity()
	{
		AudioBox.PlayAudio ("tap");
		isPressed = true;
		StartCoroutine(StartCounting(false,true));
	}

	public void PressIncreasePrice()
	{
		AudioBox.PlayAudio ("tap");
		isPressed = true;
		StartCoroutine(StartCounting(true,false));
	}
	public void PressDecresePrice()
	{
		AudioBox.PlayAudio ("tap");
		isPressed = true;
		StartCoroutine(StartCounting(false,false));
	}

	/// <summary>
	/// Clearing isPressed makes the StartCounting loop exit at its next check.
	/// </summary>
	public void OnRelease()
	{
		isPressed = false;
		StopCoroutine ("StartCounting");
	}

	/// <summary>
	/// Repeats one of four actions while the button is held, and it speeds up as it goes. The wait
	/// starts at 0.2 s and shrinks by 0.02 s per tick. The price step grows 1, 6, 11, … and stops
	/// growing once it reaches 501. Only the price actions use multiple; the quantity steps stay at
	/// 1 or 10.
	/// </summary>
	IEnumerator StartCounting(bool isIncrement,bool isQuantity)
	{
		float delay = 0.2f;
		int multiple = 1;
		while (isPressed) {

			if (isIncrement && isQuantity) {
				IncreaseQuantity ();

			} else if (!isIncrement && isQuantity) {
				DecreaseQuantity ();

			} else if (isIncrement && !isQuantity) {
				IncreasePrice (multiple);

			} else if (!isIncrement && !isQuantity) {
				DecreasePrice (multiple);

			}

			if (multiple < 500) {
				multiple = multiple + 5;
			}
			if (delay >= 0.0f) {
				delay = delay - 0.02f;
			}
			yield return new WaitForSeconds (delay);
		}
	}

	void EnableButton(bool val)
	{
		if (val) 
		{
			buttonBg.color = Color.white;
			buttonCollider.enabled = true;
		}
		else
		{
			buttonBg.color = Color.grey;
			buttonCollider.enabled = false;
		}
	}

	/// <summary>
	/// The listing uses the current quantity, price, featured flag and selectedIndex. The footer
	/// passed is the "Android__" form of the marker. The last flag is true if either the boat-item
	/// check or the tree check in GFUtil returns true.
	/// </summary>
	public void PutOnSaleButtonClicked()
	{
		AudioBox.PlayAudio ("pop");
		System.String _strVersionBase = _SysNs.VersionManager.VersionMarker;
		string _strVersionFooter = "Editor__" + _strVersionBase;
		_strVersionFooter = "Android__" + _strVersionBase;
		bool putAnyBoatItemSale = GFUtil.IsPutAnyBoatItemOnHelp();

		if (!putAnyBoatItemSale) 
		{
			putAnyBoatItemSale = GFUtil.IsPutAnyTreeOnHelp ();
		}

        RSSItemModel model = new RSSItemModel(GameController.GetUserId(null), GameStateManager.Instance().User.UserName, modelForType.name, quantity, price, 1, isfeatured, selectedIndex, _strVersionFooter, putAnyBoatItemSale);
		RSSManager.getInstance().PutOnSale(model);
		UpdateSlot (model);
		// The stash is reduced right away, in the same call that starts the server request.
		UpdateInGameQuantity (model.itemId, model.quantity);
		closebutton.Close ();
	}

	void UpdateInGameQuantity(string itemName,int quantity)
	{
		StashManager.getInstance().updateItem(itemName,quantity,arithMatic.subtract);
	}

	void UpdateSlot(RSSItemModel itemModel)
	{
		GameObject RSSpanel = GameObject.FindGameObjectWithTag ("RSSPrefab");
		if (RSSpanel != null) 
		{
			RoadSideView view = RSSpanel.GetComponent<RoadSideView> ();
			if (view != null) 
			{
				view.UpdateSlot (selectedIndex,itemModel);
			}
		}
		// A featured listing locks the free featured ad for five minutes of server time.
		if (itemModel.isFeatured) 
		{
			RSSManager.getInstance().LockFreeAdForMinutes(5);//5 mintues
		}
	}

	/// <summary>
	/// Spends 2 diamonds to clear the ad lock and mark the listing as featured. With fewer than 2
	/// diamonds it opens the purchase screen instead.
	/// </summary>
	public void SpeedUpButtonOnClick()
	{
		if (GameStateManager.Instance().User.Diamonds >= 2) 
		{
			GameStateManager.Instance().User.setDiamonds (2,arithMatic.subtract);
			AudioBox.PlayAudio ("speedup");
			adsGameobject.SetActive (false);
			adsFeatureGameobject.SetActive (true);
			isfeatured = true;
			RSSManager.getInstance().MakeFreeAdAvailable();
			tickMark.enabled = true;
		}
		else 
		{
			GameController.OpenPurchasementScreen ();
		}
	}

	public void FeatureButtonOnClick()
	{
		AudioBox.PlayAudio ("tap");
		tickMark.enabled = !isfeatured;
		isfeatured = !isfeatured;
	}


	/// <summary>
	/// The lock is active while server ticks are below the saved ticks. A saved value of 0, meaning
	/// none or cleared, always shows the feature option. Ticks are converted to whole seconds, so
	/// 25,000,000 ticks give 2 s.
	/// </summary>
	private void ShowRemainingTime()
	{

		long savedTime = RSSManager.getInstance ().GetSavedTimeofAd();

		long serverdateTime=GFUtil.GetServerTime().Ticks;
		if (serverdateTime < savedTime)
		{
			adsGameobject.SetActive (true);
			adsFeatureGameobject.SetActive (false);
			long ticksdiff = savedTime - serverdateTime;
			remaingTimeInSeconds = ticksdiff / TimeSpan.TicksPerSecond;
			InvokeRepeating ("SetRemainingTimeText", 0, 1);
		}
		else 
		{
			adsGameobject.SetActive (false);
			adsFeatureGameobject.SetActive (true);
		}

	}


	void SetRemainingTimeText()
	{
		// Stops at zero without hiding the timer or switching back to the feature option.
		if (remaingTimeInSeconds >0) 
		{
			timerLabel.text = MathUtil.getFormattedTimeErrandBoy (remaingTimeInSeconds);
			remaingTimeInSeconds--;
		} 
	}

	public void OnSpritePress()
	{
		itemNameDescription.SetActive (true);
	}

	public void OnSpriteRelease()
	{
		itemNameDescription.SetActive (false);
	}
}
