/*
 * Holds string constants in two static classes: DataFieldNames groups the keys for web request
 * fields, Parse database class names, table names and column names, while PalletIds lists a
 * separate set of camelCase identifiers. Because each is a const string, its value is compiled
 * into every caller, so changing one value changes that key wherever it is used.
 */
namespace GanjaDataConstantsNs
{
	/// <summary>
	/// Static Constants class that handles Data field names that are sent on the web, parse field names for tables and 
	/// constants that defines the esssential propertiss of retrieving successful GanjaData from Parse
	/// </summary>
	public static class DataFieldNames
	{
		//Fields sent along with web requests
		public const string GlobalUserId = "GlobalUserId";
		public const string FacebookId = "FacebookId";
		public const string GoogleId = "GoogleId";
		public const string UserDisplayName = "UserDisplayName";
		/// <summary>
		/// Unlike its neighbours, the value here is all lowercase "email", so the key text does not
		/// mirror the constant name.
		/// </summary>
		public const string Email = "email";
		/// <summary>
		/// The key text is "SynchroHashCode", without the "Id" that ends the constant name.
		/// </summary>
		public const string SynchroHashCodeId = "SynchroHashCode";
		public const string LastLocalTimeStamp = "LastLocalTimeStamp";

		//Constants that define strucure of parse DB 
		public const string ParseGame = "GanjaData";
		/// <summary>
		/// Shares the "GanjaData" stem of ParseGame and differs only by the "UDID" suffix.
		/// </summary>
		public const string ParseGameUDID = "GanjaDataUDID";
		public const string RSS = "RSS";

		//Table Names
		public const string USERLEVEL_TABLE = "User_Level";
		public const string BOATORDERS_HELP = "Boat_Orders_Help";
		public const string HELP_TABLE = "HelpRequired";
		public const string TREES_HELP = "Trees_Help";
		public const string BOAT_HELPERS = "Boat_Helper";
		public const string TREE_HELPERS = "Tree_Helper";
		public const string BOAT_ORDER_INDEX = "Order_Index";
		/// <summary>
		/// The value is "Tree_List_Index", which is not built the same way as BOAT_ORDER_INDEX's
		/// "Order_Index".
		/// </summary>
		public const string TREE_ORDER_INDEX = "Tree_List_Index";
		public const string BOAT_ARRIVAL_TIME = "Boat_Arrival_Time";
		public const string BOAT_DEPARTURE_TIME = "Boat_Departure_Time";
		public const string FOLLOW_FRIEND = "Follow_Friend";

		//Column Names
		public const string FREINDId = "friend_id";
		public const string FREINDName = "friend_name";
		public const string USERId = "user_id";
		public const string USERLevel = "user_level";
		public const string DEVICEId = "device_id";
		public const string USERNAME = "user_name";
		public const string ITEMID = "item_id";
		public const string BOATORDERS = "boatOrders";
		public const string TREELIST = "treeList";
		public const string QUANTITY = "quantity";
		public const string PRICE = "price";
		public const string ISFEATURED = "is_featured";
		public const string BUYERID = "buyer_id";
		public const string BUYERNAME = "buyer_name";
		public const string STATUS = "status";
		public const string POSITION = "position"; //Grid position
		public const string VERSION = "version";
		public const string IS_NEED_HELP = "isNeedHelp";
		public const string IS_FOLLOWED = "isFollowed";
		public const string IS_FOLLOWING = "isFollowing";
		public const string BOATSCORE = "BoatScore";
		public const string SCORE = "score";
		public const string TOPUSERLB = "TopUserLB";
	}

	/// <summary>
	/// Each value equals its member name, so nameof(PalletIds.orders) and PalletIds.orders yield
	/// the same string.
	/// </summary>
	public static class PalletIds
	{
		public const string gamedata = "gamedata";
		public const string machines = "machines";
		public const string tiles = "tiles";
		public const string machineList = "machineList";
		public const string fields = "fields";
		public const string decorations = "decorations";
		public const string achievements = "achievements";
		public const string specialOffer = "specialOffer";
		public const string mysteryBox = "mysteryBox";
		public const string userAtb = "userAtb";
		public const string orders = "orders";
		public const string alreadyPlacedMachine = "alreadyPlacedMachine";
		public const string alreadyPlacedTiles = "alreadyPlacedTiles";

	}
}
