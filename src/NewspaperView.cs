/*
 * Shows other players' newspaper ads four at a time, with left and right page numbers. Start shows
 * a loading indicator and requests the ads from RSSHandler. The callback parses the JSON on a
 * coroutine, stores the ads in NewspaperManager, drops items the player has not unlocked and draws
 * the current page. The buttons move pageNumber and redraw, and tapping an item loads that
 * player's farm and closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class NewspaperView : MonoBehaviour
{
	[SerializeField]
	private GameObject newGameAd;
	[SerializeField]
	private	UISprite nextButton;
	[SerializeField]
	private	UISprite previousButton;
	[SerializeField]
	private	CloseAndScaleButton closeandscaleButton;
	[SerializeField]
	private UILabel leftPageNumber;
	[SerializeField]
	private UILabel rightPageNumber;
	
	[SerializeField]
	private NewspaperItemView[] items;	
	/// <summary>
	/// Pages of four items, computed in UpdateView; a single page is stored as 0.
	/// </summary>
	private int MAX_PAGES;
	/// <summary>
	/// After DisplayNewspaper this is the same list object as NewspaperManager's NewsItemsList, so
	/// removing locked items also changes the manager's list.
	/// </summary>
	private List<RSSItemModel> itemlist = new List<RSSItemModel>();
	
	private GameObject newspaper;
	public Texture defaultTexture;
	public UIPanel newspaperPanel;
	public static bool updateData = false;
	private int pageNumber = 0;
	public static bool failureReturn;
	
	void Start()
	{
		NewspaperManager.getInstance().shouldUpdateNewspaper = true;
		GFUtil.ShowLoadingIndicator(true,false);
		EnablePreviousButton(false);	
        GFUtil.ShowFarmNamePopup();
		
		Singleton< RSSHandler >.Instance.getNewsPaperAds( GameController.GetUserId( null ), 
							new System.Action<string>(OnCompleteNewspaperData ) );
	}
	
	[System.Serializable]
	public class NewspaperItemView
	{
		public UISprite itemImage;
		public UITexture friendImage;
		
		public UILabel itemQuantity;
		public UILabel itemPrice;
		public UILabel itemName;
		public UILabel friendName;
		public UISprite exclaiminationMark;
	}
	
	public void CloseNewspaper()
	{
		NewspaperManager.getInstance().UpdateNewspaperData();	
		DeductionAnimation.instance.CleanMemoryAfterTime(2);
		closeandscaleButton.Close();
	}
	
	public void SetNewspaperControllerObject( GameObject obj )
	{
		newspaper = obj;	
	}
	
	
	/// <summary>
	/// An item counts as locked when its id is not a key in LevelUpManager's unlocked-items table.
	/// </summary>
	private bool CheckForLockItem(string itemName)
	{
		if(	!LevelUpManager.getInstance().hashtableForUnlockedItems.ContainsKey(itemName))			
			return true;
		
		return false;	
		
	}
	
	/// <summary>
	/// Removal happens in a second loop because changing a List inside its own foreach throws.
	/// </summary>
	private void RemoveLockedItemsFromList()
	{
		List<RSSItemModel> tempList = new List<RSSItemModel>();
		
		foreach(RSSItemModel model in itemlist)
		{
			if( CheckForLockItem(model.itemId) )
			{
				Debug.Log( model.itemId + " is locked so removed" );
				tempList.Add(model);	
			}	
		}
		
		foreach(RSSItemModel model in tempList)
		{
			itemlist.Remove(model);	
		}
		
	}
	
	
	/// <summary>
	/// Needs Response.data.newsPaperAds. A missing level or bad JSON throws, is caught and printed,
	/// and DisplayNewspaper is then not reached.
	/// </summary>
	private IEnumerator LoadNewsData( string jsonString_ )
	{
		try 
		{
			
			ELMap tempJsonMap		= new ELMap( Utils.JsonSerializer.Decode( jsonString_ ) as Hashtable );
			ELMap jsonMapRequired_ = tempJsonMap.GetProperty("Required") as ELMap;
			ELMap jsonMaptemp_ = tempJsonMap.GetProperty("Response") as ELMap;
			ELMap jsonMap_ = jsonMaptemp_.GetProperty("data") as ELMap;
			
				PopulateNewsList(jsonMap_);
		}
		catch( System.Exception e )
		{
			MonoBehaviour.print("Exception: " + e);
		}	
		yield return null;
	}
	
	
	void PopulateNewsList( ELMap jsonMap_ )
	{
		NewspaperManager.getInstance().NewsItemsList = new List<RSSItemModel>();
		
		IList newsList = jsonMap_.GetIList("newsPaperAds");
		if (newsList != null)
		{
			foreach (ELMap elm in newsList)
			{			
				RSSItemModel model_ = new RSSItemModel(elm);
				
				NewspaperManager.getInstance().NewsItemsList.Add(model_);
				
			}
		}
		DisplayNewspaper();
	}
	
	
	void DisplayNewspaper()
	{
		
		itemlist = NewspaperManager.getInstance().NewsItemsList;
		RemoveLockedItemsFromList();
		UpdateView(pageNumber);
		GFUtil.ShowLoadingIndicator(false, false);	
		// The button states are applied one second later, not at once.
		Invoke("EnableDisableButtons", 1.0f);
	}
	
	
	/// <summary>
	/// The literal replies "error" and "exception" mark a failed request: the indicator is hidden
	/// and nothing is drawn.
	/// </summary>
	public void OnCompleteNewspaperData(string response)
	{
		Debug.LogError("PostItemOnSaleComplete :" + response);
		
		if (response.Equals("error") || response.Equals("exception"))
		{
			GFUtil.ShowLoadingIndicator(false, false);
			return;
		}
		
		
		StartCoroutine(LoadNewsData(response));
	}
	
	private void UpdateView(int page)
	{
		// Example: 9 items give ceil(2.25) = 3 pages, and 4 items give 1, which becomes 0. With
		// either 0 or 1, page 0 already meets pageNumber >= MAX_PAGES - 1, so next is disabled.
		MAX_PAGES = Mathf.CeilToInt(itemlist.Count / 4f);
		if(MAX_PAGES==1)
			MAX_PAGES=0;
		
		// An empty list, for instance after every ad was filtered out as locked, shows a message
		// at the newspaper object's position and closes the view.
		if(itemlist.Count <= 0)
		{
			GameController.DisplayOnScreenMessage( "No ads available,\n try again in few minutes.", 
									newspaper.transform.position.x, newspaper.transform.position.y);
			CloseNewspaper();
			return;
		}
		
		newspaperPanel.alpha = 1f;
		Debug.Log("pages" + MAX_PAGES);
		int item1 = 0+ 4*page;
		int item2 = 1+ 4*page;
		int item3 = 2+ 4*page;
		int item4 = 3+ 4*page;
		
		
		// Slot s shows itemlist[s + 4 * page] if it exists. Otherwise the parent of its price
		// label is deactivated, and UpdateItemView turns it back on.
		if (itemlist.Count > item1)
		{
			UpdateItemView(0, itemlist[item1]);
		}
		else
		{
			items[0].itemPrice.transform.parent.gameObject.SetActive(false);
		}
		
		if (itemlist.Count > item2)
		{
			UpdateItemView(1, itemlist[item2]);
		}
		else
		{
			items[1].itemPrice.transform.parent.gameObject.SetActive(false);
		}
		
		if (itemlist.Count > item3)
		{
			UpdateItemView(2, itemlist[item3]);
		}
		else
		{
			items[2].itemPrice.transform.parent.gameObject.SetActive(false);
		}
		
		if (itemlist.Count > item4)
		{
			UpdateItemView(3, itemlist[item4]);
		}
		else
		{
			items[3].itemPrice.transform.parent.gameObject.SetActive(false);
		}
		
		UpdatePageNumbers();
	}
	
	private void UpdatePageNumbers()
	{
		// Each index covers two printed pages: page 0 shows 1 and 2, and page 1 shows 3 and 4.
		leftPageNumber.text = ( ( pageNumber ) + ( 1 + pageNumber ) )+"";
		rightPageNumber.text = ( ( pageNumber ) + ( 2 + pageNumber ) )+"";
	}
	
	private void UpdateItemView(int itemnumber, RSSItemModel itemmodel)
	{
		items[itemnumber].itemImage.spriteName = GFUtil.GetIconName(itemmodel.itemId);
		items[itemnumber].itemImage.MakePixelPerfect();
		items[itemnumber].itemQuantity.text = itemmodel.quantity + "";
		items[itemnumber].itemPrice.text = itemmodel.price + "";
		items[itemnumber].itemName.text = GFUtil.GetPresentableName(itemmodel.itemId);
		items[itemnumber].friendName.text = itemmodel.userName;
		items[itemnumber].itemPrice.transform.parent.gameObject.SetActive(true);
		items[itemnumber].friendImage.mainTexture = defaultTexture;
		GFUtil.ShowProfileImage(itemmodel.userId, items[itemnumber].friendImage);
		
		if(itemmodel.isNeedHelp)
			items[itemnumber].exclaiminationMark.enabled = true;
		else
			items[itemnumber].exclaiminationMark.enabled = false;
	}
	
	public void NextButtonOnClick()
	{
		AudioBox.PlayAudio("MailBoxLeftRight");
		// pageNumber is not bounded here; staying in range depends on EnableDisableButtons
		// disabling the buttons at the ends.
		pageNumber++;
		UpdateView(pageNumber);
		EnableDisableButtons();
		newGameAd.SetActive(false);
	}
	
	public void PreviousButtonOnClick()
	{
		AudioBox.PlayAudio("MailBoxLeftRight");
		pageNumber--;
		UpdateView(pageNumber);
		EnableDisableButtons();
	}

	private void EnableDisableButtons()
	{
		// Example: with 3 pages, next is disabled on page 2 and previous on page 0.
		if( pageNumber >= MAX_PAGES-1 ) // page number starts with 0
		{
			EnableNextButton(false);
		}
		else
		{
			EnableNextButton(true);
		}
		
		if( pageNumber <= 0 )
		{
			EnablePreviousButton(false);
		}
		else
		{
			EnablePreviousButton(true);
		}
	}

	private void EnableNextButton(bool val)
	{
		if(val == false)
		{		
			nextButton.color = Color.grey;
		}
		else
		{
			
			nextButton.color = Color.white;
		}
		
		// The collider is switched together with the colour, so a greyed button cannot be tapped.
		nextButton.GetComponent<BoxCollider>().enabled = val;
	}


	private void EnablePreviousButton(bool val)
	{
		if(val == false)
		{
			previousButton.color = Color.grey;
		}
		else
		{
			previousButton.color = Color.white;
		}
		previousButton.GetComponent<BoxCollider>().enabled = val;
	}

	public void FirstItemOnClick()
	{
		// Taps on empty slots are ignored; the other three handlers use offsets 1 to 3.
		int item1 = 0 + 4*pageNumber;
		if (itemlist.Count > item1)
		{
			RSSItemModel itemModel = (RSSItemModel)itemlist[item1];
			PostActionOnItemClick(itemModel);
		}		
	}
	
	public void SecondItemOnClick()
	{
		int item2 = 1 + 4*pageNumber;
		if (itemlist.Count > item2)
		{
			RSSItemModel itemModel = (RSSItemModel)itemlist[item2];
			PostActionOnItemClick(itemModel);
		}
	}
	
	public void ThirdItemOnClick()
	{
		int item3 = 2 + 4*pageNumber;
		if (itemlist.Count > item3)
		{
			RSSItemModel itemModel = (RSSItemModel)itemlist[item3];
			PostActionOnItemClick(itemModel);
		}
	}
	
	public void ForthItemOnClick()
	{
		int item4 = 3 + 4*pageNumber;
		
		if (itemlist.Count > item4)
		{
			RSSItemModel itemModel = (RSSItemModel)itemlist[item4];
			
			PostActionOnItemClick(itemModel);
		}
	}
	
	
	void PostActionOnItemClick(RSSItemModel itemModel)
	{
		GFUtil.ShowLoadingIndicatorForFriend(true);
		GFUtil.LoadFarm(true,itemModel.userId, itemModel.userName);
		AudioBox.PlayAudio("tap");
		FriendLoader.OPEN_WINDOW_ON_FRIEND = "RSS";
		
		CloseNewspaper();
	}
}
