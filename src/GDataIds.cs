/*
 * Builds the string keys under which game data is saved and loaded, with one helper class per kind
 * of data. MachineIds and FieldIds are static registries filled in their static constructors, and
 * GDataIds.machine and GDataIds.field look helpers up in them. Looking up an unregistered name
 * still returns a helper: the name is registered on the spot and an error is logged. Each helper
 * keeps only its name and formats a new key string on every property or method call. FieldHelper
 * owns a TileHelper bound to the same field key, so tile keys carry the field name.
 */
using System.Collections.Generic;

/// <summary>
/// Keys have the form prefix_{machine name}_{suffix}. For example, new MachineHelper("Pie
/// Oven").rankId ends in "_Pie Oven_currentRank", with the space kept in the key.
/// </summary>
public class MachineHelper :  IConstantsHelper {
    const string format = "GanjaFarm_MachineData_{0}_{1}";
    
    public readonly string name;
    public MachineHelper(string machineId) {
        name = machineId;
    }
    public string positionX {
        get { return string.Format(format, name, "positionX"); }
    }
    public string positionY {
        get { return string.Format(format, name, "positionY"); }
    }
    public string rotationY {
        get { return string.Format(format, name, "rotationY"); }
    }
    
    /// <summary>
    /// rankId and stateId write suffixes that differ from their property names (currentRank,
    /// buildingState). Renaming a property is harmless, but changing a suffix changes the stored
    /// key.
    /// </summary>
    public string rankId {
        get { return string.Format(format, name, "currentRank"); }
    }
    public string stateId {
        get { return string.Format(format, name, "buildingState"); }
    }
    public string isUpgrading {
        get { return string.Format(format, name, "isMachineUpgrading"); }
    }
    
    
}

/// <summary>
/// Keys carry no instance name, so every BarnHelper yields the same keys and the name field never
/// enters a key.
/// </summary>
public class BarnHelper : IConstantsHelper {
    const string format = "GanjaFarm_InvData_Inventory_{0}";
    
    public readonly string name = "Barn";

    public BarnHelper() {
    }
    public string positionX {
        get { return string.Format(format, "positionX"); }
    }
    public string positionY {
        get { return string.Format(format, "positionY"); }
    }
    public string rotationY {
        get { return string.Format(format, "rotationY"); }
    }
    
    public string rankId
    {
        get { return string.Format(format, "storageLevel"); }
    }
}


/// <summary>
/// Registry of machine helpers keyed by machine name. The static constructor runs before first use,
/// so Get already finds the thirteen listed machines.
/// </summary>
public static class MachineIds {
    static Dictionary<string, MachineHelper> ids = new Dictionary<string, MachineHelper>();
    /// <summary>
    /// Filled once in the static constructor from the dictionary's keys. Machines added later
    /// through Get or Add do not appear in it.
    /// </summary>
    public static readonly string[] MachineIdsArray = null;
    static MachineIds() {
        Add("Chemical X");
        Add("Molly Machine");
        Add("Hash Presser");
        Add("Moonshine Maker");
        Add("Potcorn Popper");
        Add("Candy Kush");
        Add("Plane");
        Add("Spacecake Oven");
        Add("Sewing Machine");
        Add("Juice Press");
        Add("Soup Kitchen");
        Add("Pie Oven");
        Add("Oil Press");
        
        MachineIdsArray = new string[ids.Count];
        ids.Keys.CopyTo(MachineIdsArray, 0);
    }

    /// <summary>
    /// Assigns through the indexer, so registering an existing name replaces its helper rather than
    /// throwing.
    /// </summary>
    public static MachineHelper Add(string name) {
        MachineHelper id = new MachineHelper(name);
        ids[name] = id;
        return id;
    }
    public static bool Contains(string id) {
        return ids.ContainsKey(id);
    }
    /// <summary>
    /// Never returns null. An unknown name is added and returned, and the error is logged only on
    /// its first lookup, since the name is registered afterwards.
    /// </summary>
    public static MachineHelper Get(string name) {
        MachineHelper result = null;
        bool found = ids.TryGetValue(name, out result);
        if (!found) {
            result = Add(name);
            _SysNs._LOG.Err("----------------  Machine ID not registered in constructor!!!       --------- \n adding it to list here but it is wrong and should be fixed");
        }
        return result;
    }

}

/// <summary>
/// Builds per-tile keys within one field. fieldName fills the first slot of every format except the
/// one in TileHolderName.
/// </summary>
public class TileHelper {
#region reg const
    const string tileFormatString = "GanjaFarm_TileData_Tiles_{0}_TileHolder_{1}_{2}";
    const string tileTimeCompletedFormatString = "GanjaFarm_TileData_Tiles_{0}_TileHolder_{1}_timeCompleted_{2}";
    const string tileTimePlantedFormatString = "GanjaFarm_TileData_Tiles_{0}_TileHolder_{1}_timePlanted_{2}";
#endregion
#region time parts

	private const string tileHolderNameFormatString = "TileHolder_1_{0}";
	public enum TileTimePartId
    {
        second,
        minute,
        hour,
        day,
        month,
        year
    }
    public enum TileTimeType
    {
        planted,
        completed
    }



#endregion

    string fieldName;
    public TileHelper(string NameOfField) {
        this.fieldName = NameOfField;
    }

	/// <summary>
	/// Uses only tileId: "5" gives "TileHolder_1_5" whichever field this helper belongs to.
	/// </summary>
	public string TileHolderName(string tileId){
		return string.Format(tileHolderNameFormatString, tileId);
	}

    public string iconSpriteName(string tileId) {
        return string.Format(tileFormatString, fieldName, tileId, "iconSpriteName");
    }
    
    public string harvestItemName(string tileId) {
        return string.Format(tileFormatString, fieldName, tileId, "harvestItemName");
    }

    /// <summary>
    /// Picks the planted or completed format and appends the enum member's name, so each time part
    /// is stored under its own key. For example, field "3", tile "5" and minute with planted give a
    /// key ending "Tiles_3_TileHolder_5_timePlanted_minute".
    /// </summary>
    public string TileTimeConst(TileTimeType timeType, string tileId, TileTimePartId timePartId) {
        string format = timeType == TileTimeType.planted ? tileTimePlantedFormatString : tileTimeCompletedFormatString;
        return string.Format(format, fieldName, tileId, timePartId.ToString());
    }
    public string TileTimePlanted(string tileId, TileTimePartId timePartId) {
        return TileTimeConst(TileTimeType.planted, tileId, timePartId);
    }
    public string TileTimeCompleted(string tileId, TileTimePartId timePartId) {
        return TileTimeConst(TileTimeType.completed, tileId, timePartId);
    }

    
}


public class FieldHelper {
#region formats
    const string fieldUnlockedFormat = "GanjaFarm_FieldUnlocked_Tiles_{0}";
#endregion

    public readonly string name;
    public readonly TileHelper Tiles;
    
    public FieldHelper(string fieldKey) {
        name = fieldKey;
        Tiles = new TileHelper(name);
    }
    
    public string fieldUnlocked {
        get { return string.Format(fieldUnlockedFormat, name); }
    }
}

public static class FieldIds {
    /// <summary>
    /// Tile ids within a field, "1" to "9". They are separate from the field registry below.
    /// </summary>
    public static readonly string[] TileKeysArray = new string[9] { "1", "2", "3", "4", "5", "6", "7", "8", "9"};
	static Dictionary<string, FieldHelper> ids = new Dictionary<string, FieldHelper>();
    public static readonly string[] FieldKeysArray = null;
    /// <summary>
    /// Field keys are strings, so "10" and "11" are distinct from "1". FieldKeysArray takes its
    /// order from the dictionary keys after these eleven adds.
    /// </summary>
    static FieldIds() {
        
        Add("1");
        Add("10");
        Add("11");
        Add("2");
        Add("3");
        Add("4");
        Add("5");
        Add("6");
        Add("7");
        Add("8");
        Add("9");
        
        
        FieldKeysArray = new string[ids.Count];
        ids.Keys.CopyTo(FieldKeysArray, 0);

    }

    static FieldHelper Add(string keypart) {
        FieldHelper id = new FieldHelper(keypart);
        ids[keypart] = id;
        return id;
    }

    /// <summary>
    /// Same fallback as MachineIds.Get: an unknown key is registered, returned and logged once.
    /// </summary>
    public static FieldHelper Get(string name) {
        
        FieldHelper result = null;
        bool found = ids.TryGetValue(name, out result);
        if (!found) {
            result = Add(name);
			_SysNs._LOG.Err("----------------  FieldHelper ID not registered in constructor!!!       --------- \n adding it to list here but it is wrong and should be fixed");
		}

        return result;
    }
    static bool Contains(string key) {
        return ids.ContainsKey(key);
    }
}



public  static class GDataIds {
    #region user & game progress and currency
    public const string userName = "GanjaFarm_UserData_Personal_userName";
    public const string townName = "GanjaFarm_UserData_Personal_townName";
    public const string progressLevel = "GanjaFarm_GameStats_Progress_level";
    public const string currentExp = "GanjaFarm_GameStats_Progress_currentExp";
    public const string goalExp = "GanjaFarm_GameStats_Progress_goalExp";
    public const string diamonds = "GanjaFarm_GameStats_Currencies_diamonds";
    public const string cash = "GanjaFarm_GameStats_Currencies_cash";
    public const string planeState = "GanjaFarm_GameStats_plane_state";
    public const string boatState = "GanjaFarm_GameStats_boat_state";
    public const string stashState = "GanjaFarm_GameStats_stash_state";

	
	/// <summary>
	/// A single shared instance is enough, since barn keys do not depend on any name.
	/// </summary>
	public static readonly BarnHelper Barn = new BarnHelper();
    #endregion

    

    /// <summary>
    /// Both wrappers go through the registries, so repeated calls with one name return the same
    /// helper object.
    /// </summary>
    public static MachineHelper machine(string machineName) {
        MachineHelper machineHelper = MachineIds.Get(machineName);
        return machineHelper;
    }
    public static FieldHelper field(string fieldKey) {
        FieldHelper fieldHelper = FieldIds.Get(fieldKey);
        return fieldHelper;
    }
}
