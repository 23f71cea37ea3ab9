/*
 * Holds two static tables of unlocked item models keyed by integer, and reloads the unlock
 * definitions on request.
 */
using System.Collections.Generic;

public class UnlockItemsManager  
{
    public static Dictionary<int, UnlockedItemModel> unlockedItemDic = new Dictionary<int, UnlockedItemModel>();
    public static Dictionary<int, UnlockedItemModel> specialItemDic = new Dictionary<int, UnlockedItemModel>();


 public static void PopulateUnlockedItems()
    {
       UnlockItemDefinationData.ReLoad();

    }
	

}
