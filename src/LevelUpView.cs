/*
 * Fills a level-up or user-stats dialog with one prefab instance per item model from the
 * LevelUpManager instance. The isUserStats flag picks which of its two lists is shown. Nothing is
 * populated while the player is viewing a friend.
 */
using UnityEngine;

public class LevelUpView : MonoBehaviour {

	[SerializeField] GameObject levelUpItemPrefab;
	[SerializeField] Transform levelUpItemParent;
	/// <summary>
	/// True shows levelItemListUserStats; false shows levelUpItemList and also rebuilds the store's
	/// inventory hashtable.
	/// </summary>
	[SerializeField] bool isUserStats;
	public UILabel currentLevel;
	
	void Awake () {
		if(GameController.GetGameDataController().IsOnFriend)
		{
			return;
		}
		
		PopulateLevelUpItems();
		// Grid touches are turned off one second after the dialog wakes, not immediately.
		Invoke("DisableTouches",1f);
	}
	
	void DisableTouches()
	{
		GameController.GridMovement.DisableTouches();
	}

	void OnDestroy()
	{
		GameObject dialogCam = GameObject.FindWithTag("DialogCamera");
		
		if(dialogCam!=null)
		{
		}
	}

	private void PopulateLevelUpItems()
	{
		if (isUserStats) {
			if(LevelUpManager.getInstance ().levelItemListUserStats!=null)
			{
				foreach (LevelUpItemModel item in LevelUpManager.getInstance().levelItemListUserStats)
				{
					AddItem(item);
				}
			}
		} 
		else 
		{
			if(LevelUpManager.getInstance ().levelUpItemList!=null)
			{
				foreach (LevelUpItemModel item in LevelUpManager.getInstance().levelUpItemList)
				{
					AddItem(item);
				}
			}
			else
			{
				Debug.LogError("Level up items list is null");
			}
			// Runs after the items are shown, so the store lookup includes whatever the player's
			// current level now unlocks.
			LevelUpManager.getInstance ().PopulateInventoryItemsHashtable ();
		}	
	}
	
	private void AddItem(LevelUpItemModel itemModel)
	{
		GameObject viewObj = Instantiate (levelUpItemPrefab) as GameObject;
		if (viewObj != null) {
			// Resetting scale and position after parenting puts each item at the parent's origin
			// at unit size; the parent's layout positions it.
			viewObj.transform.parent = levelUpItemParent;
			viewObj.transform.localScale = Vector3.one;
			viewObj.transform.localPosition = Vector3.zero;
			LevelUpItem itemView = viewObj.GetComponent<LevelUpItem> ();
			itemView.SetLevelUpItemModel (itemModel, isUserStats);
		}
	}
}
