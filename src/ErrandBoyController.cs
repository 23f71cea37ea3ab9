/*
 * Drives the errand boy from a tap on the character through a level gate, the tutorial, a paid
 * unlock window and a state machine held by ErrandBoyManager that picks the inventory, search
 * result, collect or sleeping dialog. Every timer is a server-time tick count stored as a string
 * in PlayerPrefs: the paid unlock expiry, a two-hour wait after each delivery, an unavailability
 * time and the start of the next discount offer. A search runs in steps: SearchErrandBoyItem sends
 * the character away and fills searchedItems one second later, ShowSearchItemsUI reads that table,
 * and BuyErrandBoyItem places the chosen quantity on the board. Discount removal is scheduled by
 * name with Invoke and can be cancelled by the buy-again view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ErrandBoyController : MonoBehaviour 
{

	[SerializeField]
	private ErrandBoyAnimation errandBoyAnimation=null;
	[SerializeField]
	private ErrandBoyBuyItem errandBoyBuyItem=null;

	[HideInInspector]
	public string imageNameForBallon;
	private int selectedQuantity;
	/// <summary>
	/// PopulateSearchModel fills this with keys quantity1, quantity2 and so on, plus price and
	/// image. ShowSearchItemsUI and BuyErrandBoyItem read the entries back with casts.
	/// </summary>
	private Hashtable searchedItems=new Hashtable();
	private string selectedItemName=string.Empty;

	public void ArriveErrandBoyOnce () {
		errandBoyAnimation.ArriveErrandBoyOnce ();
	}

	private bool isErrandBoyTutorialCompleted(){
		if (PlayerPrefs.GetInt ("ErrandBoyTutorialComplete", 0) == 1) {
			// Also arms the first discount offer once the tutorial is done, because this check
			// runs on every tap.
			LockDiscountOffer ();
			return true;
		}
		return false;
	}
	
	public void OnClick(){
		PinchController.IsCancelClick = true;
		AudioBox.PlayAudio ("tap");
        // Levels 1 to 10 only get a message; level 11 is the first that passes.
        if (GameStateManager.Instance().User.Level > 10)
        {
            if (!isErrandBoyTutorialCompleted())
            {
                ShowTutorialUI();
                return;
            }
            // On the first tap after the tutorial no expiry is saved yet, so three free days are
            // granted and the unlock check below passes.
            UnlockFirstTime();
            if (IsErrandBoyUnlocked())
            {
                switch (ErrandBoyManager.getInstance().GetErrandBoyState())
                {
                    case ErrandBoyManager.ErrandBoyState.idle:
                        ShowInventoryUI();
                        break;
                    case ErrandBoyManager.ErrandBoyState.searchItem:
                        ShowSearchItemsUI();
                        break;
                    case ErrandBoyManager.ErrandBoyState.buyItem:
                        errandBoyBuyItem.CollectItem();
                        break;
                    case ErrandBoyManager.ErrandBoyState.sleeping:
                        // Once the two-hour wait set after a delivery has passed, the sleeping
                        // state falls back to idle and opens the inventory.
                        if (IsErrandBoyAvailableAfterHours())
                        {
                            ErrandBoyManager.getInstance().SetErrandBoyState(ErrandBoyManager.ErrandBoyState.idle);
                            ShowInventoryUI();
                        }
                        else
                        {
                            ShowSleepingUI();
                        }
                        break;
                }
            }
            else
            {
                ShowBuyAgainUI();
            }
        }
        else
        {
            GameController.DisplayOnScreenMessage("Poppy unlocks \n at level " + 11, transform.position.x, transform.position.y);
        }
		
	}

	public bool IsErrandBoyUnlocked(){
		long currTime = GFUtil.GetServerTime ().Ticks;
		long lockedTime = GetSavedTime ();
        // With no saved expiry the stored value is 0, so the boy counts as locked.
        if (currTime < lockedTime) {
			return true;
		} 
		return false;
	}

	private bool IsErrandBoyAvailableAfterHours(){
		long currTime = GFUtil.GetServerTime ().Ticks;
		long lockedTime = GetLockedHoursTime ();
		if (currTime > lockedTime) {
			return true;
		} 
		return false;
	}

	public bool isErrandBoyDiscountAvailable(){
		long currTime = GFUtil.GetServerTime ().Ticks;
		long lockedTime = GetLockedDiscountOfferTime ();
		// -99 means no offer time was ever stored; otherwise the offer is open once server time
		// passes the stored start.
		if (currTime > lockedTime && lockedTime != -99) {
			return true;
		} 
		return false;
	}

	public bool IsErrandBoyUnavailabilityExpires(){
		long currTime = GFUtil.GetServerTime ().Ticks;
		long lockedTime = GetSavedUnavailableTime ();
		if (currTime > lockedTime) {
			return true;
		} 
		return false;
	}

	private void UnlockFirstTime(){
		if (!PlayerPrefs.HasKey ("errandBoyRemainingTime")) {
			UnlockErrandBoyForDays (3);
		} 
	}

	private void isErrandBoyUnlocked(){
		// Stores the current server date as MM/dd/yyyy when it differs from the saved one.
		if (PlayerPrefs.GetString ("errandBoyDate") != GFUtil.GetServerTime ().ToString ("MM/dd/yyyy")) {
			PlayerPrefs.SetString ("errandBoyDate", GFUtil.GetServerTime ().ToString ("MM/dd/yyyy"));
		}
	}

	public long GetSavedUnavailableTime(){
		long time = 0;
		if (PlayerPrefs.HasKey ("errandBoyReavailableTime")) {
			time = System.Convert.ToInt64 (PlayerPrefs.GetString ("errandBoyReavailableTime"));
		} else {
			time = 0;
		}
		return time;
	}

	public long GetSavedTime(){
		long time = 0;
		if (PlayerPrefs.HasKey ("errandBoyRemainingTime")) {
			time = System.Convert.ToInt64 (PlayerPrefs.GetString ("errandBoyRemainingTime"));
		} else {
			time = 0;
		}
		return time;
	}

	public long GetLockedHoursTime(){
		long time = 0;
		if (PlayerPrefs.HasKey ("errandBoyNextAvailableTime")) {
			time = System.Convert.ToInt64 (PlayerPrefs.GetString ("errandBoyNextAvailableTime"));
		} else {
			time = 0;
		}
		return time;
	}

	public long GetLockedDiscountOfferTime(){
		long time = 0;
		if (PlayerPrefs.HasKey ("errandBoyDiscountOfferTime")) {
			time = System.Convert.ToInt64 (PlayerPrefs.GetString ("errandBoyDiscountOfferTime"));
		} else {
			// isErrandBoyDiscountAvailable checks for this sentinel; the other getters return 0
			// when their key is absent.
			time = -99;
		}
		return time;
	}

	private void ShowBuyErrandBoyUI(){
		Debug.Log ("show errand boy buy screen");
	} 

	private void ShowInventoryUI(){
        GFUtil.ShowErrandBoyPopup();
        Debug.Log("show inventory on errand boy");
	}

	private void ShowTutorialUI(){
		// Each dialog is loaded from Resources. The dialog camera and its UICamera are then
		// enabled, and the prefab is parented under the camera at unit scale and at the origin.
		GameObject obj = (GameObject) Instantiate (Resources.Load ("ErrandBoy/ErrandBoyTutorialPrefab")) as GameObject;
		if (obj != null) {
			GameObject cameraObject = GameObject.FindWithTag ("DialogCamera");
			cameraObject.GetComponent <Camera> ().enabled=true;
			cameraObject.GetComponent <UICamera> ().enabled=true;
			obj.transform.parent = cameraObject.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
	}

	private void ShowSleepingUI(){
        GameObject obj = (GameObject)Instantiate(Resources.Load("ErrandBoy/ErrandBoySleepingPrefab")) as GameObject;
        if (obj != null)
        {
            GameObject cameraObject = GameObject.FindWithTag("DialogCamera");
            cameraObject.GetComponent<Camera>().enabled = true;
            cameraObject.GetComponent<UICamera>().enabled = true;
            obj.transform.parent = cameraObject.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        }
    }

	private void ShowBuyAgainUI(){
        GameObject obj = (GameObject) Instantiate (Resources.Load ("ErrandBoy/ErrandBoyBuyAgainPrefab")) as GameObject;
        if (obj != null) {
        	GameObject cameraObject = GameObject.FindWithTag ("DialogCamera");
        	cameraObject.GetComponent <Camera> ().enabled=true;
        	cameraObject.GetComponent <UICamera> ().enabled=true;
        	obj.transform.parent = cameraObject.transform;
        	obj.transform.localScale = Vector3.one;
        	obj.transform.localPosition = Vector3.zero;
        }
    }

    private void LockDiscountOffer(){
		// The flag makes this one-shot until RemoveDiscounts resets it, so repeated taps neither
		// push the offer further out nor reroll the percentage.
		if(PlayerPrefs.GetInt("IsDiscountOfferSet",0)==0){
			PlayerPrefs.SetInt("IsDiscountOfferSet",1);
			int days = UnityEngine.Random.Range (2,3);
			LockDiscountOfferForDays (days);
		}
	}

	private void ShowSearchItemsUI(){
		GameObject obj = (GameObject) Instantiate (Resources.Load ("ErrandBoy/ErrandBoySearchPrefab")) as GameObject;
		if (obj != null) {
			ErrandBoySearchView searchView=obj.GetComponent<ErrandBoySearchView>();
			if(searchView!=null){
				// Expects PopulateSearchModel to have finished, at least one second after
				// SearchErrandBoyItem, and to have added at least three quantities.
				searchView.ShowErrandBoyUI((int)searchedItems["quantity1"],
					(int)searchedItems["quantity2"],
					(int)searchedItems["quantity3"],
					(float)searchedItems["price"],
					(string)searchedItems["image"]);
				GameObject cameraObject = GameObject.FindWithTag ("DialogCamera");
				cameraObject.GetComponent <Camera> ().enabled=true;
				cameraObject.GetComponent <UICamera> ().enabled=true;
				obj.transform.parent = cameraObject.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
			}
		}
	}

    public void UnlockErrandBoyForDays(int days){
		// The expiry is now plus the given days, saved as a tick string; calling again replaces
		// the previous expiry rather than adding to it.
		long remainingTime = GFUtil.GetServerTime().AddDays((double)days).Ticks;
		PlayerPrefs.SetString ("errandBoyRemainingTime", System.Convert.ToString (remainingTime));
	}

	private void LockDiscountOfferForDays(int days){
		long remainingTime = GFUtil.GetServerTime().AddDays((double)days).Ticks;
		PlayerPrefs.SetString ("errandBoyDiscountOfferTime", System.Convert.ToString (remainingTime));
		// Picks 1, 2 or 3, since the integer upper bound is exclusive; the buy-again view turns
		// these into 10, 20 or 30 percent.
		int discount = UnityEngine.Random.Range (1, 4);
		PlayerPrefs.SetInt ("errandBoyDiscountPercentage", discount);
	}

    private void LockErrandBoyForHours(int hours){
		long remainingTime = GFUtil.GetServerTime().AddHours((double)hours).Ticks;
		PlayerPrefs.SetString ("errandBoyNextAvailableTime", System.Convert.ToString (remainingTime));
	}

	private void UnavailableErrandBoyForHours(int hours){
		long remainingTime = GFUtil.GetServerTime().AddHours((double)hours).Ticks;
		PlayerPrefs.SetString ("errandBoyReavailableTime", System.Convert.ToString (remainingTime));
	}

	public void ShowNiceWorkUI(){
        GameObject obj = (GameObject) Instantiate (Resources.Load ("ErrandBoy/ErrandBoyNiceWorkPrefab")) as GameObject;
		if (obj != null) {
			GameObject cameraObject = GameObject.FindWithTag ("DialogCamera");
			cameraObject.GetComponent <Camera> ().enabled=true;
			cameraObject.GetComponent <UICamera> ().enabled=true;
			obj.transform.parent = cameraObject.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
	}

	public void BuyErrandBoyItem(int quantity){
		selectedQuantity = quantity;
		// The image comes from the last search and the name from SearchErrandBoyItem. The item
		// stays hidden until PlaceBuyItemOnBoard calls EnableSprite.
		errandBoyBuyItem.SetSprite((string)searchedItems["image"], selectedItemName, selectedQuantity);
		errandBoyAnimation.LeaveErrandBoy ();
	}

	public void PlaceBuyItemOnBoard(){
		errandBoyBuyItem.EnableSprite (true);
		// Starts the two-hour wait that the sleeping state checks.
		SetNextAvailabilityTime ();
	}

    public void SetNextAvailabilityTime(){
        LockErrandBoyForHours (2);
	}

	public void SearchErrandBoyItem(ErrandBoyItemModel selectedItemModel){
        if (selectedItemModel != null) {
            errandBoyAnimation.LeaveErrandBoy();
            selectedItemName = selectedItemModel.name;
            StartCoroutine (PopulateSearchModel (selectedItemModel.name,selectedItemModel.type,selectedItemModel.image));
        }
    }

	private IEnumerator PopulateSearchModel(string itemName,string itemType,string imageName){
		// Until this delay ends, searchedItems still holds the previous search.
		yield return new WaitForSeconds (1f);
		searchedItems.Clear();
		int counter=1;
		ErrandBoySearchItemModel model=ErrandBoyManager.searchedItemDic[itemType];
		if(model!=null){
			foreach(SearchOffer offer in model.searchOffersList){
				int minValue=offer.minValue;
				int maxValue=offer.maxValue;
				int quantity=UnityEngine.Random.Range(minValue,maxValue);
				// Crop quantities snap to tens: 34 becomes 3.4 and rounds to 30, while 36 rounds
				// to 40.
				if(itemType.Equals(GFConstants.ItemType.Crop.ToString())){
					quantity=Mathf.RoundToInt(quantity/10f)*10;	
				}
				searchedItems.Add("quantity"+(counter++),quantity);
			}
			// Special items use fixed prices; others take half the offer reward, e.g. a reward of
			// 40 gives 20. Both branches store a float, so the unboxing cast in ShowSearchItemsUI
			// matches.
			if(itemType.Equals(GFConstants.ItemType.Special.ToString())){
				float price=GetSpecialItemPrice(itemName);
				searchedItems.Add("price",price);
			}else{
				float price=GetPrice(itemName);
				price/=2;
				searchedItems.Add("price",price);
			}
			this.imageNameForBallon=imageName;
			searchedItems.Add("image",imageName);
		}
	}

	/// <summary>
	/// Searches the customer offers linearly by name and returns 0 when none matches.
	/// </summary>
	public float GetPrice(string itemName){
		foreach(KeyValuePair<int, OffersModel> pair in GameController.GlobalCustomerData.offerList){
			OffersModel model=pair.Value;
			if(model != null && model.name.Equals(itemName)){
				return model.offerReward;
			}
		}
		Debug.Log("WHY Offer NOT Found"+itemName);
		return 0;
	}

    private int GetSpecialItemPrice(string itemname){
		int price = 0;
		// Names outside the four listed cost 0.
		switch (itemname) 
		{
		case "bolt":
			price = 60;
			break;
		case "plank":
			price = 90;
			break;
		case "nail":
			price = 120;
			break;
		case "tape":
			price = 150;
			break;
		}
		return price;
	}

    public void DeductCoinAnimation(int cash){
    	float currentXPosition=transform.position.x;
    	float currentYPosition=transform.position.y+1f;
    	// The icon starts one unit above this object and shows the deducted amount.
    	StartCoroutine(GameController.MoveOnScreenIconAfterDelay(0,new Vector3(currentXPosition,currentYPosition, transform.position.z),
    		                                                    new Vector2(0,-3f),4f,0,"icon_gold","- "+cash,null));
    }

    public void DeductDiamondAnimation(int cash){
    	float currentXPosition=transform.position.x;
    	float currentYPosition=transform.position.y+1f;
    	StartCoroutine(GameController.MoveOnScreenIconAfterDelay(0,new Vector3(currentXPosition,currentYPosition, transform.position.z),
    		new Vector2(0,-3f),4f,0,"icon_diamonds","- "+cash,null));
    }

    public void AssignItemAnimation(string spriteName,int amount){
    	// Starts 1.3 units left of this object and shows the collected amount with a plus sign.
    	float currentXPosition=transform.position.x-1.3f;
    	float currentYPosition=transform.position.y;
    	StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0,new Vector3(currentXPosition,currentYPosition,
    		transform.position.z),currentYPosition+1f,0.5f,0,spriteName, "+ "+amount,null));
    }

    public void StopRemoveDiamonds() {
		// Cancels every pending RemoveDiscounts call on this component that
		// RemoveDiscountAfterInterval scheduled.
		CancelInvoke("RemoveDiscounts");
	}

	public void RemoveDiscountAfterInterval(int interval=0) {
		// The interval is in seconds and the method is found by name, so renaming RemoveDiscounts
		// silently breaks this call and StopRemoveDiamonds.
		Invoke ("RemoveDiscounts", interval);
	}

	void RemoveDiscounts() {
		ErrandBoyAnimation.isDiscountActive = false;
		// The flag is reset and a new offer locked only while the current offer window is open, so
		// the next offer starts days from now with a new percentage.
		if (isErrandBoyDiscountAvailable()) {
			PlayerPrefs.SetInt ("IsDiscountOfferSet",0);
			errandBoyAnimation.PlayBallonAnimation ();
			LockDiscountOffer ();
		}
	}
}
