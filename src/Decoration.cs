//	model class for decoration local, holds information about each decoration. like, decoration name, position(x,y) etc.
public class Decoration
{
    /// <summary>
    /// Keys read by populate; getJsonString spells the same names out literally, so a key renamed
    /// in only one place falls back to its default after a getMap round trip.
    /// </summary>
    const string KEY_NAME = "name";
    const string KEY_POS_X = "positionX";
    const string KEY_POS_Y = "positionY";
    const string KEY_IS_FLIP = "isFlip";
    const string KEY_IS_INVENTORY_ITEM = "isInventoryItem";
    const string KEY_DEPTH = "depth";
    const string KEY_DECORATION_ID = "decorationId";
    const string C_ID = "cid";

    public string Name;
    public int PositionX;
    public int PositionY;
    public bool IsFlip;
    public bool IsInventoryItem;
    public int Depth;
    public int cid;
    public int DecorationId;

    /// <summary>
    /// A new decoration starts unplaced, with -1 for both positions and the id, and takes the
    /// current client id from GameStateManager.
    /// </summary>
    public Decoration()
    {
        Name = string.Empty;	
        PositionX = -1;		
        PositionY = -1;		
        IsFlip = false;			
        IsInventoryItem = false;
        Depth = 0;	
        cid = GameStateManager.Instance().getClientId();
		DecorationId=-1;   		
    }

    /// <summary>
    /// Fills every field through populate, so any key missing from the map takes populate's
    /// default.
    /// </summary>
    public Decoration(ELMap infoMap)
    {
        populate(infoMap);
    }
	
	/// <summary>
	/// Builds JSON by concatenation, with booleans written as 1 or 0 and Name inserted as is; for
	/// example, an unflipped decoration at (3,4) gives "positionX":3,"positionY":4 and "isFlip":0.
	/// </summary>
	public string getJsonString(){
		return "{\"name\":\""+Name+"\",\"positionX\":"+PositionX+",\"positionY\":"+PositionY+",\"cid\":"+cid+",\"isFlip\":"+(IsFlip?1:0)+",\"isInventoryItem\":"+(IsInventoryItem?1:0)+",\"depth\":"+Depth+",\"decorationId\":"+DecorationId+"}";
	}
	
	/// <summary>
	/// Decodes getJsonString back into a Hashtable and wraps it, so the map holds the same keys
	/// populate reads.
	/// </summary>
	public ELMap getMap(){
		return new ELMap(Utils.JsonSerializer.Decode( getJsonString()) as System.Collections.Hashtable);
	}

    /// <summary>
    /// Defaults for absent keys are -1 for positions, 0 for depth and decorationId, false for the
    /// flags, and the current client id for cid.
    /// </summary>
    private void populate(ELMap map)
    {
        Name = map.GetStringValueForKey(KEY_NAME, string.Empty);
        PositionX = map.GetIntValueForKey(KEY_POS_X, -1);
        PositionY = map.GetIntValueForKey(KEY_POS_Y, -1);
        IsFlip = map.GetBoolValueForKey(KEY_IS_FLIP, false);
        IsInventoryItem = map.GetBoolValueForKey(KEY_IS_INVENTORY_ITEM, false);
        Depth = map.GetIntValueForKey(KEY_DEPTH, 0);
        DecorationId = map.GetIntValueForKey(KEY_DECORATION_ID, 0);
        cid = map.GetIntValueForKey(C_ID, GameStateManager.Instance().getClientId());
    }
}
