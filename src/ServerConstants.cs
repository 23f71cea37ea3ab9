/*
 * Holds shared constants for server communication: numeric response status codes, the message
 * shown when the server can't be reached, key names for user, farm, social and leaderboard data,
 * server error strings, and the server URLs and checksum header name. Most members are const, so
 * their values are built into calling code. The URL, API key and header fields, gameType and
 * isGameSceneLoadedOnce are static fields instead, which any code can change at runtime and all
 * code shares.
 */
using System;

public class ServerConstants
{
	public const string NO_INTERNET_MESSAGE = "Unable to establish connection with the server. Check your internet connection and try again." ;


	// Response Status code
	public const int STATUS_OK        = 1;
	/// <summary>
	/// C_ID is a key string placed among the status codes and is not a status code itself.
	/// </summary>
	public const string C_ID = "cid";
	public const int STATUS_USER_NOT_FOUND = 2;
	public const int STATUS_LOWENERGY  = 4;
	/// <summary>
	/// Status codes are not contiguous. Small values such as 1, 2, 4 and 23 sit beside 120, 401,
	/// 808, 1002, the 15xx fusion and friend codes and 10006, so match them by name rather than by
	/// numeric range.
	/// </summary>
	public const int NO_SECONDARY_CARDS_FUSION = 1540;	
	public const int NOT_ENOUGH_FUSION_TOKEN = 1512;
	/// <summary>
	/// The two negative values, -1 and -2, cannot collide with any of the positive status codes
	/// here.
	/// </summary>
	public const int WWW_ERROR  = -1;  
	public const int STATUS_NO_MOBA_COINS   = 120; 
	/// <summary>
	/// 401 is the same number as the HTTP Unauthorized status.
	/// </summary>
	public const int STATUS_AUTHORIZATION_ERROR = 401;
	public const int STATUS_FULL_ENERGY = 808;
	public const int STATUS_MISSION_LOCK = 1002;
	public const int STATUS_NO_REVIVE_ITEM = 23;
	public const int DESERAILIZATION_EXP = -2;
	public const int STATUS_UPDATE_LEADER_CARD = 10006;	
	public const int STATUS_USER_FRIEND_LIIMIT_EXCEEDED = 1529;
	public const int STATUS_TARGET_USER_FRIEND_LIIMIT_EXCEEDED = 1530;

	public const int STATUS_FUSION_PCARD_NOT_IN_SECONDARYCARD = 1522;	
	public const int STATUS_CARD_CANNOT_BE_FUSED = 1525;
	public const int STATUS_CARD_HAS_MAX_LEVEL = 1538;
	/// <summary>
	/// SHOP_PREFIX ends with a slash and GET_SHOP_ITEMS starts and ends with one. Joined around an
	/// id, user/ + 42 + /shop/items/ gives user/42/shop/items/.
	/// </summary>
	public const string SHOP_PREFIX = "user/";
	public const string GET_SHOP_ITEMS = "/shop/items/";
	public const string HELPED_BOAT_IDS = "helped_boats_id";
	public const string NOTIFY_RSS_ITEM_SOLD = "notify_rss_item_sold";
	public const string HELPED_TREE_IDS = "helped_trees_id";
	public const string GAME_USER = "gameUser";
	public const string DECORATIONS = "decorations";
	public const string INVENTORY_DECORATIONS = "inventoryDecorations";
	public const string ALREADY_PLACED_MACHINES = "alreadyPlacedMachines";
	public const string STORE_MACHINES = "machines";
	public const string USER_STATS = "user_stats";
	public const string FOLLOWER_COUNT = "follower_count";
	public const string FIELDS = "fields";
	public const string BOAT_MODEL = "boatModel";
	public const string TILES = "tiles";
	public const string BOAT_ORDERS = "boatOrders";
    public const string PLANE_ORDERS = "planeOrders";
    public const string PLANE_DELIVERY_COUNT = "plane_delev_count";
	public const string MYSTERY_BOX = "mysteryBox";
	public const string ACHIEVEMENTS = "achievements";
	public const string STASH = "inventories";
	public const string TREES = "trees";
	public const string RSS_SLOTS = "rss_slots";	
	public const string SPECIAL_OFFER = "specialOffer";
	public const string KEY_USER_NAME = "name";
	public const string KEY_LEVEL = "level";//server level
	public const string KEY_UDID = "udid";
	public const string KEY_GOAL_EXP = "goalExp";
	public const string KEY_PLANE_STATE = "planeState";
	public const string KEY_STASH_STATE = "stashState";
	
	public const string MAX_CID = "user_next_cid";
	public const string KEY_CASH = "cash";
	public const string KEY_BOAT_STATE = "boatState";
	/// <summary>
	/// KEY_TUTORIAL_STAGE and TUTORIAL_STAGE_KEY are different strings, GF_TutorialStage and
	/// tutorialState, so they cannot be used in place of each other.
	/// </summary>
	public const string KEY_TUTORIAL_STAGE = "GF_TutorialStage";
	public const string KEY_CURRENT_EXP = "currentExp";
	public const string KEY_TOP_SCORE = "topScore";
	public const string KEY_DIAMONDS = "diamonds";
	public const string KEY_USER_ID = "id";
	
	public const string SERVER_NOT_REACH_ERROR = "error";
	public const string SERVER_EXCEPTION = "exception";
	public const string SERVER_PARAM_MISSING = "REQUEST_PARAMS_MISSING";
	public const string SERVER_EXCEPTION_USERNOTFOUND = "USER_NOT_FOUND";
	/// <summary>
	/// SOCIAL_SERVER_TIME_URL is built from this value once, when the class is first initialised. A
	/// later assignment to GAME_SERVER_URL does not change it. Static initialisers run in textual
	/// order, so this field must stay above the one that reads it.
	/// </summary>
	public static string GAME_SERVER_URL = "http://gameserver.example/api/";
	public static string SOCIAL_SERVER_TIME_URL = GAME_SERVER_URL + "server_time";
	public static String SECRET_API_KEY =  "YOUR_SECRET_API_KEY";
	public static String CHECKSUM_HEADER_KEY = "XG-TOKEN";	
	public const string RSS_ITEMS = "rssItems";
	public const string NEWS_PAPER = "newsPaperAds";
	public const string TOP_SCORE = "top_scores";
	public const string MY_RANK = "myrank";
	public const string MY_SCORE = "my_score";
	public const string FRIENDS_SCORE = "friends_score";
	public const string CURRENT_GAME_ID = "UdidOrFBid";
	public const string FACEBOOK_FRIENDS = "friends";
	public const string FOLLOW_FRIENDS = "whomIFollow";
	public const string FOLLOWERS = "whoFollowMe";
	public const string USER_SHIFTED_TO_AMAZON = "UserShiftedToAmazon";

	/// <summary>
	/// Static, so its value carries across scenes until code assigns it again.
	/// </summary>
	public static  GameType gameType = GameType.Start;

	public static bool isGameSceneLoadedOnce = false;
	public const string TUTORIAL_STAGE_KEY = "tutorialState";
}
