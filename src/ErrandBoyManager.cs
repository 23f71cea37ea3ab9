/*
 * Tracks the errand boy's current state, saved to PlayerPrefs as an integer code, and builds the
 * list of items the errand boy can fetch. A single instance is created lazily by getInstance, and
 * its constructor restores the saved state. SetErrandBoyState updates the static field and
 * PlayerPrefs together, so the state survives a restart. PopulateErrandBoyData replaces
 * errandBoyItemList with the eligible items unlocked at each level up to the user's level. It then
 * appends four fixed special items, each carrying the stash count read at build time.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ErrandBoyManager
{
    /// <summary>
    /// Static, so the state is shared across the process and is not tied to one instance.
    /// </summary>
    private static ErrandBoyState errandBoyState;

    private static ErrandBoyManager sharedInstance;

    public List<ErrandBoyItemModel> errandBoyItemList;

    /// <summary>
    /// Shared table of search item data keyed by name, reachable without going through getInstance.
    /// </summary>
    public static Dictionary<string, ErrandBoySearchItemModel> searchedItemDic = new Dictionary<string, ErrandBoySearchItemModel>();

    private ErrandBoyManager()
    {
        // Starts empty, so views that read the list before PopulateErrandBoyData runs see no items
        // rather than null.
        errandBoyItemList = new List<ErrandBoyItemModel>();

        GetAndSetErrandBoyStateOnStart();
    }

    public void SetErrandBoyState(ErrandBoyState state)
    {

        errandBoyState = state;

        PlayerPrefs.SetInt("ErrandBoyState", StateToInteger(state));
    }

    public ErrandBoyState GetErrandBoyState()
    {
        return errandBoyState;
    }

    private void GetAndSetErrandBoyStateOnStart()
    {
        // With no saved key the default code 1 is used, which loads as idle.
        int state = PlayerPrefs.GetInt("ErrandBoyState", 1);

        errandBoyState = IntergerToState(state);
    }

    /// <summary>
    /// Codes 1 and 2 both load as idle, code 3 as buyItem and code 4 as sleeping. Any other code
    /// falls back to idle.
    /// </summary>
    private ErrandBoyState IntergerToState(int stateInt)
    {
        ErrandBoyState state = ErrandBoyState.idle;

        switch (stateInt)
        {
            case 1:
                state = ErrandBoyState.idle;
                break;
            case 2:
                state = ErrandBoyState.idle;
                break;
            case 3:
                state = ErrandBoyState.buyItem;
                break;
            case 4:
                state = ErrandBoyState.sleeping;
                break;
        }


        return state;
    }

    private int StateToInteger(ErrandBoyState state)
    {
        // expired has no case below, so it is saved as 1, the same code as idle.
        int stateInt = 1;

        switch (state)
        {
			case ErrandBoyState.idle:
				stateInt = 1;
				break;
			case ErrandBoyState.searchItem:
				stateInt = 2;
				break;
			case ErrandBoyState.buyItem:
				stateInt = 3;
				break;
			case ErrandBoyState.sleeping:
				stateInt = 4;
				break;
        }

		return stateInt;
    }

    public enum ErrandBoyState
    {
        idle,
        searchItem,
        buyItem,
        sleeping,
		expired
    }

    public static ErrandBoyManager getInstance()
    {
        if (sharedInstance == null)
        {
            sharedInstance = new ErrandBoyManager();
        }

        return sharedInstance;
    }

    public void PopulateErrandBoyData()
    {
        // Replaces the list rather than appending to it, so repeated calls do not duplicate items.
        errandBoyItemList = GetTillLevelUnlockedItems();
        AddSpecialItems(errandBoyItemList);
    }

    public List<ErrandBoyItemModel> GetTillLevelUnlockedItems()
    {
        List<ErrandBoyItemModel> tillLevelUnlockedItems = new List<ErrandBoyItemModel>();

        // A null or empty unlock table yields an empty list, leaving only the special items after
        // AddSpecialItems.
        if (UnlockItemsManager.unlockedItemDic != null && UnlockItemsManager.unlockedItemDic.Count > 0)
        {
            // The loop includes the user's current level. Levels with no entry in the table are
            // skipped.
            for (int level = 1; level <= GameStateManager.Instance().User.Level; level++)
            {
                UnlockedItemModel unlockedItemModel = null;
                UnlockItemsManager.unlockedItemDic.TryGetValue(level, out unlockedItemModel);

                if (unlockedItemModel != null && unlockedItemModel.listUnlockItems.Count > 0)
                {
                    foreach (UnlockModel unlockModel in unlockedItemModel.listUnlockItems)
                    {
                        // Keeps only unlocks that are neither Decoration nor Machine and whose
                        // name does not contain "tile".
                        if (( !(unlockModel.itemType.Equals(GFConstants.ItemType.Decoration.ToString())) && !(unlockModel.itemType.Equals(GFConstants.ItemType.Machine.ToString())) && !(unlockModel.itemName.Contains("tile")) )) {
                            ErrandBoyItemModel errandBoyItemModel = new ErrandBoyItemModel();
                            errandBoyItemModel.name = unlockModel.itemName;
                            errandBoyItemModel.image = unlockModel.itemIconName;
                            // The quantity is a snapshot from the stash, so later stash changes
                            // are not reflected until the list is rebuilt.
                            errandBoyItemModel.quantity = StashManager.getInstance().getItemCount(unlockModel.itemName);
                            errandBoyItemModel.type = unlockModel.itemType;

                            tillLevelUnlockedItems.Add(errandBoyItemModel);
                        }
                    }
                }
            }       
        }

        Debug.Log("total unlcoked items read for ERRAND BOY are " + tillLevelUnlockedItems.Count);

        return tillLevelUnlockedItems;
    }

    /// <summary>
    /// Appends tape, bolt, nail and plank in that order, all with type "Special".
    /// </summary>
    private void AddSpecialItems(List<ErrandBoyItemModel> itemList)
    {
        ErrandBoyItemModel tapeItem = new ErrandBoyItemModel();
        tapeItem.name = "tape";
        tapeItem.image = "icon_upgradeitem_tape";
        tapeItem.quantity = StashManager.getInstance().getItemCount("tape");
        tapeItem.type = "Special";

        itemList.Add(tapeItem);

        ErrandBoyItemModel boltItem = new ErrandBoyItemModel();
        boltItem.name = "bolt";
        boltItem.image = "icon_upgradeitem_bolt";
        boltItem.quantity = StashManager.getInstance().getItemCount("bolt");
        boltItem.type = "Special";

        itemList.Add(boltItem);

        ErrandBoyItemModel nailItem = new ErrandBoyItemModel();
        nailItem.name = "nail";
        nailItem.image = "icon_upgradeitem_nail";
        nailItem.quantity = StashManager.getInstance().getItemCount("nail");
        nailItem.type = "Special";

        itemList.Add(nailItem);

        ErrandBoyItemModel plankItem = new ErrandBoyItemModel();
        plankItem.name = "plank";
        plankItem.image = "icon_upgradeitem_plank";
        plankItem.quantity = StashManager.getInstance().getItemCount("plank");
        plankItem.type = "Special";

        itemList.Add(plankItem);
    }
}
