/*
 * Store pager button that loads the next or previous page of shop items through the store manager
 * held by the shop listener, and records the page it lands on.
 */
using UnityEngine;

[AddComponentMenu("Robin Hale/ButtonSwitchStorePage")]

public class ButtonSwitchStorePage : MonoBehaviour 
{
	
	private StoreManager storeManager;
	public bool next;
	public bool prev;
	
	
	void Start () 
	{
	
	}
	
	
	public void OnClick()
	{
		// The click is marked as cancelled for the pinch controller before paging.
		PinchController.IsCancelClick = true;
		storeManager = ShopListener.instance.GetStoreManager ();
		if (next)
		{
			storeManager.GetShopItems(storeManager.currentPage + 1);
			ShopListener.lastVisitedPageId = storeManager.currentPage;
		}
		else if (prev)
		{
			// Moving back is allowed only when the target page is 1 or higher: from page 2 it
			// loads page 1, but from page 1 the target 0 is refused and logged.
			if(storeManager.currentPage - 1 > 0)
			{
				storeManager.GetShopItems(storeManager.currentPage - 1);
				ShopListener.lastVisitedPageId = storeManager.currentPage;
			}
			else
			{
				Debug.Log("BLOCKED PAGE UNDER ZERO\n");
			}
		}
	}
	
}
