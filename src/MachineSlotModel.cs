// This class hold the data related to slot of machine
public class MachineSlotModel
{
    public string itemName;
    public int cid;
	/// <summary>
	/// Both times are doubles written with the invariant culture, so 1.5 is emitted as 1.5 even
	/// where the local decimal separator is a comma.
	/// </summary>
	public double timeComplete;
	public double timeTocomplete;
    public string iconName;
    public int itemAmount;
    public MachineSlotModel(){}

    public MachineSlotModel(ELMap map)
    {
        this.populate(map);
    }

    /// <summary>
    /// Missing keys leave the names empty and the amount and times 0, but cid defaults to -1 rather
    /// than the client id.
    /// </summary>
    public void populate(ELMap map)
    {
       this.itemName = map.GetStringValueForKey("itemName", string.Empty);
       this.timeTocomplete = map.GetDoubleValueForKey("timeToComplete", 0);
        this.iconName = map.GetStringValueForKey("iconName", string.Empty);
        this.itemAmount = map.GetIntValueForKey("itemAmount", 0);
         this.timeComplete = map.GetDoubleValueForKey("timeComplete", 0);
        this.cid = map.GetIntValueForKey("cid", -1);
    }

    /// <summary>
    /// Uses the same key names populate reads; note that the key timeToComplete maps to the field
    /// timeTocomplete.
    /// </summary>
    public string getJsonString()
    {
        return "{\"itemName\":\"" + this.itemName + "\",\"iconName\":\"" + this.iconName + "\",\"itemAmount\":" + this.itemAmount + ",\"timeComplete\":" + this.timeComplete.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"cid\":" + this.cid +",\"timeToComplete\":"+ this.timeTocomplete.ToString(System.Globalization.CultureInfo.InvariantCulture) +"}";
    }

	
}
