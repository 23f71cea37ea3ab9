//Local model class used to hold machine information.
public class MachineLocal
{
    /// <summary>
    /// Zeroes the timings, level and cost; SpriteName and IconSpriteName stay null until the caller
    /// sets them.
    /// </summary>
    public MachineLocal(){
    	UnlockingHoursToComplete = 0;
        UnlockingMinutesToComplete = 0;
		UpgradingHoursToComplete = 0;
        UpgradingMinutesToComplete = 0;
        Level = 0;
        CashCost = 0;
    }
    public string SpriteName;    
    public string IconSpriteName;
    public int CashCost;    
    public int Level;
    /// <summary>
    /// Unlock and upgrade durations are each stored as separate hour and minute parts, not as one
    /// total.
    /// </summary>
    public int UnlockingHoursToComplete;
    public int UnlockingMinutesToComplete;
    public int UpgradingHoursToComplete;
    public int UpgradingMinutesToComplete;
}
