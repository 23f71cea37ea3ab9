/*
 * Holds one tile's sprite, timing, harvest and client data, and converts it to and from ELMap. A
 * new tile starts with the empty tile sprite, one sprite, zero times and rewards, and the current
 * client id. The map constructor fills the fields through populate instead. getJsonString writes
 * the fields under the same keys populate reads, and getMap decodes that text into a new ELMap, so
 * the two must stay in step.
 */
using System.Collections;

public class TileModel
{
    public TileModel() { 

        spriteName = "tile_akker_empty";
        iconSpriteName = string.Empty;
        startTime = 0;
        timeToComplete = 0;
        numberOfSprites = 1;
		expOnHarvest = 0;
        cid = GameStateManager.Instance().getClientId();
		harvestItemName=string.Empty;
		harvestItemVal=0;		
    }

    public TileModel(ELMap infoMap) {
        populate(infoMap);
    }
	
	/// <summary>
	/// startTime and timeToComplete are written under timePlanted and duration; a tileId left null
	/// by the parameterless constructor comes out as an empty string between the quotes.
	/// </summary>
	public string getJsonString(){
		return "{\"spriteName\":\"" + this.spriteName + "\",\"iconSpriteName\":\"" + this.iconSpriteName + "\",\"timePlanted\":" + this.startTime + ",\"cid\":" + this.cid + ",\"duration\":" + this.timeToComplete + ",\"numberOfSprites\":" + this.numberOfSprites + ",\"tileId\":\"" + this.tileId + "\",\"expOnHarvest\":" + expOnHarvest + ",\"harvestItemName\":\""+harvestItemName+"\",\"harvestItemVal\":"+harvestItemVal+"}";
	}
	
	/// <summary>
	/// Decodes getJsonString into a Hashtable and wraps it, so populate can read the result back
	/// under the same keys.
	/// </summary>
	public ELMap getMap(){
		return new ELMap(Utils.JsonSerializer.Decode( this.getJsonString()) as System.Collections.Hashtable);
	}
	

    private const string KEY_SPRITE_NAME = "spriteName";           // sprite name
    private const string KEY_ICON_SPRITE_NAME = "iconSpriteName";  // icon sprite name
    private const string KEY_TIME_PLANTED = "timePlanted";         // starting time
    private const string KEY_DURATION = "duration";                // time to convert in seconds
    private const string KEY_IS_PLANTED = "isPlanted";             // plant status
    private const string KEY_NUMBER_OF_SPRITES = "numberOfSprites";
    public const string KEY_TILE_ID = "tileId";
	private const string KEY_EXP_ON_HARVEST = "expOnHarvest";
	private const string KEY_HARVEST_ITEM_NAME= "harvestItemName"; 
	private const string KEY_HARVEST_ITEM_VAL = "harvestItemVal";
	
	
	private const string C_ID = "cid";


    public string spriteName;               // sprite name     
    public string tileId;
    public string iconSpriteName;           // icon sprite name
    public long startTime;                    // starting time
    public long timeToComplete;               // ready to harvest    
    public int numberOfSprites;
    public int cid;
	
	public int expOnHarvest;
	public string harvestItemName;
	public int harvestItemVal;
    

    /// <summary>
    /// Missing keys fall back to the same values the parameterless constructor sets, except tileId,
    /// which becomes an empty string instead of null.
    /// </summary>
    private void populate(ELMap map)
    {
        this.spriteName = map.GetStringValueForKey(KEY_SPRITE_NAME, "tile_akker_empty");
        this.iconSpriteName = map.GetStringValueForKey(KEY_ICON_SPRITE_NAME, string.Empty);
        this.tileId = map.GetStringValueForKey(KEY_TILE_ID, string.Empty);
        this.startTime = map.GetLongValueForKey(KEY_TIME_PLANTED, 0);
        this.timeToComplete = map.GetLongValueForKey(KEY_DURATION, 0);
        this.numberOfSprites = map.GetIntValueForKey(KEY_NUMBER_OF_SPRITES, 1);
		this.expOnHarvest = map.GetIntValueForKey(KEY_EXP_ON_HARVEST, 0);
		this.harvestItemName = map.GetStringValueForKey(KEY_HARVEST_ITEM_NAME, string.Empty);
		this.harvestItemVal = map.GetIntValueForKey(KEY_HARVEST_ITEM_VAL, 0);
        this.cid = map.GetIntValueForKey(C_ID, GameStateManager.Instance().getClientId());
    }
}
