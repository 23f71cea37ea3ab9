/*
 * Central table of fixed keys and defaults shared across the game. It holds string keys for server
 * request fields, user values, stash items and data sets, plus enums for item types, tree help and
 * harvest stages, and post status. Most members are compile-time constants, which C# copies into
 * each caller. The mutable static fields, the two lists and the save path are set up once, when
 * the class is first reached through one of them or through its method. GetItemTypeFromString
 * turns a type name from data into an ItemType and falls back to None.
 */
using UnityEngine;
using System.Collections.Generic;


public static class GFConstants
{

    /// <summary>
    /// Like every const here, reading this does not run the class's static initializers, because
    /// the value is inlined into the caller at compile time.
    /// </summary>
    public const string KEY_GOOGLE_CONNECT = "gf_googleConnect_key";

	#region ENUMS
	/// <summary>
	/// Members take the values 0 to 8 in order, so default(ItemType) and any unset field are Crop,
	/// not None. Inserting a member shifts the numbers of the members after it, which matters
	/// wherever the value is kept as an int.
	/// </summary>
	public enum ItemType
	{
		Crop,
		Product,
		Special,
		Decoration,
		Machine,
		Field,
		Plant,
		None,
		Star
	}

	public enum WheelItemType { Retry }

	/// <summary>
	/// tree.isPutOnHelp: 1 asked friends for help, 2 a friend helped, 3 thanked.
	/// </summary>
	public enum TreePutOnHelpState { State_PutOnHelp = 1, State_HelpReceived, State_FinalStep }

	/// <summary>
	/// User.stashState values (an int, not an enum, as callers compare it with the int).
	/// </summary>
	public static class StashState { public const int NotBuiltYet = 0; }

    /// <summary>
    /// Stages run from 0 for First to 5 for Sixth, so an int stage maps to these names by position.
    /// </summary>
    public enum TreeHarvestStages
    {
        First,
        Second,
        Third,
        Forth,
        Fifth,
        Sixth
    }

	/// <summary>
	/// The None status is 0, so a newly declared status starts there.
	/// </summary>
	public enum sc_kPostDataStatus {
		sc_kPostDataStatusNone,
		sc_kPostDataStatusInProgress,
		sc_kPostDataStatusCantPost,
		sc_kPostDataStatusDataNotAvailable
	};

	#endregion

	#region CONSTANTS
	public const string kG_KEY_GRID_OBJECTS	= "grid_objs"; // Grid records during FAT server_request.

	public const string kG_KEY_PUT_DATA		= "put_data";    // To insert new record in the grid in the FAT server_request.
	public const string kG_KEY_DELETE_DATA	= "delete_data"; // To delete new record in the grid in the FAT server_request.
	public const string kG_KEY_USER			= "user";
	public const string kG_KEY_USER_ID		= "userid";
 
	/// <summary>
	/// These two differ only in the case of the first letter. C# string comparison is
	/// case-sensitive by default, so they match different keys.
	/// </summary>
	public const string RESPONSE_C			= "Response";   // RESPONSE
	public const string RESPONSE_S			= "response";   // response
	public const string NAME			= "name";   // name
	public const string POSITION_X			= "positionX";  // positionX
	public const string POSITION_Y			= "positionY";  // positionY
	public const string IS_FLIP				= "isFlip";     // isFlip
	public const string DEPTH			= "depth";  // depth
	public const string MACHINE_ID			= "machineId";  // machineId
	public const string MACHINE_STATE		= "machineState"; // machineState
	public const string C_ID			= "cid";        // cid
	public const string TREE_STATE			= "treeState";  // treeState
	public const string MACHINE_RANK		= "machineRank";  // machineRank
	public const string TIME_COMPLETED		= "timeCompleted";  //  timeCompleted
	public const string SLOTS				= "slots";			// slots
	public const string CURRENT_RANK		= "currentRank";    // currentRank
	public const string TIME_TO_COMPLETE	= "timeToComplete"; // timeToComplete
	public const string START_TIME			= "startTime";  // startTime
	public const string VERSION_GIFT_ASSIGNED		= "gfVersionGiftAssigned";  // version

	public const string M_ID				= "mId";        // mId
	public const string FIELD_ID			= "fieldId";    // fieldId
	public const string DECORATION_ID		= "decorationId";	// decorationId
	public const string T_ID				= "tId";    // tId
	public const string TREE_ID				= "treeId"; // treeId
	public const string ALREADY_PLACED_MACHINES= "alreadyPlacedMachine"; //alreadyPlacedMachine
	public const string ALREADY_PLACED_TILES= "alreadyPlacedTiles"; //alreadyPlacedTiles

	public const string RSS_MODEL			= "RSSModel";   // RSSModel
	public const string PLANE_ORDERS_LIST	= "GF_PlaneOrdersList";
	public const string BOAT_ORDERS_LIST	= "BoatOrdersList";
	public const string KEY_USER_OFFER		= "userOffer";

	public const string KEY_USER_MODEL		= "UserModel";

	/// <summary>
	/// Each key is used verbatim. Renaming one means any lookup keyed by the old string no longer
	/// matches.
	/// </summary>
	public const string KEY_USERNAME		= "GanjaFarm_UserData_Personal_userName";		
	public const string KEY_FARMNAME		= "GanjaFarm_UserData_Personal_townName";
	public const string KEY_LEVEL			= "GanjaFarm_GameStats_Progress_level";
	public const string KEY_CURRENT_XP		= "GanjaFarm_GameStats_Progress_currentExp";
	public const string KEY_GOAL_XP			= "GanjaFarm_GameStats_Progress_goalExp";
	public const string KEY_DIAMONDS		= "GanjaFarm_GameStats_Currencies_diamonds";
	public const string KEY_COINS			= "GanjaFarm_GameStats_Currencies_cash";
	public const string KEY_PLANE_STATE		= "GanjaFarm_GameStats_plane_state";
	public const string KEY_BOAT_STATE		= "GanjaFarm_GameStats_boat_state";
	public const string KEY_NEWSPAPER_STATE		= "GanjaFarm_GameStats_newspaper_state";
	public const string KEY_RSS_STATE           = "GanjaFarm_GameStats_rss_state";
	public const string KEY_STASH_STATE		= "GanjaFarm_GameStats_stash_state";
	public const string MAX_OBJECT_ID		= "maxObjectId";
	
	/// <summary>
	/// Item keys match on their string values, not the constant names, and some values differ from
	/// their names; for example, KEY_BOLTS holds bolt. Compare against the constant rather than a
	/// hand-typed string.
	/// </summary>
	public const string KEY_STASH		= "StashItems";
	public const string KEY_WEED		= "weed";
	public const string KEY_GRAIN		= "grain";
	public const string KEY_SKUNK		= "skunk";
	public const string KEY_PURPLEHAZE	= "purplehaze";
	public const string KEY_KTWEE		= "ktwee";
	public const string KEY_WONDERLAND	= "wonderland";
	public const string KEY_SUGARBEET	= "sugarbeet";
	public const string KEY_CORN		= "corn";
	public const string KEY_PINKPANTER	= "pinkpanter";
	public const string KEY_DUTCHPASSION	= "dutchpassion";
	public const string KEY_BLUEBERRY	= "blueberry";
	public const string KEY_SUNSHINE	= "sunshine";
	public const string KEY_WHITEWIDOW	= "whitewidow";
	public const string KEY_ROYALKUSH	= "royalkush";
	public const string KEY_STEVIEWONDER	= "steviewonder";
	public const string KEY_DOUBLETROUBLE	= "doubletrouble";
	public const string KEY_BLACKWIDOW	= "blackwidow";
	public const string KEY_SPUTNIK	= "sputnik";
	public const string KEY_PUMPKIN	= "pumpkin";
	public const string KEY_COTTON	= "cotton";
	public const string KEY_OGKUSH	= "ogkush";
	public const string KEY_BUBBAKUSH	= "bubbakush";
	public const string KEY_CINDERELLA	= "cinderalla";
	public const string KEY_GHOSTHAZE	= "ghosthaze";
	public const string KEY_PURPLEALIEN	= "purplealien";
	public const string KEY_JACKFROST	= "jackfrost";
	public const string KEY_TRUFFLE	= "truffle";
	public const string KEY_ZAMNESIA	= "zamnesia";
	public const string KEY_SHROOMY		= "shroomy";
	public const string KEY_LINGCHING	= "lingching";
	public const string KEY_WHITECHEESE	= "whitecheese";
	public const string KEY_TOBACCO		= "tobacco";
	public const string KEY_BLUNT		= "blunt";
	public const string KEY_MOLLY		= "molly";
	public const string KEY_CHEMICALX   = "chemicalx";
	public const string KEY_SPACECAKE	= "spacecake";
	public const string KEY_POPCORN		= "popcorn";
	public const string KEY_BEER		= "beer";
	public const string KEY_VODKA		= "vodka";
	public const string KEY_HASJ		= "hasj";
	public const string KEY_CANDY		= "candy";
	public const string KEY_SHIRT		= "shirt";
	public const string KEY_JUICE		= "juice";
	public const string KEY_SOUP		= "soup";
	public const string KEY_PIE		    = "pie";
	public const string KEY_OIL		    = "oil";
	public const string KEY_SCARF		= "scarf";
	public const string KEY_HAT		    = "hat";
	public const string KEY_BROWNIE		= "brownie";
	public const string KEY_PIZZA		= "pizza";
    public const string KEY_MUFFIN      = "muffin";
    public const string KEY_DARK_SIDE_PIE = "dark_side_pie";
    public const string KEY_DUTCHY      = "dutchy";
    public const string KEY_JAEGAR_MASTER = "jaegarmaster";
    public const string KEY_KUSH_KUPCAKES = "kush_kupcakes";
    public const string KEY_MELTDOWN    = "meltdown";
    public const string KEY_ULTRACANDY   = "ultra_candy";
	public const string KEY_BOLTS		= "bolt";
	public const string KEY_NAILS		= "nail";
	public const string KEY_TAPES		= "tape";
	public const string KEY_PLANKS		= "plank";
	public const string KEY_DEEDS		= "deeds";
	public const string KEY_APPLES		= "apple";
    public const string KEY_SUPERKUSH   = "super_kush";
    public const string KEY_MASTERKUSH  = "master_kush";
    public const string KEY_MKULTRA     = "mk_ultra";
    public const string KEY_CHERNOBYL   = "chernobyl";
    public const string KEY_SKYWALKER_OG = "skywalker_og";

	/// <summary>
	/// Starting amounts for the three currencies. As consts, they are baked into each caller at
	/// compile time.
	/// </summary>
	public const int GAME_DEFAULT_DEEDS	= 0;
	public const int GAME_DEFAULT_COINS	= 1500;
	public const int GAME_DEFAULT_DIAMONDS	= 30;

	/// <summary>
	/// Ordered list of user value keys. It is a public mutable static field, so any code can add or
	/// remove entries, and every reader sees the change. Appending "string" to the coins key gives
	/// a second, separate key derived from it.
	/// </summary>
	public static List<string> USER_ATTRIBUTES = new List<string>{
		KEY_USERNAME,
		KEY_FARMNAME,
		KEY_LEVEL,
		KEY_CURRENT_XP,
		KEY_GOAL_XP,
		KEY_DIAMONDS,
		KEY_COINS,
		KEY_COINS + "string",
		KEY_PLANE_STATE,
		KEY_BOAT_STATE,
		KEY_NEWSPAPER_STATE,
		KEY_RSS_STATE,
		KEY_RSS_STATE,
		"GanjaFarm_MaximumDepth",
		"GanjaFarm_Playsession",
	};

	/// <summary>
	/// Mutable static flag that starts as true; one value is shared by all code in the process.
	/// </summary>
	public static bool useMan = true;

	/// <summary>
	/// Several of these repeat P_ID values below: machineList, decorations, mysteryBox and gamedata
	/// are the same strings, so either name matches the same entry.
	/// </summary>
	public const string MACHINES_PALLET_ID = "machineList";
	public const string DECORATION_PALLET_ID = "decorations";
	public const string MYSTERYBOX_PALLET_ID = "mysteryBox";
	public const string GAMEDATA_PALLET_ID = "gamedata";
	public const string ACHIEVEMENT_PALLET_ID = "achievement";

	public const string MACHINE_FILE_NAME = "";
	public const string DECORATIONS_FILE_NAME = "";
	public const string MYSTERYBOX_FILE_NAME = "";
	public const string USERACHIEVEMENTS_FILE_NAME = "";
	public const string GAMEDATA_FILE_NAME = "";
	public const string FILE_EXT = ".txt";
	public const string P_ID_GAMEDATA = "gamedata";
	public const string P_ID_MACHINES = "machines";
	public const string P_ID_MACHINELIST= "machineList";
	public const string P_ID_TILES = "tiles";
	public const string P_ID_FIELDS = "fields";
	public const string P_ID_ACHIEVEMENTS = "achievements";
	public const string P_ID_DECORATIONS = "decorations";
	public const string P_ID_TREES = "trees";
	public const string P_ID_SPECIALOFFER = "specialOffer";
	public const string P_ID_MYSTERYBOX= "mysteryBox";
	public const string P_ID_USERATB= "userAtb";
	public const string P_ID_ORDERS= "orders";
	public const string P_ID_INVENTORY_DECORATIONS= "inventoryDecorations";

	public const string DECORATIONS_LIST = "decorationList";
	public const string TREES_LIST = "treesList";
	public const string USER_ACHIEVEMENTS = "userAchievements";

	/// <summary>
	/// Shared mutable counters that start at 1; nothing in this class changes them.
	/// </summary>
	public static int disCount = 1;
	public static int enCount = 1;


    /// <summary>
    /// Starts empty and can be reassigned from anywhere. There is one shared value, so the last
    /// writer wins.
    /// </summary>
    public static string currentMessageForNoInternetPopup = string.Empty;
    /// <summary>
    /// Reads Unity's device identifier on every access instead of caching it.
    /// </summary>
    public static string UA_UDID { get { return SystemInfo.deviceUniqueIdentifier; } } // user id used when none is known yet
    #endregion

    /// <summary>
    /// Built once from Unity's persistent data folder when the static fields are initialized. It
    /// ends in a slash, so a file name can be appended directly.
    /// </summary>
    public static string SAVED_DATA_PATH = Application.persistentDataPath + "/savedData/";
	/// <summary>
	/// Thirteen data set ids, with gamedata first and trees last. Like USER_ATTRIBUTES, it is a
	/// public mutable list.
	/// </summary>
	public static List<string> PALLET_IDS = new List<string>{P_ID_GAMEDATA,
		P_ID_MACHINES,P_ID_MACHINELIST,P_ID_TILES,P_ID_FIELDS,P_ID_DECORATIONS,P_ID_ACHIEVEMENTS,P_ID_SPECIALOFFER,P_ID_MYSTERYBOX,P_ID_USERATB,P_ID_ORDERS,P_ID_INVENTORY_DECORATIONS
		,P_ID_TREES
	};

	/// <summary>
	/// Matches the exact, case-sensitive names of six ItemType members. Anything else, including
	/// Field, None, Star, a lowercase name or null, falls to the default branch. For example,
	/// "Machine" gives ItemType.Machine, while "machine" gives None.
	/// </summary>
	public static GFConstants.ItemType GetItemTypeFromString(string type) {
		switch (type) {
		case "Crop": return GFConstants.ItemType.Crop;
		case "Product": return GFConstants.ItemType.Product;
		case "Special": return GFConstants.ItemType.Special;
		case "Decoration": return GFConstants.ItemType.Decoration;
		case "Machine": return GFConstants.ItemType.Machine;
		case "Plant" : return GFConstants.ItemType.Plant;

		// Callers get None instead of an exception, so an unknown type shows up only as this
		// warning in the log.
		default : 
			Debug.LogWarning("CHECK THE TYPE IN GFConstants");
			return GFConstants.ItemType.None;
		}

	}
}
