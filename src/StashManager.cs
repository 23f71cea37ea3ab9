/*
 * Keeps one shared map of item names to counts for the player's stash, created lazily by
 * getInstance. The map is filled from a dictionary or replaced whole by LoadStashItemFromServer.
 * updateItem changes one item at a time and sends the whole map to the delta manager after each
 * change. getItemCount and getBarnCount read the map, with getItemCount treating missing or
 * negative counts as 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StashManager
{
    #region Fields

    /// <summary>
    /// Replaced rather than merged when loading from the server, so StashItems may return a
    /// different object later.
    /// </summary>
    private ELMap stashItems;
    private static StashManager sharedInstance;

    #endregion

    #region Initializers

    private StashManager()
    {
        stashItems = new ELMap();
    }

    #endregion

    #region Property

    public ELMap StashItems
    {
        get { return this.stashItems; }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// Sums every count in the map, so counts of 3 and 5 give 8; a null value list gives 0.
    /// </summary>
    public int getBarnCount()
    {
        List<object> amounts = this.stashItems.GetAllValuesN();
        int count = 0;
        
        if (amounts != null)
        {
            foreach (object str in amounts)
            {
                count += Convert.ToInt32(str);
            }
        }
        
        return count;
    }
    
    public static StashManager getInstance()
    {
        if (sharedInstance == null)
            sharedInstance = new StashManager();

        return sharedInstance;
    }

    /// <summary>
    /// Copies every entry whose key is not a user attribute into the stash, with the harvest and
    /// random-item prefixes dropped and the name lowered. A null dictionary leaves the stash unchanged.
    /// </summary>
    public void populateFromDict(Dictionary<string, object> data)
    {
        if (data != null)
        {
            foreach (var v in data)
            {
                // Keys in the user attribute list are skipped, and every other value must convert
                // to an int.
                if (!GFConstants.USER_ATTRIBUTES.Contains(v.Key))
                {
                    int value = Convert.ToInt32(v.Value);
                    string item = v.Key;

                    // Each prefix is removed and the rest is lowercased, while other keys keep
                    // their case.
                    if (v.Key.Contains("GanjaFarm_Inventory_Harvest_"))
                        item = v.Key.Replace("GanjaFarm_Inventory_Harvest_", string.Empty).ToLower();

                    if (v.Key.Contains("GanjaFarm_RandomItem_"))
                        item = v.Key.Replace("GanjaFarm_RandomItem_", string.Empty).ToLower();

                    stashItems.SetProperty<int>(item, value);
                }

            }
        }
    }

    public void LoadStashItemFromServer(ELMap data)
    {
        // The given map becomes the stash itself, so later updates change that same object.
        this.stashItems = data;
    }

    public void populate()
    {
    }

    /// <summary>
    /// Adds or subtracts val from the stored count, never storing below zero. For example, 3 minus
    /// 5 stores 0. When the key is missing, subtracting from the absent item stores 0 and adding
    /// stores val.
    /// </summary>
    public void updateItem(String key, int val, arithMatic operation)
    {
        if(this.stashItems.ContainsProperty(key))
        {
            int prop = this.stashItems.GetIntValueForKey(key, 0);
            switch (operation)
            {
                case arithMatic.subtract:
                    val = prop - val;
                    break;
                case arithMatic.add:
                    val = prop + val;
                    // Each of these three keys advances its achievement by 1 per add call,
                    // whatever val is and whether or not the key already existed.
                    if (key.Equals("beer"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.Moonshiner, 1);
                    }
                    else if (key.Equals("vodka"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.moonshineLegend, 1);
                    }
                    else if (key.Equals("spacecake"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.cakeBoss, 1);
                    }
                    break;
            }
        }
        else
        {
            switch (operation)
            {
                case arithMatic.subtract:
                    // A missing key is never made negative: subtracting creates it with 0.
                    val = 0;
                    break;
                case arithMatic.add:
                    if (key.Equals("beer"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.Moonshiner, 1);
                    }
                    else if (key.Equals("vodka"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.moonshineLegend, 1);
                    }
                    else if (key.Equals("spacecake"))
                    {
                        AchievementsManager.getInstance().performAchievementAction(achievementId.cakeBoss, 1);
                    }
                    break;
            }
        }
        
        this.stashItems.SetProperty<int>(key, (val>=0)?val:0);
        
        //send Delta
        DeltaManager.sharedDeltaManager().UpdateObject(this.stashItems, objectType.stash, false);
    }

    public int getItemCount(string key)
    {
        if(this.stashItems.ContainsProperty(key))
        {
            // A negative stored count is reset to 0 in the map as a side effect of reading it.
            if (this.stashItems.GetIntValueForKey(key, 0) < 0)
            {
                this.stashItems.SetProperty<int>(key, 0);
            }
            return this.stashItems.GetIntValueForKey(key, 0);
        }
        
        // A missing key returns 0 and is not added to the map.
        return 0;
    }

    #endregion
}
