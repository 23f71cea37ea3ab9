/*
 * Builds the twelve-slot prize list for a fortune wheel and keeps it in one shared instance.
 * PopulateWheelData picks a regular or a special-prize layout. Both layouts put a star at index 0
 * and a retry at index 6, and fill the other ten slots from items unlocked at or below the
 * player's level. The special layout alternates those items with special prizes. Helpers gather
 * and shuffle candidates from UnlockItemsManager's dictionaries, cap decorations and pad short
 * lists. After each rebuild, the static onRefreshItems callback lets a view redraw the slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WheelManager
{

    private static WheelManager sharedInstance;
    /// <summary>
    /// Raised after either populate method replaces wheelList. It is null when nothing listens.
    /// </summary>
    public delegate void OnRefreshItems();
    public static OnRefreshItems onRefreshItems = null;

    /// <summary>
    /// Holds the slots in order once populated. WheelView draws it only when it has exactly 12
    /// entries.
    /// </summary>
    public List<WheelItemModel> wheelList;

    WheelManager()
    {
        wheelList = new List<WheelItemModel>();
    }

    /// <summary>
    /// Creates the shared instance lazily on first use. The constructor is private, so every caller
    /// gets this one.
    /// </summary>
    public static WheelManager getInstance()
    {
        if (sharedInstance == null)
        {
            sharedInstance = new WheelManager();
        }

        return sharedInstance;
    }

    public void PopulateWheelData()
    {
        // Compares the saved WheelCounter with the first key the special dictionary enumerates.
        // With no special items that key stays 0, so an unset counter picks the special layout,
        // which then falls back to the regular one.
        int specialItem = 0;
        if (UnlockItemsManager.specialItemDic != null && UnlockItemsManager.specialItemDic.Count > 0)
        {
            foreach (int key in UnlockItemsManager.specialItemDic.Keys)
            {
                specialItem = key;
                break;
            }
        }
        if (PlayerPrefs.GetInt("WheelCounter", 0) == specialItem)
        {
            PopulateSpecialPrizeFortuneWheelMetaData();
        }
        else
        {
            PopulateFortuneWheelMetaData();
        }
    }

    /// <summary>
    /// Reads indices 0 to 9 directly, so it needs at least ten unlocked items. The order is star,
    /// items 0–4, retry, items 5–9.
    /// </summary>
    public void PopulateFortuneWheelMetaData()
    {
        wheelList = new List<WheelItemModel>();
        wheelList.Add(GetStarItem());
        List<WheelItemModel> listUnlockItems = GetUnlockedItems();
        for (int index = 0; index < 10; index++)
        {
            if(index == 5)
                wheelList.Add(GetRetryItem());

            wheelList.Add(listUnlockItems[index]);
        }

        if (onRefreshItems != null)
        {
            onRefreshItems();
        }

    }

    public void PopulateSpecialPrizeFortuneWheelMetaData()
    {
        List<WheelItemModel> listUnlockItems = GetUnlockedItems();
        List<WheelItemModel> listSpecialItems = GetSpecialPrizeItems();

        // With fewer than 5 special prizes it logs and builds the regular wheel instead.
        if (listSpecialItems.Count < 5) { Debug.LogError("Check Special Prizes in XML"); PopulateFortuneWheelMetaData(); return; }

        int specialItemCounter = 0;
        int unlockItemCounter = 0;

        wheelList = new List<WheelItemModel>();
        wheelList.Add(GetStarItem());

        // Even indices take special prizes and odd ones take unlocked items, five of each. This
        // gives Star, S, U, S, U, S, Retry, U, S, U, S, U.
        for (int index = 0; index < 10; index++)
        {
            if(index == 5)
                wheelList.Add(GetRetryItem());

            if(index%2==0)
            wheelList.Add(listSpecialItems[specialItemCounter++]);
            else
            wheelList.Add(listUnlockItems[unlockItemCounter++]);
        }

        if (onRefreshItems != null)
        {
            onRefreshItems();
        }

    }

    private List<WheelItemModel> GetUnlockedItems()
    {
        List<WheelItemModel> listUnlockedItemWheelModels = new List<WheelItemModel>();
        int userLevel = GameStateManager.Instance().User.Level;
        // Random.Range with int bounds excludes the maximum, so this is always 1 and at most one
        // decoration gets through.
        int allowedDecorations = UnityEngine.Random.Range(1, 2);

        // Caps the start level at the entry count: a level 50 player with 30 entries starts at key
        // 30.
        if (userLevel > UnlockItemsManager.unlockedItemDic.Count)
            userLevel = UnlockItemsManager.unlockedItemDic.Count;

        // Walks down toward level 1. The count test runs only between levels, so one level can
        // push the list past 11.
        for (int level = userLevel; level > 0 && listUnlockedItemWheelModels.Count < 11; level--)
        {
            UnlockedItemModel unlockedItemModel;
            UnlockItemsManager.unlockedItemDic.TryGetValue(level, out unlockedItemModel);
            if (unlockedItemModel != null)
            {
                // Shuffles the level's list in place, so the dictionary's stored order changes
                // too.
                unlockedItemModel.listUnlockItems = ShuffleList(unlockedItemModel.listUnlockItems);
                foreach (UnlockModel unlockModel in unlockedItemModel.listUnlockItems)
                {
                    if (isValidWheelItemType(unlockModel.itemType))
                    {
                        // Keeps a decoration only while the budget lasts and only if its name is
                        // absent from the server decorations list.
                        if (IsDecoration(unlockModel.itemType))
                        {
                            if (allowedDecorations > 0)
                            {
                                if (!CheckIfDecorationAlreadyExists(unlockModel.itemName))
                                {
                                    allowedDecorations--;
                                }
                                else
                                {
                                    continue;
                                }

                            }
                            else
                            {
                                continue;
                            }
                        }
                        WheelItemModel wheelItem = new WheelItemModel();
                        wheelItem.name = unlockModel.itemName;
                        wheelItem.image = unlockModel.itemIconName;
                        wheelItem.itemType = unlockModel.itemType;
                        // Crops come 4 at a time and products 3, overriding the unlock data. Other
                        // types keep their own quantity.
                        if(wheelItem.itemType.Equals(GFConstants.ItemType.Crop.ToString()))
                            wheelItem.quantity = 4;
                        else
                        if (wheelItem.itemType.Equals(GFConstants.ItemType.Product.ToString()))
                            wheelItem.quantity = 3;
                        else
                            wheelItem.quantity = unlockModel.itemQuantity;

                        listUnlockedItemWheelModels.Add(wheelItem);
                    }
                }
            }

        }
        
        listUnlockedItemWheelModels = ShuffleList(listUnlockedItemWheelModels);

        // Padding reads special prizes by index, repeating them, or the unlocked items when there
        // are no special prizes.
        if (listUnlockedItemWheelModels.Count < 10)
        {
            int counter = 0;
            List<WheelItemModel> wheelItemModels = GetSpecialPrizeItems();
            wheelItemModels = ShuffleList(wheelItemModels);
            // The copy gives the loop a fixed source to cycle through while the target list grows.
            if (wheelItemModels.Count == 0)
                wheelItemModels = new List<WheelItemModel>(listUnlockedItemWheelModels);

            // The counter modulo the source size cycles through it: 7 items plus 5 prizes adds
            // prizes 0–2 to reach 10. If both sources are empty, the list stays short. Repeated
            // entries are the same objects.
            while (listUnlockedItemWheelModels.Count < 10 && wheelItemModels.Count > 0)            {
                listUnlockedItemWheelModels.Add(wheelItemModels[counter % wheelItemModels.Count]);
                counter++;
            }
        }

        return listUnlockedItemWheelModels;
    }

    /// <summary>
    /// Only Crop, Product, Special and Decoration unlocks can appear on the wheel.
    /// </summary>
    private bool isValidWheelItemType(String itemType)
    {
        if (itemType.Equals(GFConstants.ItemType.Crop.ToString())
                || itemType.Equals(GFConstants.ItemType.Product.ToString())
                || itemType.Equals(GFConstants.ItemType.Special.ToString())
                || itemType.Equals(GFConstants.ItemType.Decoration.ToString()))
        {
            return true;
        }
        return false;
    }

    private bool IsDecoration(String itemType)
    {
        if (itemType.Equals(GFConstants.ItemType.Decoration.ToString()))
        {
            return true;
        }
        return false;
    }

    private List<WheelItemModel> GetSpecialPrizeItems()
    {
        // This local list shadows the wheelList field, so building candidates here leaves the
        // wheel untouched.
        List<WheelItemModel> wheelList = new List<WheelItemModel>();

        int specialItem = 0;
        // Uses the same first-enumerated key as PopulateWheelData, and yields an empty list when
        // there are no special items.
        if (UnlockItemsManager.specialItemDic != null && UnlockItemsManager.specialItemDic.Count > 0)
        {
            foreach (int key in UnlockItemsManager.specialItemDic.Keys)
            {
                specialItem = key;
                break;
            }

            UnlockedItemModel unlockedItemModel = UnlockItemsManager.specialItemDic[specialItem];

            foreach (UnlockModel unlockModel in unlockedItemModel.listUnlockItems)
            {
                if (unlockModel.itemName.Equals("deeds"))
                {
                    // Deeds are withheld from players below level 39.
                    if (GameStateManager.Instance().User.Level < 39)
                        continue;
                }

                WheelItemModel wheelItem = new WheelItemModel();
                wheelItem.name = unlockModel.itemName;
                wheelItem.image = unlockModel.itemIconName;
                wheelItem.itemType = unlockModel.itemType;
                wheelItem.quantity = unlockModel.itemQuantity;

                wheelList.Add(wheelItem);
            }
        }

        wheelList = ShuffleList(wheelList);
        return wheelList;
    }

    /// <summary>
    /// Fisher–Yates shuffle in place: n runs from Count−1 down to 1, and each step swaps element n
    /// with a random index from 0 to n. Empty and single-item lists come back unchanged, and the
    /// same list object is returned.
    /// </summary>
    public List<WheelItemModel> ShuffleList(List<WheelItemModel> list)
    {

        System.Random rng = new System.Random();
        var n = list.Count;
        while (n > 1)
        {
            n--;
            var k = rng.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }

        return list;
    }
    
    /// <summary>
    /// The same in-place shuffle, applied to per-level unlock lists.
    /// </summary>
    public List<UnlockModel> ShuffleList(List<UnlockModel> list)
    {
        System.Random rng = new System.Random();
        var n = list.Count;
        while (n > 1)
        {
            n--;
            var k = rng.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }
    
    /// <summary>
    /// The star sets no quantity, so the model default applies.
    /// </summary>
    private WheelItemModel GetStarItem()
    {
        WheelItemModel wheelItem = new WheelItemModel();
        wheelItem.name = GFConstants.ItemType.Star.ToString();
        wheelItem.image = "icon_star_big";
        wheelItem.itemType = GFConstants.ItemType.Star.ToString();
        return wheelItem;
    }

    private WheelItemModel GetRetryItem()
    {
        WheelItemModel wheelItem = new WheelItemModel();
        wheelItem.name = GFConstants.WheelItemType.Retry.ToString();
        wheelItem.image = "icon_retry";
        wheelItem.itemType = GFConstants.WheelItemType.Retry.ToString();
        return wheelItem;
    }

    /// <summary>
    /// Rebuilds a Decoration from each server entry and matches by exact name. A missing list
    /// counts as no match.
    /// </summary>
    private bool CheckIfDecorationAlreadyExists(String itemName)
    {

        IList decorationList = ServerGameManager.getInstance().DecorationsMap.GetIList("decorations");
        if (decorationList != null)
        {
            foreach (ELMap decorationMap in decorationList)
            {
                Decoration d = new Decoration(decorationMap);
                if (d.Name.Equals(itemName))
                {
                    return true;
                }
            }
        }
        return false;
    }

}
