/*
 * Stores the unlock state of one field in private fields exposed through plain properties, and
 * converts it to and from ELMap. The parameterless constructor zeroes the values, empties the id
 * and takes the current client id, while the map constructor reads them through populate instead.
 * getJsonString writes the same keys populate reads, and getMap decodes that text into a new
 * ELMap.
 */
using System.Collections;

// ATTENTION: This format is used for storing in server so you should not change it
// This is the model class representing single data item in unlocking fields list that will be stored on the server
public class UnlockField
{
    private const string KEY_FIELD_ID = "fieldId";
    private const string KEY_UNLOCKED = "unlocked";
    private const string KEY_UNLOCKING_PRICE = "unlockingPrice";
    private const string KEY_UNLOCKING_LEVEL = "unlockingLevel";
    private const string KEY_C_ID = "cid";

    private string fieldId;
    /// <summary>
    /// Kept as an integer flag, not a bool; UnlockingFieldsManager.loadOldFormat fills it with
    /// Convert.ToInt32.
    /// </summary>
    private int unlocked;
    private int unlockingPrice;
    private int unlockingLevel;
    private int cid;

    public UnlockField(ELMap infoMap)
    {
        this.populate(infoMap);
    }

    public UnlockField()
    {
        fieldId = string.Empty;
        unlocked = 0;
        unlockingPrice = 0;
        unlockingLevel = 0;
        cid = GameStateManager.Instance().getClientId();
    }

    public string FieldId
    {
        get { return fieldId; }
        set { fieldId = value; }
    }

    public int Unlocked
    {
        get { return unlocked; }
        set { unlocked = value; }
    }

    public int UnlockingPrice
    {
        get { return unlockingPrice; }
        set { unlockingPrice = value; }
    }

    public int UnlockingLevel
    {
        get { return unlockingLevel; }
        set { unlockingLevel = value; }
    }

    public int CId
    {
        get { return cid; }
        set { cid = value; }
    }

    public string getJsonString()
    {
        // Built by concatenation; for example, field f1 unlocked at level 3 for price 100 with cid
        // 7 gives {"fieldId":"f1","unlocked":"1","unlockingPrice":100,"cid":7,"unlockingLevel":3}.
        return "{\"fieldId\":\"" + fieldId + "\",\"unlocked\":\"" + unlocked + "\",\"unlockingPrice\":" + unlockingPrice + ",\"cid\":" + cid + ",\"unlockingLevel\":" + unlockingLevel + "}";
    }

    public ELMap getMap()
    {
        return new ELMap(Utils.JsonSerializer.Decode(getJsonString()) as System.Collections.Hashtable);
    }

    /// <summary>
    /// Absent keys give an empty id, zeros and the current client id, matching the parameterless
    /// constructor.
    /// </summary>
    private void populate(ELMap map)
    {
        this.fieldId = map.GetStringValueForKey(KEY_FIELD_ID, string.Empty);
        this.unlocked = map.GetIntValueForKey(KEY_UNLOCKED, 0);
        this.unlockingPrice = map.GetIntValueForKey(KEY_UNLOCKING_PRICE, 0);
        this.unlockingLevel = map.GetIntValueForKey(KEY_UNLOCKING_LEVEL, 0);
        this.cid = map.GetIntValueForKey(KEY_C_ID, GameStateManager.Instance().getClientId());
    }
}
