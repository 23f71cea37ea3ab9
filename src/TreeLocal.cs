// This class used to hold xml data in local. Data like UnlockingHoursToComplete, HarvestValue1 etc.
public class TreeLocal {
    /// <summary>
    /// Zeroes the four harvest values, the upgrade timings, the sprite count, the level and the
    /// cost; SpriteName, IconSpriteName and HarvestItemName stay null until they are set.
    /// </summary>
    public TreeLocal(){
        HarvestValue1 = 0;
        HarvestValue2 = 0;
        HarvestValue3 = 0;
        HarvestValue4 = 0;
        UpgradingHoursToComplete = 0;
        UpgradingMinutesToComplete = 0;
        NumberOfSprites = 0;
        Level = 0;
        CashCost = 0;
    }
    public string SpriteName;
    public string IconSpriteName;
    public int CashCost;
    public int Level;
    public string HarvestItemName;
    public int HarvestValue1;
    public int HarvestValue2;
    public int HarvestValue3;
    public int HarvestValue4;
    /// <summary>
    /// Upgrade time is split into separate hour and minute parts.
    /// </summary>
    public int UpgradingHoursToComplete;
    public int UpgradingMinutesToComplete;
    public int NumberOfSprites;
	
}
