/*
 * Represents one placed tree and converts it to and from ELMap. The parameterless constructor sets
 * an empty name and friend id, state 1, id -1, zero position and the current client id. The map
 * constructor fills every field through populate instead. getJsonString writes the fields as JSON
 * text under the keys populate reads, and getMap decodes that text into a new ELMap.
 */
using System.Collections;
using System.Globalization;

//model class for Tree
public class TreeModel
{
    const string KEY_NAME = "name";
    const string KEY_POSITION_X = "positionX";
    const string KEY_POSITION_Y = "positionY";
    const string KEY_TREE_STATE = "treeState";
    const string KEY_TREE_ID = "treeId";
    const string KEY_IS_REVIVED = "isRevived";
    const string KEY_IS_PUT_ON_HELP = "isPutOnHelp";
    const string KEY_FRIEND_ID = "friendId";
    const string KEY_START_TIME = "startTime";
    const string KEY_TIME_TO_COMPLETE = "timeToComplete";
    const string KEY_IS_FLIP = "isFlip";
    const string KEY_DEPTH = "depth";

    public string name;
    public double positionX;
    public double positionY;
    public bool isFlip;
    public int depth;
    public int cid;
    public int treeId;
    public int isPutOnHelp;
    public bool isRevived;
    public string friendId;
    public int treeState;
    public double startTime;
    public double timeToComplete;

    public TreeModel()
    {
        this.name = string.Empty;
        this.positionX = 0;
        this.positionY = 0;
        this.treeState = 1;
        this.treeId = -1;
        this.isRevived = false;
        this.isPutOnHelp = 0;
        this.friendId = string.Empty;
        this.cid = GameStateManager.Instance().getClientId();
    }

    public TreeModel(ELMap infoMap)
    {
        this.populate(infoMap);
    }

	/// <summary>
	/// The doubles use the invariant culture, so 12.5 is written with a dot whatever the device
	/// locale; the booleans become 1 or 0.
	/// </summary>
	public string getJsonString(){
		return "{\"name\":\"" + name + "\",\"positionX\":\"" + this.positionX.ToString(CultureInfo.InvariantCulture) + "\",\"positionY\":" + this.positionY.ToString(CultureInfo.InvariantCulture) + ",\"treeState\":"+ this.treeState+",\"treeId\":" + this.treeId + ",\"isRevived\":" + (this.isRevived?1:0) + ",\"isPutOnHelp\":\"" + this.isPutOnHelp + "\",\"friendId\":\"" + friendId + "\",\"startTime\":" + this.startTime.ToString(CultureInfo.InvariantCulture) + ",\"isFlip\":" + (this.isFlip?1:0) + ",\"depth\":" + this.depth + ",\"cid\":" + this.cid + ",\"timeToComplete\":" + this.timeToComplete.ToString(CultureInfo.InvariantCulture) + "}";
	}
	
	/// <summary>
	/// Decodes getJsonString back into a Hashtable and wraps it in a new ELMap.
	/// </summary>
	public ELMap getMap(){
		return new ELMap(Utils.JsonSerializer.Decode( this.getJsonString()) as System.Collections.Hashtable);
	}

    /// <summary>
    /// Missing keys take the constructor's values: state 1, id -1, empty strings, and 0 or false
    /// elsewhere, with cid from the current client.
    /// </summary>
    private void populate(ELMap map)
    {
        this.name = map.GetStringValueForKey(KEY_NAME, string.Empty);
        this.friendId = map.GetStringValueForKey(KEY_FRIEND_ID, string.Empty);

        this.positionX = map.GetDoubleValueForKey(KEY_POSITION_X, 0);
        this.positionY = map.GetDoubleValueForKey(KEY_POSITION_Y, 0);
        this.startTime = map.GetDoubleValueForKey(KEY_START_TIME, 0);
        this.timeToComplete = map.GetDoubleValueForKey(KEY_TIME_TO_COMPLETE, 0);
        this.isFlip = map.GetBoolValueForKey(KEY_IS_FLIP, false);
        this.depth = map.GetIntValueForKey(KEY_DEPTH, 0);
        this.isPutOnHelp = map.GetIntValueForKey(KEY_IS_PUT_ON_HELP, 0);
        this.isRevived = map.GetBoolValueForKey(KEY_IS_REVIVED, false);
        this.treeState= map.GetIntValueForKey(KEY_TREE_STATE, 1);
        this.treeId = map.GetIntValueForKey(KEY_TREE_ID, -1);
        this.cid = map.GetIntValueForKey("cid",GameStateManager.Instance().getClientId());
    }
	
	
}
