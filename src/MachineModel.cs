/*
 * Stores one placed machine and converts it to and from the key/value maps used for saving. A new
 * machine starts with state and both ranks at 1, position 0, the current client id and six empty
 * slots. The map constructor builds the same six slots and then overwrites them and the other
 * fields from the map. getJsonString concatenates every field plus the slot array, and getMap
 * decodes that text back into an ELMap, so the keys written there must match the keys populate
 * reads.
 */
using System.Collections;

//model class used to hold the information about machine which is put in the game
public class MachineModel  
{
	public MachineModel() {
		MachineState = 1;
		MachineRank = 1;
        CurrentRank = 1;
        PositionX = 0;
        PositionY = 0;
        this.cId = GameStateManager.Instance().getClientId();

        // Every slot is created up front, so populate can assign by index and slotsJson can call
        // getJsonString on each entry without meeting a null.
        this.Slots = new MachineSlotModel[6];

        for (int i = 0; i < 6; i ++)
        {
            this.Slots[i] = new MachineSlotModel();
            this.Slots[i].itemName = string.Empty;
        }
    }
    public MachineModel(ELMap map)
    {
        this.Slots = new MachineSlotModel[6];
        for (int i = 0; i < 6; i++)
        {
            this.Slots[i] = new MachineSlotModel();
            this.Slots[i].itemName = string.Empty;
        }

        this.populate(map);
    }

    /// <summary>
    /// A null map leaves the fields as constructed. Missing keys give state and ranks 1, numbers 0,
    /// strings empty, and cid the current client id.
    /// </summary>
    public void populate(ELMap map)
    {
        if (map != null)
        {
            this.Name = map.GetStringValueForKey("name", string.Empty);
            this.PositionX = map.GetDoubleValueForKey("positionX", 0);
            this.PositionY = map.GetDoubleValueForKey("positionY", 0);
            this.IsFlip = map.GetBoolValueForKey("isFlip", false);
            this.Depth = map.GetIntValueForKey("depth", 0);
            this.MachineState = map.GetIntValueForKey("machineState", 1);
            this.MachineRank = map.GetIntValueForKey("machineRank", 1);
            this.CurrentRank = map.GetIntValueForKey("currentRank", 1);
            this.timeToComplete = map.GetIntValueForKey("timeToComplete", 0);
            this.TimeCompleted = map.GetLongValueForKey("timeCompleted", 0);
            this.mId = map.GetStringValueForKey("mId", string.Empty);
            this.cId = map.GetIntValueForKey("cid", GameStateManager.Instance().getClientId());
            // Slots from the map fill the array in order from index 0; with three entries, indexes
            // 0 to 2 are replaced and 3 to 5 keep their empty slots.
            System.Collections.IList slots = (System.Collections.IList)map.GetIList("slots");
            if (slots != null)
            {
                int i = 0;
                foreach (ELMap slot in slots)
                {
                    this.Slots[i++] = new MachineSlotModel(slot);
                }
            }
        }
    }


    public string Name;
    public double PositionX; 
    public double PositionY;
    public bool IsFlip;      
    public int Depth;
    public string mId;
    public int cId;
    public int CurrentRank;
    public int MachineState = 1;
    public int MachineRank = 1; 
    public int timeToComplete;
    public long TimeCompleted;
    
    public MachineSlotModel[] Slots; 


    public string getJsonString()
    {
        // Name and mId are not escaped; doubles use the invariant culture.
        return "{\"name\":\"" + this.Name + "\",\"mId\":\"" + mId + "\",\"positionX\":" + this.PositionX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"positionY\":" + this.PositionY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"isFlip\":" + (this.IsFlip ? 1 : 0) + ",\"depth\":" + this.Depth + ",\"machineState\":" + this.MachineState + ",\"cid\":" + this.cId + ",\"machineRank\":" + this.MachineRank + ",\"currentRank\":" + this.CurrentRank + ",\"timeToComplete\":" + this.timeToComplete + ",\"timeCompleted\":" + this.TimeCompleted +",\"slots\":"+ this.slotsJson() +"}";
    }
	
	/// <summary>
	/// Appends each slot's JSON inside square brackets; a null Slots array yields [].
	/// </summary>
	private string slotsJson(){
		string slot="[";
		
		if(this.Slots!=null){
			foreach(MachineSlotModel slotModel in this.Slots){
				slot+=slotModel.getJsonString()+",";
			}
        }
        
        slot+="]";
		
		return slot;
	}
	
	/// <summary>
	/// Decodes the JSON text into a Hashtable and wraps it, giving the same keys populate reads.
	/// </summary>
	public ELMap getMap(){
		return new ELMap(Utils.JsonSerializer.Decode( this.getJsonString()) as System.Collections.Hashtable);
	}
	
	
}
