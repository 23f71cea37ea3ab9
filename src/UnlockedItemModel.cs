using System.Collections.Generic;
//local model class used to get all the unlocked items at given level
public class UnlockedItemModel {
	
	public List<UnlockModel> listUnlockItems;
    public int level;
}
