using System.Collections.Generic;

//all information about machine models
public class MachineInputModel  
{
    public string name;
    public int hours;
    public int minutes;
    public int output;
    public int level;

    public List<MachineInputItemModel> items;
}

//Each machine will have machine input items, with specified time. At the end of the time machine will give output item
public class MachineInputItemModel
{
    public string itemName;
    public int itemAmount;
}
