/*
 * Holds the game's shared state as static fields grouped into nested classes, along with static
 * helpers that change that state and open UI scenes. Most UI helpers copy their arguments into
 * static fields, disable grid touches through GridMovement, and load a scene additively, all in
 * the same call. Open flags such as TilePlacing.Store.open, Machine.open and
 * GlobalLabels.Popup.active stop a second copy of a screen from opening. Customer offers come from
 * OffersManager, pass through ReadForUsbaleOffersNew into GlobalCustomerData, and become
 * CustomerPopup labels in OpenCurrentCustomerOffer. AddData sends rewards to experience, coins,
 * diamonds or the stash, and the drag helpers re-skin one shared "Sprite Dragable" sprite.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using LitJson;

using CommonDialogsNs;

/// <summary>
/// A plain class rather than a MonoBehaviour, so it cannot start coroutines or receive Unity
/// callbacks itself. Every helper here is static and works on static fields, so callers never need
/// an instance.
/// </summary>
public class GameController 
{
	public class Settings {
		
		/* Whether to use animations (blinks etc). Disabling the animations will increase performance
         * since otherwise it'll stay in an "infinite" loop. 
         * But will make a game look not that good with full GUI updates.
         * So rather than that, there should be an option to change the animations on/off.
         */
		public static bool animations = true;
	}
	/// <summary>
	/// Every variable in the nested Personal and SocialData types is static, so one set of values
	/// is shared across the game and read through the type name, not through the personal and
	/// socialData instance fields.
	/// </summary>
	[System.Serializable]
	public class UserData {
		#region Personal
		[System.Serializable]
		public class Personal {
			#region Main Instance
			#endregion
			
			#region Variables
			public static string userName;
			public static string townName;
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		#region SocialData
		[System.Serializable]
		public class SocialData {
			#region Main Instance
			#endregion
			
			#region Variables
			/// <summary>
			/// Social account ids and login flags, shared through the type name because they are
			/// static.
			/// </summary>
			public static string facebookId;
			public static string twitterId;
			public static bool facebookLoggedOn;
			public static bool twitterLoggedOn;
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		public Personal personal;
		public SocialData socialData;
		
	}
	
	/// <summary>
	/// Earns holds only static flags, so facebookLiked and twitterFollow are read as
	/// Unlocks.Earns.facebookLiked and so on.
	/// </summary>
	[System.Serializable]
	public class Unlocks {
		#region Earns
		[System.Serializable]
		public class Earns {
			#region Main Instance
			#endregion
			
			#region Variables
			public static bool facebookLiked;
			public static bool twitterFollow;
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		public Earns earns;
		
	}
	
	[System.Serializable]
	public class GameStats {
		
		#region Currencies
		[System.Serializable]
		public class Currencies {
			#region Main Instance
			#endregion
			
			#region Variables
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		#region Progress
		[System.Serializable]
		public class Progress {
			#region Main Instance
			#endregion
			
			#region Variables
			#endregion
			
			#region Methods
			
			/// <summary>
			/// Builds its result from an empty string and appends nothing, so it currently returns
			/// string.Empty.
			/// </summary>
			public static string AsString() {
				string output = string.Empty;
				
		
				
				return output;
			}
			#endregion
		}
		#endregion
		public Currencies currencies;
		public Progress progress;
	}
	
	[System.Serializable]
	public class GlobalLabels {
		
		#region Popup
		[System.Serializable]
		public class Popup {
			#region Main Instance
					
			#endregion
			
			#region Variables
			/// <summary>
			/// active doubles as the guard in PopupMessage: while it is true, further popup
			/// requests are dropped, and the header, message and button text keep the values of the
			/// popup already showing.
			/// </summary>
			public static bool active = false;
			public static string header = "Not set yet";
			public static string message = "Not set yet";
			public static string okay = "Not set yet";
			#endregion
			
			#region Methods
			
			#endregion
		}
		#endregion
		#region CustomerPopup
		[System.Serializable]
		public class CustomerPopup {
			#region Main Instance
			
			#endregion
			
			#region Variables
			/// <summary>
			/// Filled by OpenCustomerPopup just before it loads the CustomerBuy scene; priceoffer
			/// and expoffer are stored with any bonus already added in.
			/// </summary>
			public static string customerImgSpriteName;
			public static string itemIconSpriteName;
			public static string header;
			public static string message;
			public static int amount;
			public static int priceoffer;
			public static int expoffer;
			public static int youhave;
			#endregion
			
			#region Methods
			
			#endregion
		}
		#endregion
		public Popup popup;
		public CustomerPopup customerPopup;
	}
	/// <summary>
	/// Tracks two customer slots, A and B, through parallel static fields (offer, character,
	/// quantity, bonus, state), so any change to one slot's handling usually needs the same change
	/// for the other.
	/// </summary>
	[System.Serializable]
	public class GlobalCustomerData {
		#region Variable Declaration
		// this static counter counts up and down for a customer bonus
		public static int bonusCounter = -5;
		/// <summary>
		/// The starting bonusCounter of -5 is the marker CheckCustomerBonus tests for. It then
		/// draws a new counter with the int overload of Random.Range, which excludes the upper
		/// bound, so these limits give counters from 5 to 9.
		/// </summary>
		public static int BONUS_MIN_NUMBER = 5; 					/* The min counter value at which bonus will have a 100% chance */
		public static int BONUS_MAX_NUMBER = 10;					/* The max counter value at which bonus will have a 100% chance */		
		/// <summary>
		/// Set by ReadForUsbaleOffersNew from CheckCustomerBonus and read by
		/// OpenCurrentCustomerOffer to decide whether the popup adds the 50% bonus.
		/// </summary>
		public static bool isCustmerABonusActive = false;
		public static bool isCustmerBBonusActive = false;
		
		/// <summary>
		/// Units each customer asks for. They come from OffersManager.GetQuantity or from the
		/// values saved in PlayerPrefs for that slot.
		/// </summary>
		public static int quantityCustomerA = 0;
		public static int quantityCustomerB = 0;
		
		/// <summary>
		/// ReadForUsbaleOffersNew does nothing while offerList is empty, so the customer offer,
		/// character and quantity fields keep their old values until offerList is filled.
		/// </summary>
		public static Dictionary<int, OffersModel> offerList = new Dictionary<int, OffersModel>();
		public static Dictionary<int, OffersQuantityModel> levelList = new Dictionary<int, OffersQuantityModel>();
		
		/// <summary>
		/// currentOfferA/B are offer ids passed to OffersManager. currentCharA/B index both
		/// spriteImages and spriteNames, so they must stay in the range 0 to 14.
		/// </summary>
		public static int currentOfferA = 0;
		public static int currentOfferB = 0;
		public static int currentCharA = 0;
		public static int currentCharB = 0;
		
		/// <summary>
		/// Starts at -1, not 0.
		/// </summary>
		public static int customersActiveCount = -1;
		public static bool offerActiveA = false;
		
		public static string lastCustomerName;
		
		public static bool isOnce = false;
		
		public static bool offerActiveB = false;
		public static Customer selectedCustomer;
		
		/// <summary>
		/// Both slots start in the walking state.
		/// </summary>
		public static CustomerState customerStateA = CustomerState.walking;
		public static CustomerState customerStateB = CustomerState.walking;
		
		public static bool isCustomerAtGameStart = true;
		
		#endregion
		#region States
		public enum CustomerState {
			walking,
			waiting,
			leaving,
			nonactive
		};
		#endregion
		#region Customer
		public enum Customer {
			CustomerA,
			CustomerB
		};
		#endregion
		/// <summary>
		/// Parallel to spriteNames: one index picks both a customer's image and display name, so
		/// both arrays must keep the same order and length. Each has 15 entries, giving character
		/// ids 0 to 14.
		/// </summary>
		public static string[] spriteImages = new string[] {"rasta", "jah", "terminator", "trixy", "stonehog", "hippie", "guitarist", "rastachik", "misterT", "rastadude", "hippiered", "pikachu", "warRastaDude", "surfer", "alien"};
		
		public static string[] spriteNames = new string[] {"Ganja Man", "Genie Jah", "Sherminator", "Trixy", "Stonehog", "Lady Ganja", "McLovin", "Ms. Cleo", "Mister T", "Sanka Coffee", "The Dude", "Toke Mon", "Ganja Warrior", "Bob Iron", "Crashed Alien" };
	
	}
	[System.Serializable]
	public class TilePlacing {
		/**
		 *The Tile palcing class, 
		 *This class holds the Current Tile Placing class, and the stoore tile place clode
		 *The current Tileplacing holds tile resource items as well as cost travesed accross the store
		 *and game field.
		 */
		#region Current
		[System.Serializable]
		public class Current {
			#region Main Instance
			#endregion
			
			#region Variables
			
			/// <summary>
			/// Describes the tile item being dragged. SetDraggableSprite reads spriteName and
			/// numberOfSprites from here to build the sprite it shows.
			/// </summary>
			public static bool dragging;
			public static string spriteName;
			public static string iconSpriteName;
			public static int cashCost;
			public static int diamondCost;
			public static int expOnPlace;
			public static int expOnHarvest;
			public static string harvestItemName;
			public static int harvestItemVal;
			
			public static int HoursToComplete;
			public static int MinutesToComplete;
			
			//add for the grass
			public static int numberOfSprites;
			
			public static bool isHarvesting = false;
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		#region Store
		[System.Serializable]
		public class Store {
			#region Main Instance
			#endregion
			
			#region Variables
			/// <summary>
			/// Guard read and set by OpenStore. While it is true, OpenStore only logs and returns.
			/// </summary>
			public static bool open = false;
			public static bool inventoryOpen;
			public static bool isFromTile = false;  //This is to see if we are coming from the Tile or not
			#endregion
			
			#region Methods
			#endregion
		}
		#endregion
		public Current current;
		public Store store;
	}
	[System.Serializable]
	public class Machine {
		#region FarmMachine
			/// <summary>
			/// Shared guard: OpenMachine sets it when it loads the Machine scene. Every OpenBuy
			/// helper checks it but does not set it, so no buy screen opens while it is true.
			/// </summary>
			public static bool open = false;
		
		#endregion
		#region Current
		[System.Serializable]
		public class Current {
			#region Main Instance
			#endregion
			
			#region Variables
			
			/// <summary>
			/// Targets for the Machine and ClearConfirm scenes. Each OpenBuy helper fills only its
			/// own field and leaves the others as they were.
			/// </summary>
			public static MachineController targetMachineController;
			public static MachineController targetMachineControllerForBuying;
			public static PlaneControllerNew targetPlaneControllerForBuying;
			public static BoatController targetBoatControllerForBuying;
			public static NewspaperController targetNewspaperControllerForBuying;
			public static RSSController targetRSSControllerForBuying;
			#endregion
			
			#region Methods
			#endregion
		}
		public static bool isDragFromStore;
		#endregion
		public Current current;
	}
	[System.Serializable]
	public class Inventory {
		#region ItemList
		/// <summary>
		/// nothing is the first member, so it is the default value of an ItemList field.
		/// </summary>
		public enum ItemList {
			nothing,
			weed,
			grain,
			spacecake,
			popcorn,
			beer,
			vodka,
			pie,
			hasj,
			candy,
			chemicalx,
			molly,
			shirt,
			juice,
			soup,
			oil,
			scarf,
			brownie,
			hat,
			pizza,
			muffin,
			dark_side_pie,
			dutchy,
			jaegarmaster,
			kush_kupcakes,
			meltdown,
			ultra_candy
		};
		#endregion
		public ItemList itemList;
	}
	[System.Serializable]
	public class UpgradeScreenGlobals {
		#region Variables
		/// <summary>
		/// Filled by OpenUpgradescreen before it loads the UpgradeScreen scene.
		/// </summary>
		public static MachineScreenController machineScreenController;
		public static int bolts;
		public static int nails;
		public static int planks;
		public static int tapes;
		#endregion
	}
	[System.Serializable]
	public class RandomItem {
		#region Variables
		/// <summary>
		/// State for HarvesRandomItem. currentAction counts harvests since the last bonus, and
		/// currentChance is the target it is compared with, redrawn between chanceMin and chanceMax
		/// after every call.
		/// </summary>
		public static int currentAction;
		public static int currentChance = 75; //New starting chance start at 75
		public static int chanceMin = 30; //minimum chance
		public static int chanceMax = 75; //maximum chance
		#endregion
	}
	[System.Serializable]
	public class ClearScreen {
		#region Variables
		/// <summary>
		/// Flags telling which kind of target a ClearConfirm request is for. The OpenBuy helpers
		/// set these five flags so that at most one of them is true; none of the helpers touches
		/// isGrassPatch.
		/// </summary>
		public static FieldUnlockingController fieldUnlockingController;
		public static bool isField = false;
		public static bool isPlane = false;
		public static bool isBoat = false;
		public static bool isRSS = false;
		public static bool isNewspaper = false;
		public static bool isGrassPatch = false;
		#endregion
	}
	[System.Serializable]
	public class CompleteForDiamonds {
		#region Variables
		/// <summary>
		/// Reset to unpaid with a fresh cost by OpenCompleteForDiamonds.
		/// </summary>
		public static bool isPaid = false;
		public static int cost;
		#endregion
	}
	[System.Serializable]
	public class GlobalPlaneData {
		#region Variables
		/// <summary>
		/// Plane offer ids and quantities, kept apart from the customer dictionaries in
		/// GlobalCustomerData.
		/// </summary>
		public static List<int> usableOfferList = new List<int>();
		public static Dictionary<int, OffersQuantityModel> planeQuantityList = new Dictionary<int, OffersQuantityModel>();
		
		#endregion
		#region Generic Farmer Data
		/// <summary>
		/// The same first six image names as GlobalCustomerData.spriteImages, in the same order.
		/// </summary>
		public static string[] spriteImages = new string[] {"rasta", "jah", "terminator", "trixy", "stonehog", "hippie"};
		#endregion
	}
	[System.Serializable]
	public class NewGameDefaultParameters{
		/// <summary>
		/// Unlike most nested types here, these are instance fields, so each
		/// NewGameDefaultParameters object carries its own starting cash of 1500 and 30 diamonds.
		/// </summary>
		public int Cash = 1500;
		public int Diamonds = 30;
	}
	
	public enum ExpandFarmItem {
		coins,
		deeds
	}
	
	#region Variables
	#region constants
	/// <summary>
	/// Unlock levels compared against the user's level. AddData tests ERRAND_BOY_UNLOCK_LEVEL and
	/// EVENT_UNLOCK_LEVEL with ==, so their actions fire only on the level-up that reaches that
	/// exact level. HarvesRandomItem tests DEEDS_UNLOCK_LEVEL with &gt;=.
	/// </summary>
	public const int ERRAND_BOY_UNLOCK_LEVEL = 5;
	public const int BOAT_UNLOCK_LEVEL = 22;
	public const int PLANE_UNLOCK_LEVEL = 5;
	public const int EVENT_UNLOCK_LEVEL = 5;
	public const int RSS_UNLOCK_LEVEL = 6;
	public const int DEEDS_UNLOCK_LEVEL = 39;
	public const int NEWSPAPER_UNLOCK_LEVEL = 7;
	#endregion constants
	
	public static Action onInternetResumeMethodToRestartGame;
	
	public Settings settings;
	public UserData userData;
	public Unlocks unlocks;
	public GameStats gameStats;
	public GlobalLabels globalLabels;
	public GlobalCustomerData globalCustomerData;
	public Machine machine;
	public Inventory inventory;
	public UpgradeScreenGlobals upgradeScreenGlobals;
	public RandomItem randomItem;
	public ClearScreen clearScreen;
	public CompleteForDiamonds completeForDiamonds;
	public GlobalPlaneData globalPlaneData;
	
	/// <summary>
	/// Used by most Open helpers to disable touches without a null check. Only PopupMessage tests
	/// it for null, so it must be assigned before those helpers run.
	/// </summary>
	public static EyeMovement GridMovement;
	
	public static string MY_FACEBOOK_ID = string.Empty;
	public static string MY_GOOGLE_ID = string.Empty;
	public static bool isFacebookConnect = false;
	/// <summary>
	/// FRIEND_* ids describe the farm being visited; the LOADED_* pair holds the values returned
	/// from the server.
	/// </summary>
	public static string FRIEND_FACEBOOK_ID = string.Empty; // This is the friend that user is visiting.
	public static string LOADED_FRIEND_FACEBOOK_ID = string.Empty; // This is the friend that user is visiting. Loaded as requested from server.
	public static string LOADED_FRIEND_FACEBOOK_NAME = string.Empty; // This is the friend that user is visiting. Loaded as requested from server.
	public static int TIME_TO_REFRESH_PARSE_DATA_IN_SEC = 60;
	
	/// <summary>
	/// Read once during static initialisation and cached. GetUserId stores this value as the user
	/// id when no stored id or Facebook session is available.
	/// </summary>
	public static string DEVICE_ID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
	
	public static string CURRENT_GAME_ID = string.Empty;
	
	public static bool isCusASpriteSet = false;
	public static bool isCusBSpriteSet = false;
	public static bool isZoomInDoneOnce = false;
	public static int planeDeliveryCount = 0;
	
	public static string FRIEND_FACEBOOK_NAME = string.Empty; // This is the friend that user is visiting.

	/// <summary>
	/// The leading zeros have no effect in C#; the value is plain 0.
	/// </summary>
	public static int newInventoryAmount = 0000;
	public static bool isHarvestingActive = false;
	public static bool isSeedingActive = false;
	public static bool isTreeHarvestingActive = false;
	
	public static bool IsBackButtonEnable = true;
	
	#region Sync Stuffs
	/// <summary>
	/// Stays null until ZeroSynchroHashCode first runs, then caches that result.
	/// </summary>
	private static string _zeroSynchroHashCode = null;
	#endregion Sync Stuffs
	
	public static int gameVersion = 317;
	public static int screenHeight = 380;
	public static int playsession = 0;
	public static bool debugMode = false;
	
	/// <summary>
	/// Defaults to the device's UTC time at static initialisation; serverTimeInt starts at -1.
	/// </summary>
	public static System.DateTime serverTime = System.DateTime.UtcNow;
	public static int serverTimeInt = -1;
	
	public static bool IsPurchasementInProgress = false;
	
	#region Customer Globals
	private static int lastCustomerOrderId = 0;
	/// <summary>
	/// The character ids last given to slots A and B. GenerateNewCustomerSpriteIdIfNeeded avoids
	/// both, so a new customer does not repeat either current face.
	/// </summary>
	private static int lastCustomerSpriteIdA = 0;
	
	private static int lastCustomerSpriteIdB = 0;
	#endregion Customer Globals
	
	//this var needed to check if money/diamond should be deducted for unlocking/upgrading machine
	private static bool isMachineUnlockOrUpgrade = false;
	//this var needed to check if money/diamond should be deducted for unlocking/upgrading machine
	private static bool isDeductCoinAndDiamondsForMachine = false;
	//this var will tell, the previous state is machine
	private static bool isComingFromMachine = false;
	//this var will tell against which machine speedup dialog is opened
	private static MachineController machineForSpeedup = null;
	//this is var needed to set max drawing depth of any object
	private static int maximumDepth = 350;
	#endregion variables
	
	#region sync helpers Methods
	/// <summary>
	/// The format pads the level to two digits and the exp to five. For example, level 3 with exp
	/// 42 gives "l-03-00042". Wider values are not cut off: level 123 gives "l-123-…".
	/// </summary>
	public static string GetSynchroHashCode(int level, int exp) {
		string output = string.Format("l-" + "{0:00}" + "-" + "{1:00000}", level, exp);
		return output;
	}
	#endregion sync helpers Methods

	#region sync
	/**
	 * @returns a string uniquely identifying any pair of level/exp.
	 * 
	 * The string is of te form "l-LL-XXXXX" where LL is the current
	 * level (with extra 0s if less than two digits) and XXXXX is
	 * the exp (with extra 0s if less than 5 digits).
	 * 
	 * Thus ZeroSynchroHashCode returns "l-00-00000" with the exp clearly
	 * codified as well as the level.
	 * 
	 * This allows oprmization of the equality operation and portability
	 * of the synchroHashCode downstream.
	 */ 
	public static string ZeroSynchroHashCode {
		// Built once on first read and then served from the cache; the value is "l-00-00000".
		get {
			if (_zeroSynchroHashCode == null) {
				_zeroSynchroHashCode = GetSynchroHashCode(0, 0);
			}
			return _zeroSynchroHashCode;
		}
	}
	
	/**
	 * Returns the level-exp pair packed together as a synchronization
	 * hash code. 
	 * 
	 * Currently, it only brings the level and exp of the current
	 * user.
	 */
	public static string GetSynchroHashCode() {
		// Reads the live level and Xp from GameStateManager each call, so the result changes as
		// soon as AddData changes them.
		return GetSynchroHashCode(GameStateManager.Instance().User.Level, GameStateManager.Instance().User.Xp);
	}
	#endregion sync
	
	#region Helper getters
	public static GameDataController GetGameDataController() {
		// Shortcut to the shared GameDataController instance, used by the friend-visit checks in
		// the property setters below.
		return Singleton<GameDataController>.Instance;
	}
	#endregion
	
	#region Global Method
	public static void AddData(string type, int val) {
		// A null type is treated as an empty string, so it falls to the default branch. The switch
		// compares the lower-cased name, so "EXP", "Cash" and "diamonds" all match their cases.
		string lowerType = (type == null) ? string.Empty : type.ToLower();
		_SysNs._Sys.Info("<b>Game Controller</b>:\n  Added data " + val + " of " + lowerType + ".\n");
		switch(lowerType){
		case "exp":
			// Adds val while the total stays below GoalXp. When the total reaches or passes the
			// goal, the else branch levels up instead.
			if(GameStateManager.Instance().User.GoalXp > (GameStateManager.Instance().User.Xp + val)){
				
				GameStateManager.Instance().User.Xp += val;
				
			} else {
				// Carries the overflow into the new level. For example, with Xp 90, GoalXp 100 and
				// val 25, Xp becomes 15 and Level rises by one. Reaching the goal exactly leaves
				// Xp at 0. One call raises at most one level, even if the remainder exceeds the
				// next goal.
				int remainder = (GameStateManager.Instance().User.Xp + val) - GameStateManager.Instance().User.GoalXp;
				
				GameStateManager.Instance().User.Xp = remainder;
				GameStateManager.Instance().User.Level += 1;
				// The next goal is read for the already-incremented level, so Level must be raised
				// before this call.
				try {
					GameStateManager.Instance().User.GoalXp = LevelForExpManager.GetExp(GameStateManager.Instance().User.Level);
				}
				catch(Exception e) {
					Debug.LogError("Exception on attempt to got the exp for level "+GameStateManager.Instance().User.Level.ToString() + e.Message); 
					// If the lookup throws, a fixed goal is used so the level-up still finishes
					// and the popup and sound below still run.
					GameStateManager.Instance().User.GoalXp = 32767;
				}
				
				GFUtil.ShowLevelUpPopupForLevel(GameStateManager.Instance().User.Level);
				
				// Unlock errand boy.
				if (GameStateManager.Instance().User.Level == ERRAND_BOY_UNLOCK_LEVEL) {
                    // Only acted on when an object with this tag exists in the loaded scene;
                    // otherwise the unlock is skipped without error.
                    GameObject errandBoyController = GameObject.FindGameObjectWithTag("ErrandBoyController");
                    if (errandBoyController != null) {
						errandBoyController.GetComponent<ErrandBoyController>().ArriveErrandBoyOnce();
					}
				}
				
				// Show events
				if (GameStateManager.Instance().User.Level == EVENT_UNLOCK_LEVEL) {
					// Same tag lookup as above; with no tagged EventManager present, events are
					// not started.
					GameObject eventManager = GameObject.FindGameObjectWithTag("EventManager");
					if (eventManager != null) {
                        eventManager.GetComponent<EventManager>().AtStart();
					}
				}
				
            	AudioBox.PlayAudio("levelup");
			}
				
			// Runs for both exp branches so the bar shows the new Xp, and the new level when there
			// was one.
			InterfaceProgBar.progressBar.UpdateExperience();
			break;
		case "cash":
			GameStateManager.Instance().User.setCoins(val, arithMatic.add);
			break;
		case "diamonds":
			GameStateManager.Instance().User.setDiamonds(val, arithMatic.add);
			break;
		default:
			// Everything not matched above is treated as a stash item. The original `type` is
			// passed on, not the lower-cased copy, so the stash receives the caller's casing.
			StashManager.getInstance().updateItem(type, val, arithMatic.add);
			break;
		}
	}
	public static void PopupMessage(string Header, string Message, string Okay) {
		_SysNs._Sys.Info("<b>Game Controller</b>:\n  Popup box opened ("+Header+")\n");
		// Popups do not queue: a call made while one is active is logged and then ignored.
		if (GameController.GlobalLabels.Popup.active == false) {
			GameController.GlobalLabels.Popup.header =  Header;
			GameController.GlobalLabels.Popup.message = Message;
			GameController.GlobalLabels.Popup.okay = Okay;
			GameController.GlobalLabels.Popup.active = true;
			// Touches are disabled only when GridMovement is assigned, unlike the other Open
			// helpers.
			if (GridMovement != null) {
				GridMovement.DisableTouchesCount();
			}
			Application.LoadLevelAdditive("PopupMessage");
		}
	}
	public static void OpenStore() {
		// Stops the ItemStore scene from loading twice; only the first call after Store.open is
		// cleared gets through.
		if (GameController.TilePlacing.Store.open == true) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Try to open already opened store\n");
			return;
		}
		GameController.TilePlacing.Store.open = true;
		_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open store\n");
		Application.LoadLevelAdditive("ItemStore");
	}
	public static void OpenInventory() {
		_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open inventory\n");
		// Has no open guard, so each call disables touches, refills the inventory table and loads
		// another copy of the Inventory scene.
		GridMovement.DisableTouches();
		LevelUpManager.getInstance().PopulateInventoryItemsHashtable();
		Application.LoadLevelAdditive("Inventory");
	}
	public static void OpenMachine( MachineController targetMachineController) {
		// The target machine is stored in the same guarded block that loads the scene and sets
		// Machine.open, so a second call while open changes neither.
		if (GameController.Machine.open == false) {
			Application.LoadLevelAdditive("Machine");
			GridMovement.DisableTouchesCount();
			GameController.Machine.open = true;
			GameController.Machine.Current.targetMachineController = targetMachineController;
		}
	}
	
	public static void OpenBuyMachine(MachineController targetMachineController) {
		// Clears all five ClearScreen kind flags, which marks the request as a machine purchase,
		// then records the target for ClearConfirm. targetMachineController is dereferenced for
		// the log, so it must not be null.
		if (GameController.Machine.open == false) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open buy screen for machine: " + targetMachineController.spriteData.machineName + "\n");
			GameController.ClearScreen.isField = false;
			GameController.ClearScreen.isPlane = false;
			GameController.ClearScreen.isBoat = false;
			GameController.ClearScreen.isRSS = false;
			GameController.ClearScreen.isNewspaper = false;
			GridMovement.DisableTouchesCount();
			Application.LoadLevelAdditive("ClearConfirm");
			GameController.Machine.Current.targetMachineControllerForBuying = targetMachineController;
		}
	}
	
    public static string GetUserId(Action<FacebookMeResult> onCompeleteFacebookId = null) {
        // Has three outcomes. A stored id is returned at once. With no stored id but a valid
        // Facebook session and a callback, a Facebook read is started and an empty string is
        // returned, so the caller must rely on the callback. Otherwise DEVICE_ID is stored under
        // the same key and returned.
        if (PlayerPrefs.HasKey("UdidOrFBid")) {
            return PlayerPrefs.GetString("UdidOrFBid");
        }
        // If not IDID is changed due to reinstallation and user is facebook connected
        // we have to get the user id and assing as UDID
        else if (FacebookCombo.isSessionValid() && onCompeleteFacebookId != null) {
            // get facebook id.
            FacebookExt.ReadFacebookData(onCompeleteFacebookId);
        }
        else {
            PlayerPrefs.SetString("UdidOrFBid", DEVICE_ID);
            return DEVICE_ID;
        }
        // Reached only by the Facebook branch; this empty string tells the caller that no id is
        // available yet.
        return string.Empty;
    }
    
	/// <summary>
	/// Same pattern as OpenBuyMachine, but isPlane is the only kind flag left true. The plane
	/// target goes into its own field.
	/// </summary>
	public static void OpenBuyPlane(PlaneControllerNew targetController) {
		if (GameController.Machine.open == false) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open buy screen for PLANE: ");
			GameController.ClearScreen.isField = false;
			GameController.ClearScreen.isBoat = false;
			GameController.ClearScreen.isNewspaper = false;
			GameController.ClearScreen.isRSS = false;
			GameController.ClearScreen.isPlane= true;
			GridMovement.DisableTouchesCount();
			Application.LoadLevelAdditive("ClearConfirm");			
			GameController.Machine.Current.targetPlaneControllerForBuying = targetController;
		}
	}
	
	/// <summary>
	/// isRSS is the only kind flag left true; the RSS target is stored for ClearConfirm.
	/// </summary>
	public static void OpenBuyRSS(RSSController targetController) {
		if (GameController.Machine.open == false) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open buy screen for RSS: ");
			GameController.ClearScreen.isField = false;
			GameController.ClearScreen.isNewspaper = false;
			GameController.ClearScreen.isBoat = false;
			GameController.ClearScreen.isPlane = false;
			GameController.ClearScreen.isRSS = true;
			GridMovement.DisableTouchesCount();
			Application.LoadLevelAdditive("ClearConfirm");			
			GameController.Machine.Current.targetRSSControllerForBuying = targetController;
		}
	}
	
	/// <summary>
	/// isNewspaper is the only kind flag left true; the newspaper target is stored for
	/// ClearConfirm.
	/// </summary>
	public static void OpenBuyNewspaper(NewspaperController targetController) {
		if (GameController.Machine.open == false) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open buy screen for RSS: ");
			GameController.ClearScreen.isField = false;
			GameController.ClearScreen.isBoat = false;
			GameController.ClearScreen.isPlane = false;
			GameController.ClearScreen.isRSS = false;
			GameController.ClearScreen.isNewspaper = true;
			GridMovement.DisableTouchesCount();
			Application.LoadLevelAdditive("ClearConfirm");			
			GameController.Machine.Current.targetNewspaperControllerForBuying = targetController;
		}
	}
	
	/// <summary>
	/// isBoat is the only kind flag left true; the boat target is stored for ClearConfirm.
	/// </summary>
	public static void OpenBuyBoat(BoatController targetController) {
		if (GameController.Machine.open == false) {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open buy screen for BOAT: ");
			GameController.ClearScreen.isField = false;
			GameController.ClearScreen.isPlane = false;
			GameController.ClearScreen.isRSS = false;
			GameController.ClearScreen.isNewspaper = false;
			GameController.ClearScreen.isBoat = true;
			GridMovement.DisableTouchesCount();
			Application.LoadLevelAdditive("ClearConfirm");			
			GameController.Machine.Current.targetBoatControllerForBuying = targetController;
		}
	}
	
	public static void SetDraggableSprite(bool visible) {
		// Every drag helper uses this one named object, so only one item can be dragged at a time.
		// If "Sprite Dragable" is missing from the scene, GameObject.Find returns null and the
		// next line throws.
		UISprite draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		if (visible) {
			// During the growing step of the tutorial, the pointing arrow is hidden while the seed
			// is dragged and shown again when the drag ends.
			if (TutorialController.isTutorialActive && TutorialController.GetTutorialController().GetCurrentState() == (int)TutorialController.TutorialStates.GROWIMG) {
				TutorialController.GetTutorialController().ShowPointingArrow(false);
			}
			draggable_sprite.enabled = true;
			// The sprite name is TilePlacing.Current.spriteName, an underscore, then
			// numberOfSprites. For example, a spriteName of "x" with numberOfSprites 3 gives
			// "x_3".
			draggable_sprite.spriteName = TilePlacing.Current.spriteName + "_" + GameController.TilePlacing.Current.numberOfSprites;
			draggable_sprite.transform.localScale = new Vector2(1, 1);
			// AddMissingComponent adds ScreenMovement only when it is absent, so showing the
			// sprite twice does not stack two movers.
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
			
			isSeedingActive = true;
		} else {
			if (TutorialController.isTutorialActive && TutorialController.GetTutorialController().GetCurrentState() == (int)TutorialController.TutorialStates.GROWIMG) {
				TutorialController.GetTutorialController().ShowPointingArrow(true);
			}
			// Removing ScreenMovement stops the hidden sprite from following the input;
			// isSeedingActive is then cleared.
			GameObject.Destroy(draggable_sprite.gameObject.GetComponent<ScreenMovement>());
			draggable_sprite.enabled = false;
			isSeedingActive = false;
		}
	}
	
	public static void SetDecorationDraggableSprite(bool visible) {
		UISprite draggable_sprite;
		// The atlas is loaded and assigned before the visible check, so hiding the sprite also
		// switches it to the decoration atlas. RevertDraggableSprite switches back to the tile
		// atlas.
		UIAtlas atlas = ((GameObject)Resources.Load("Atlases/decorationAtlas")).GetComponent<UIAtlas>();
		
		draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		draggable_sprite.atlas = atlas;
		
		if (visible) {
			draggable_sprite.enabled = true;
			draggable_sprite.spriteName = DecorationPlacing.Current.spriteName;
			draggable_sprite.MakePixelPerfect();
			draggable_sprite.transform.rotation = Quaternion.identity;
			draggable_sprite.transform.localScale = Vector3.one;
			// AddComponent is used rather than AddMissingComponent, so each show adds another
			// DecorationListener. Hiding only disables the sprite and removes no components.
			draggable_sprite.gameObject.AddComponent<DecorationListener>();
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
		} else {
			draggable_sprite.enabled = false;
		}
	}
	public static void SetMachineDraggableSprite(bool visible) {
		UISprite draggable_sprite;
		// Same flow as the decoration helper, but with the machine atlas,
		// MachinePlacing.Current.spriteName and a MachineListener.
		UIAtlas atlas = ((GameObject)Resources.Load("Atlases/Machine_Atlas")).GetComponent<UIAtlas>();
		
		draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		draggable_sprite.atlas = atlas;
		
		if (visible) {
			draggable_sprite.enabled = true;
			draggable_sprite.spriteName = MachinePlacing.Current.spriteName;
			draggable_sprite.MakePixelPerfect();
			draggable_sprite.transform.rotation = Quaternion.identity;
			draggable_sprite.transform.localScale = Vector3.one;
			draggable_sprite.gameObject.AddComponent<MachineListener>();
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
		} else {
			draggable_sprite.enabled = false;
		}
	}
	
	public static void SetTreeDraggableSprite(bool visible) {
		UISprite draggable_sprite;
		// Same flow with the tree atlas. The name always gets "_stage_1", so the dragged tree
		// shows its first stage.
		UIAtlas atlas = ((GameObject)Resources.Load("Atlases/TreeAtlas")).GetComponent<UIAtlas>();
		
		draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		draggable_sprite.atlas = atlas;
		
		if (visible) {
			draggable_sprite.enabled = true;
			draggable_sprite.spriteName = TreePlacing.Current.spriteName + "_stage_1";
			draggable_sprite.MakePixelPerfect();
			draggable_sprite.transform.rotation = Quaternion.identity;
			draggable_sprite.transform.localScale = Vector3.one;
			draggable_sprite.gameObject.AddComponent<TreeListener>();
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
		} else {
			draggable_sprite.enabled = false;
		}
	}
	
	public static void RevertDraggableSprite() {
		UISprite draggable_sprite;
		// Restores the tile atlas, white tint and a fixed 110 by 123 size after a decoration,
		// machine or tree drag, so SetDraggableSprite finds the sprite set up for tiles again.
		UIAtlas atlas = ((GameObject)Resources.Load("Atlases/Tiles_Atlas")).GetComponent<UIAtlas>();
		
		draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		draggable_sprite.color = Color.white;
		draggable_sprite.atlas = atlas;
		draggable_sprite.width = 110;
		draggable_sprite.height = 123;
	}
	
	// Show/hide the draggable Axe
	public static void SetDraggableAxeSprite(bool visible) {
		UISprite draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		// Sets a 180-degree turn around Y on both show and hide, so the sickle icon stays mirrored
		// whichever way this is called.
		draggable_sprite.transform.localRotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
		if (visible) {
			draggable_sprite.enabled = true;
			draggable_sprite.spriteName = "Sickle-icon";
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
			
			isHarvestingActive = true;
		} else {
			GameObject.Destroy(draggable_sprite.gameObject.GetComponent<ScreenMovement>());
			draggable_sprite.enabled = false;
			
			isHarvestingActive = false;
		}
	}
	
	// Show/hide the draggable Axe for tree harvest
	public static void SetDraggableTreeHarvestSprite(bool visible) {
		// Same as SetDraggableAxeSprite but drives isTreeHarvestingActive. Hiding also clears
		// TreePlacing.Current.dragging, which ends the tree drag.
		UISprite draggable_sprite = GameObject.Find("Sprite Dragable").GetComponent<UISprite>() as UISprite;
		draggable_sprite.transform.localRotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
		if (visible) {
			draggable_sprite.enabled = true;
			draggable_sprite.spriteName = "Sickle-icon";
			draggable_sprite.gameObject.AddMissingComponent<ScreenMovement>();
			
			isTreeHarvestingActive = true;
		} else {
			GameObject.Destroy(draggable_sprite.gameObject.GetComponent<ScreenMovement>());
			draggable_sprite.enabled = false;
			
			isTreeHarvestingActive = false;
			TreePlacing.Current.dragging = false;
		}
	}
	
	
	public static void DisplayOnScreenMessage(string message, float x, float y) {
		// Reuses a single label. A new message replaces the text and position of any message still
		// showing, then MakeActive plays it.
		GameObject label_obj = GameObject.Find("Label OnScreenMessage");
		UILabel label_message = label_obj.GetComponent<UILabel>() as UILabel;
		OnScreenMessageController anim_controller = label_obj.GetComponent<OnScreenMessageController>() as OnScreenMessageController;
		label_obj.transform.position = new Vector3(x, y , 0);
		label_message.text = message;
		anim_controller.MakeActive();
		
	}
	#region Customer Methods
	/// <summary>
	/// A countdown that returns true once per cycle. From the start marker -5, the first call draws
	/// a counter, for example 7, and decrements it to 6. Each later call decrements by one until
	/// the counter reaches 0, and the call after that redraws the counter and returns true. With 7,
	/// the eighth call returns the bonus.
	/// </summary>
	private static bool CheckCustomerBonus() {
		//If the bonus counter is at -5, just started
		if (GlobalCustomerData.bonusCounter == -5) {
			// Runs only the first time, when the field still holds the -5 start marker.
			GlobalCustomerData.bonusCounter = UnityEngine.Random.Range(GlobalCustomerData.BONUS_MIN_NUMBER, GlobalCustomerData.BONUS_MAX_NUMBER);
		}
		//Always assign a new bonus counter when at <= 0
		if (GlobalCustomerData.bonusCounter <= 0) {
			// The redraw happens before returning true, so the next cycle starts straight away.
			GlobalCustomerData.bonusCounter = UnityEngine.Random.Range(GlobalCustomerData.BONUS_MIN_NUMBER, GlobalCustomerData.BONUS_MAX_NUMBER);
			return true;
		}
		//Decrement bonus counter
		GlobalCustomerData.bonusCounter--;
		// Every call that is not a bonus uses up one step of the countdown.
		return false;
	}

	/// <summary>
	/// Fills the A or B slot with an offer, bonus flag, quantity and character. A character saved
	/// in PlayerPrefs takes priority over the freshly read offer and quantity, so a customer
	/// survives restarts until those keys are removed.
	/// </summary>
	public static void ReadForUsbaleOffersNew(GlobalCustomerData.Customer customer) {
		if (GlobalCustomerData.offerList.Count > 0) {
			if (customer == GlobalCustomerData.Customer.CustomerA) {
				GlobalCustomerData.currentOfferA = OffersManager.ReadForUseableOffers(true);
				// The bonus is checked even when the saved offer replaces the new one below, so
				// each call still moves the countdown by one step.
				GlobalCustomerData.isCustmerABonusActive = CheckCustomerBonus();
				GlobalCustomerData.quantityCustomerA = OffersManager.GetQuantity(GlobalCustomerData.currentOfferA);
				_SysNs._Sys.Info("<b>GameController: Offerlist</b>\n current offer index: " + GlobalCustomerData.currentOfferA);
				if(TutorialController.isTutorialActive) {
					// During the tutorial, slot A always shows character 9 and neither reads nor
					// writes the saved keys.
					GlobalCustomerData.currentCharA = 9;
				} else {
					// -1 is the "nothing saved" default. A saved character also restores the saved
					// offer and quantity, overwriting the values read above.
					if(PlayerPrefs.GetInt("LastSavedCharacter_A", -1) != -1){
						GlobalCustomerData.currentCharA = PlayerPrefs.GetInt("LastSavedCharacter_A");
						GlobalCustomerData.currentOfferA = PlayerPrefs.GetInt("LastSavedCharacter_A_Offer");
						GlobalCustomerData.quantityCustomerA = PlayerPrefs.GetInt("LastSavedCharacter_A_Quantity");
					} else {
						// The int overload of Random.Range excludes spriteNames.Length, so ids are
						// 0 to 14 and index both parallel arrays safely.
						GlobalCustomerData.currentCharA = UnityEngine.Random.Range(0, GlobalCustomerData.spriteNames.Length);
						GlobalCustomerData.currentCharA = GenerateNewCustomerSpriteIdIfNeeded(GlobalCustomerData.currentCharA);
						PlayerPrefs.SetInt("LastSavedCharacter_A", GlobalCustomerData.currentCharA);
						PlayerPrefs.SetInt("LastSavedCharacter_A_Offer", GlobalCustomerData.currentOfferA);
						PlayerPrefs.SetInt("LastSavedCharacter_A_Quantity", GlobalCustomerData.quantityCustomerA);
					}
				}
				// Recorded so the next generated id, for either slot, avoids this face.
				lastCustomerSpriteIdA = GlobalCustomerData.currentCharA;
			} else {
				GlobalCustomerData.currentOfferB = OffersManager.ReadForUseableOffers(true);
				GlobalCustomerData.isCustmerBBonusActive = CheckCustomerBonus();
				GlobalCustomerData.quantityCustomerB = OffersManager.GetQuantity(GlobalCustomerData.currentOfferB);
				_SysNs._Sys.Info("<b>GameController: Offerlist</b>\n current offer index: " + GlobalCustomerData.currentOfferB);
				// Slot B has no tutorial branch; otherwise it follows the same saved-or-new logic
				// under its own keys.
				if(PlayerPrefs.GetInt("LastSavedCharacter_B", -1) != -1){
					GlobalCustomerData.currentCharB = PlayerPrefs.GetInt("LastSavedCharacter_B");
					GlobalCustomerData.currentOfferB = PlayerPrefs.GetInt("LastSavedCharacter_B_Offer");
					GlobalCustomerData.quantityCustomerB = PlayerPrefs.GetInt("LastSavedCharacter_B_Quantity");
				} else {
					GlobalCustomerData.currentCharB = UnityEngine.Random.Range(0, GlobalCustomerData.spriteNames.Length);
					GlobalCustomerData.currentCharB = GenerateNewCustomerSpriteIdIfNeeded(GlobalCustomerData.currentCharB);
					PlayerPrefs.SetInt("LastSavedCharacter_B", GlobalCustomerData.currentCharB);
					PlayerPrefs.SetInt("LastSavedCharacter_B_Offer", GlobalCustomerData.currentOfferB);
					PlayerPrefs.SetInt("LastSavedCharacter_B_Quantity", GlobalCustomerData.quantityCustomerB);
				}
				lastCustomerSpriteIdB = GlobalCustomerData.currentCharB;
			}
		}
	}
	
	/// <summary>
	/// Returns newSpriteId when it differs from both last ids. Otherwise it draws up to 15 new
	/// random ids and returns the first that differs. If all 15 collide, the last draw is returned
	/// even though it matches.
	/// </summary>
	private static int GenerateNewCustomerSpriteIdIfNeeded (int newSpriteId) {
		//New Id doesn't exists in the previously sent customers queue
		if (lastCustomerSpriteIdA != newSpriteId && lastCustomerSpriteIdB != newSpriteId) {
			return newSpriteId;
		}
		//15 retries to generate a new customer sprite id
		for (int i = 0; i < 15; i++) {
			// Draws over the whole range 0 to 14 each time, so the same id can come up again
			// within the retries.
			newSpriteId = UnityEngine.Random.Range(0, GlobalCustomerData.spriteNames.Length);
			if (lastCustomerSpriteIdA != newSpriteId && lastCustomerSpriteIdB != newSpriteId) {
				return newSpriteId;
			}
		}
		return newSpriteId;
	}

	/// <summary>
	/// Opens the popup only for the selected slot with an active offer; an inactive offer does
	/// nothing.
	/// </summary>
	public static void OpenCurrentCustomerOffer() {
		int offer = 0;
		switch (GlobalCustomerData.selectedCustomer) {
		case GlobalCustomerData.Customer.CustomerA:
			if (GlobalCustomerData.offerActiveA) {
				//Store the offer
				offer = GlobalCustomerData.currentOfferA;
				//Check for a bonus & send the bonus boolean to customer popup
				bool isBonus = GlobalCustomerData.isCustmerABonusActive;
				// Index currentCharA picks both the image and the display name. The message is the
				// localised prefix plus the item's presentable name. Price and XP are asked for
				// per customer, and youhave is the stash count of the offered item.
				OpenCustomerPopup(GlobalCustomerData.spriteImages[GlobalCustomerData.currentCharA], GlobalCustomerData.spriteNames[GlobalCustomerData.currentCharA], Localization.Get("I want some ") + GFUtil.GetPresentableName(OffersManager.GetItemName(offer)), GlobalCustomerData.quantityCustomerA, OffersManager.GetPrice(offer, GlobalCustomerData.Customer.CustomerA), OffersManager.GetIconImageName(offer), StashManager.getInstance().getItemCount(OffersManager.GetItemName(offer)), OffersManager.GetXps(offer, GlobalCustomerData.Customer.CustomerA), isBonus);
			}
			break;
		case GlobalCustomerData.Customer.CustomerB:
			if (GlobalCustomerData.offerActiveB) {
				//Store the offer
				offer = GlobalCustomerData.currentOfferB;
				//Check for a bonus & send the bonus boolean to customer popup
				bool isBonus = GlobalCustomerData.isCustmerBBonusActive;
				OpenCustomerPopup(GlobalCustomerData.spriteImages[GlobalCustomerData.currentCharB], GlobalCustomerData.spriteNames[GlobalCustomerData.currentCharB], Localization.Get("I want some ") + GFUtil.GetPresentableName(OffersManager.GetItemName(offer)), GlobalCustomerData.quantityCustomerB, OffersManager.GetPrice(offer, GlobalCustomerData.Customer.CustomerB), OffersManager.GetIconImageName(offer), StashManager.getInstance().getItemCount(OffersManager.GetItemName(offer)), OffersManager.GetXps(offer, GlobalCustomerData.Customer.CustomerB), isBonus);
			}
			break;
		// Reached only for values outside the two Customer members.
		default:
			return;
		}
	}
	/// <summary>
	/// The bonus adds half of the base price and XP. Convert.ToInt32 rounds halves to even, so a
	/// price of 40 becomes 40 + 20 = 60, and a price of 45 gives 22.5, rounded to 22, for a total
	/// of 67. With no bonus, the multiplier is 0 and the values pass through unchanged.
	/// </summary>
	public static void OpenCustomerPopup(string customerImgSpriteName, string header, string message, int amount, int priceoffer, string itemIconSpriteName, int youhave, int expoffer, bool isBonus) {
		//Multiplier for the bonus item
		float bonusMultiplier = isBonus ? 0.5f : 0;
		//Do not open if a customerPopup is already open
		if (GameObject.Find("UI - CustomerBuy") == null) {
			GameController.GlobalLabels.CustomerPopup.customerImgSpriteName = customerImgSpriteName;
			GameController.GlobalLabels.CustomerPopup.itemIconSpriteName = itemIconSpriteName;
			GameController.GlobalLabels.CustomerPopup.header =  header;
			GameController.GlobalLabels.CustomerPopup.message = message;
			GameController.GlobalLabels.CustomerPopup.amount = amount;
			// The cast and addition run after rounding, so the stored label is always a whole
			// number.
			GameController.GlobalLabels.CustomerPopup.priceoffer = (int)priceoffer + Convert.ToInt32(priceoffer*bonusMultiplier);
			GameController.GlobalLabels.CustomerPopup.expoffer = (int)expoffer + Convert.ToInt32(expoffer*bonusMultiplier);
			GameController.GlobalLabels.CustomerPopup.youhave = youhave;
			// Touches are disabled only when the popup really opens. If a CustomerBuy object
			// already exists, the else branch only logs.
			GridMovement.DisableTouches();
			Application.LoadLevelAdditive("CustomerBuy");
		} else {
			_SysNs._Sys.Info("<b>Game Controller</b>:\n  Can't open customer screen. Limit of 1");
		}
		
	}
	#endregion Customer Methods
	
	#region Customer Harvest, for now, keep here
	// Allow the customer to harvest random items
	public static void HarvesRandomItem(Vector3 positionForIcon) {
		// Each call is one harvest. A bonus item drops when currentAction equals currentChance or
		// the value one above it, or once currentAction passes chanceMax.
		_SysNs._Sys.Info("<b>GameController:</b>\n Action: " + GameController.RandomItem.currentAction + ". Chance is: " + GameController.RandomItem.currentChance + " or " + (GameController.RandomItem.currentChance + 1) + "\n");
		// currentChance is redrawn between 30 and 74 after every call. A match is therefore
		// random, but after more than 75 harvests without one the last condition forces a drop.
		if(GameController.RandomItem.currentAction == GameController.RandomItem.currentChance || GameController.RandomItem.currentAction == GameController.RandomItem.currentChance + 1 || GameController.RandomItem.currentAction > GameController.RandomItem.chanceMax) {
			GameController.RandomItem.currentAction = 0;
			int itemReceive;
			// Below the deeds level the roll is 0 to 4, and from that level 0 to 5. Roll 0 gives
			// nothing, so even a triggered drop can be empty, while roll 5 (deeds) is only
			// possible from that level.
			if (GameStateManager.Instance().User.Level >= DEEDS_UNLOCK_LEVEL) {
				itemReceive = UnityEngine.Random.Range(0, 6);
			} else {
				itemReceive = UnityEngine.Random.Range(0, 5);
			}
			// Each roll from 1 to 5 maps to one upgrade item: it is added to the stash through
			// AddData's default branch, a "+ BONUS" icon floats up half a unit over 4 seconds
			// after 1.5 seconds, and a sound plays.
			if(itemReceive == 1) {
				AddData("bolt", 1);
				MoveOnScreenIcon(positionForIcon, new Vector2(0, 0.5f), 4f, 1.5f, "icon_upgradeitem_bolt", "\n+ BONUS", null);
				AudioBox.PlayAudio("pop");
			} else if(itemReceive == 2) {
				AddData("plank", 1);
				MoveOnScreenIcon(positionForIcon, new Vector2(0, 0.5f), 4f, 1.5f, "icon_upgradeitem_plank", "\n+ BONUS", null);
				AudioBox.PlayAudio("pop");
			} else if(itemReceive == 3) {
				AddData("nail", 1);
				MoveOnScreenIcon(positionForIcon, new Vector2(0, 0.5f), 4f, 1.5f, "icon_upgradeitem_nail", "\n+ BONUS", null);
				AudioBox.PlayAudio("pop");
			} else if(itemReceive == 4) {
				AddData("tape", 1);
				MoveOnScreenIcon(positionForIcon, new Vector2(0, 0.5f), 4f, 1.5f, "icon_upgradeitem_tape", "\n+ BONUS", null);
				AudioBox.PlayAudio("pop");
			} else if(itemReceive == 5) {
				AddData("deeds", 1);
				MoveOnScreenIcon(positionForIcon, new Vector2(0, 0.5f), 4f, 1.5f, "icon_upgradeitem_deeds", "\n+ BONUS", null);
				AudioBox.PlayAudio("pop");
			}
			_SysNs._Sys.Info("<b>GameController:</b>\n Harvested item!!!!! (" + GameController.RandomItem.currentAction + " was " + GameController.RandomItem.currentChance + ")");
		}
		// Both lines run on every call, hit or not. After a hit resets currentAction to 0, this
		// increment leaves it at 1 for the next harvest.
		GameController.RandomItem.currentChance = UnityEngine.Random.Range(GameController.RandomItem.chanceMin, GameController.RandomItem.chanceMax);
		GameController.RandomItem.currentAction++;
	}
	#endregion Customer Harvest
	
	#region On Screen Message
	/// <summary>
	/// Convenience overload with no text and the default parent.
	/// </summary>
	public static void MoveOnScreenIcon(Vector3 posFrom, Vector2 move, float duration, float delay, string spriteName) {
		MoveOnScreenIcon(posFrom, move, duration, delay, spriteName, string.Empty, null);
	}
	
	/// <summary>
	/// An iterator, so calling it does nothing until a MonoBehaviour runs it with StartCoroutine.
	/// It then waits `time` seconds before calling MoveOnScreenIcon with the remaining arguments.
	/// </summary>
	public static IEnumerator MoveOnScreenIconAfterDelay(float time, Vector3 posFrom, Vector2 move, float duration, float delay, string spriteName, string message, Transform parentObj = null) {
		yield return new WaitForSeconds(time);
		
		MoveOnScreenIcon(posFrom, move, duration, delay, spriteName, message, parentObj);
		
	}
	
	/// <summary>
	/// Clones the template icon and label found by name, places both at posFrom and tweens each to
	/// posFrom + move. For example, a posFrom of (1, 2) with a move of (0, 0.5) ends at (1, 2.5,
	/// -1.5) after delay + duration seconds.
	/// </summary>
	public static void MoveOnScreenIcon(Vector3 posFrom, Vector2 move, float duration, float delay, string spriteName, string message, Transform parentObj = null) {
		GameObject icon_original = GameObject.Find("Sprite OnScreenIcon");
		
		// The templates stay in place; each call adds new clones. Nothing in this method destroys
		// them.
		GameObject iconObj = UnityEngine.Object.Instantiate(icon_original) as GameObject;
		// The target keeps the fixed z of -1.5 used for both clones, so they stay on the same
		// depth plane during the tween.
		Vector3 posTo = new Vector3(posFrom.x + move.x, posFrom.y + move.y, -1.5f);
		if (parentObj == null)
			iconObj.transform.parent = icon_original.transform.parent;
		else
			iconObj.transform.parent = parentObj;
		
		// The local scale is copied before the world position is set, so a clone keeps the
		// template's size even under a different parent.
		iconObj.transform.localScale = icon_original.transform.localScale;
		iconObj.transform.position = new Vector3(posFrom.x, posFrom.y, -1.5f);
		iconObj.GetComponent<UISprite>().spriteName = spriteName;
		iconObj.GetComponent<UISprite>().MakePixelPerfect();
		
		Hashtable fadeParams = new Hashtable();
		fadeParams.Add("x", posFrom.x + move.x);
		fadeParams.Add("y", posFrom.y + move.y);
		fadeParams.Add("z", -1.5f);
		fadeParams.Add("time", duration);
		fadeParams.Add("delay", delay);
		// Only this LeanTween call moves the icon; the hashtable built above is not passed to it.
		LeanTween.move(iconObj, posTo, duration).setDelay(delay);
		
		// Text Label
		GameObject label_original = GameObject.Find("Label OnScreenIconText");
		
		GameObject labelObj = UnityEngine.Object.Instantiate(label_original) as GameObject;
		if (parentObj == null)
			labelObj.transform.parent = label_original.transform.parent;
		else
			labelObj.transform.parent = parentObj;
		
		labelObj.transform.localScale = label_original.transform.localScale;
		// The label starts 0.2 below the icon but tweens to the same posTo, so the two end at the
		// same point.
		labelObj.transform.position = new Vector3(posFrom.x, posFrom.y - 0.2f, -1.5f);
		labelObj.GetComponent<UILabel>().text = message;
		LeanTween.move(labelObj, posTo, duration).setDelay(delay);
		
	}
	#endregion On Screen Message
	
	#region Achievement Icon
	/// <summary>
	/// The done icon's enabled state is the achievement flag; isAchievementCompleted reads it back.
	/// </summary>
	public static void ShowAchievementIcon(bool isShow) {
		GameObject achieveIconObj = GameObject.Find("Achievement_doneicon");
		if(achieveIconObj != null) {
			UISprite sprite = achieveIconObj.GetComponent<UISprite>() as UISprite;
			if(sprite != null) {
				sprite.enabled = isShow;
			}
		}
	}
	
	/// <summary>
	/// Returns false when the object or its UISprite is missing, so a scene without the icon
	/// reports nothing completed.
	/// </summary>
	public static bool isAchievementCompleted() {
		GameObject achieveIconObj = GameObject.Find("Achievement_doneicon");
		if(achieveIconObj != null) {
			UISprite sprite = achieveIconObj.GetComponent<UISprite>() as UISprite;
			if(sprite != null) {
				return sprite.enabled;
			}
		}
		return false;
	}
	#endregion Achievement Icon

    /// <summary>
    /// Stores the machine screen and the four upgrade item counts in UpgradeScreenGlobals in the
    /// same call that loads the UpgradeScreen scene.
    /// </summary>
    public static void OpenUpgradescreen(MachineScreenController machineScreenController, int bolts, int nails, int planks, int tapes)
    {
        GameController.UpgradeScreenGlobals.machineScreenController = machineScreenController;
        GameController.UpgradeScreenGlobals.bolts = bolts;
        GameController.UpgradeScreenGlobals.nails = nails;
        GameController.UpgradeScreenGlobals.planks = planks;
        GameController.UpgradeScreenGlobals.tapes = tapes;
        GridMovement.DisableTouchesCount();
        Application.LoadLevelAdditive("UpgradeScreen");
    }

    /// <summary>
    /// The Hashtable is handed to the common dialog system unchanged; this helper only adds the
    /// touch disabling.
    /// </summary>
    public static void OpenBarnUpgradeScreen(Hashtable parameters)
    {
        GridMovement.DisableTouchesCount();
        CommonDialogsNs.CommonDialogs.Open<CommonDialogsNs.UpgradeStashDialog>(parameters);
        
    }
    
    public static void OpenMachineMissingItemsDialog(Hashtable parameters)
    {
		GridMovement.DisableTouchesCount();
		CommonDialogsNs.CommonDialogs.Open<CommonDialogsNs.MachineMissingItemsDialog>(parameters);
    }
    
    
	/// <summary>
	/// No open guard: each call disables touches again and loads another copy of the Purchasements
	/// scene.
	/// </summary>
	public static void OpenPurchasementScreen() {
		_SysNs._Sys.Info("<b>Game Controller</b>:\n  Open Purchasement Store\n");
		GridMovement.DisableTouchesCount();
		Application.LoadLevelAdditive("Purchasements");
	}
#region Open Skip Container

	/// <summary>
	/// Each overload sets its own target and nulls the other six, so when the container opens at
	/// most one of the seven target fields is non-null.
	/// </summary>
	public static void OpenSkipContainer(TileController tileController) {
		SkipContainerController.targetTile = tileController;
		SkipContainerController.boatController = null;
		SkipContainerController.rssController = null;
		SkipContainerController.planeController = null;
		SkipContainerController.treeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.newsPaperController = null;
		
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
	
	public static void OpenSkipContainer(TreeController treeController) {
		SkipContainerController.treeController = treeController;
		SkipContainerController.targetTile = null;
		SkipContainerController.boatController = null;
		SkipContainerController.rssController = null;
		SkipContainerController.planeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.newsPaperController = null;
			
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
	 public static void OpenSkipContainer(NewspaperController newspaperController) {
		SkipContainerController.targetTile = null;
		SkipContainerController.treeController = null;
		SkipContainerController.boatController = null;
		SkipContainerController.rssController = null;
		SkipContainerController.planeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.newsPaperController = newspaperController;
			
		SkipContainerController.GetInstance().OpenSkipContainer();
	}

	public static void OpenSkipContainer(RSSController rssController) {
		SkipContainerController.rssController = rssController;
		SkipContainerController.boatController = null;
		SkipContainerController.targetTile = null;
		SkipContainerController.treeController = null;
		SkipContainerController.planeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.newsPaperController = null;
			
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
	
	public static void OpenSkipContainer(MachineController machineController) {
		SkipContainerController.machineController = machineController;
		SkipContainerController.targetTile = null;
		SkipContainerController.planeController = null;
		SkipContainerController.rssController = null;
		SkipContainerController.treeController = null;
		SkipContainerController.newsPaperController = null;
		SkipContainerController.boatController = null;
		
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
	
	public static void OpenSkipContainer(BoatController boatController) {
		SkipContainerController.boatController = boatController;
		SkipContainerController.targetTile = null;
		SkipContainerController.planeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.rssController = null;
		SkipContainerController.treeController = null;
		SkipContainerController.newsPaperController = null;
		
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
	
	public static void OpenSkipContainer(PlaneControllerNew plane) {
		SkipContainerController.planeController = plane;
		SkipContainerController.rssController = null;
		SkipContainerController.boatController = null;
		SkipContainerController.targetTile = null;
		SkipContainerController.treeController = null;
		SkipContainerController.machineController = null;
		SkipContainerController.newsPaperController = null;
			
		SkipContainerController.GetInstance().OpenSkipContainer();
	}
#endregion Open Skip Container

	/// <summary>
	/// isPaid is reset to false for every new request, so an earlier payment never carries over to
	/// a new cost.
	/// </summary>
	public static void OpenCompleteForDiamonds(int newCost) {
		Application.LoadLevelAdditive("CompleteForDiamonds");
		GameController.CompleteForDiamonds.isPaid = false;
		GameController.CompleteForDiamonds.cost = newCost;
	}
	
	/// <summary>
	/// This method is setter/getter for isDeductCoinAndDiamondsForMachine 
	/// </summary>
	/// <value>
	/// A <see cref="System.Boolean"/>
	/// </value>
	public static bool IsDeductCoinAndDiamondsForMachine {
		get{
			return isDeductCoinAndDiamondsForMachine;
		}
		set {
			isDeductCoinAndDiamondsForMachine = value;
		}
	}
	
	/// <summary>
	/// This method is setter/getter for isComingFromMachine 
	/// </summary>
	/// <value>
	/// A <see cref="System.Boolean"/>
	/// </value>
	public static bool IsComingForMachine {
		get{
			return isComingFromMachine;
		}
		set{
			isComingFromMachine = value;
		}
	}
	
	/// <summary>
	/// This method will be used to set value to isMachineUpgradeOrUnlock and get its value 
	/// </summary>
	/// <value>
	/// A <see cref="System.Boolean"/>
	/// </value>
	public static bool IsMachineUnlockOrUpgrade {
		get {
			return isMachineUnlockOrUpgrade;
		}
		set {
			// Writes are dropped while the player is on a friend's farm, so the flag keeps its old
			// value there.
			if(!GameController.GetGameDataController().IsOnFriend) {
				isMachineUnlockOrUpgrade = value;
			}
		}
	}
	
	/// <summary>
	/// This method will be used to set value to machineForSpeedup and get its value 
	/// </summary>
	/// <value>
	/// A <see cref="MachineController"/>
	/// </value>
	public static MachineController MachineForSpeedup {
		get {
			return machineForSpeedup;
		}
		set {
			// Like IsMachineUnlockOrUpgrade, but checks IsOnFriend_QuickSet, so the two setters
			// can behave differently while a friend visit is being set up.
			if(!GameController.GetGameDataController().IsOnFriend_QuickSet ) {
				machineForSpeedup = value;
			}
		}
	}
	
	/// <summary>
	/// This method will be used to set value to maxDrawingDepth
	/// </summary>
	public static void SetMaximumDepth(int depth) {
		// Sets the next value GetMaximumDepth will hand out.
		maximumDepth = depth;
	}
	
	/// <summary>
	/// This method will be used to get value max drawing depth and set increment by one
	/// </summary>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	public static int GetMaximumDepth() {
		// Post-increment returns the current depth and then raises it. Starting from 350, calls
		// return 350, 351, 352, so each caller gets a depth above the one before.
		return maximumDepth++;
	}
	
	public static bool IsOldGameDataExists() {
		// True only when a saved UserModel.txt exists and the marker key is absent from
		// PlayerPrefs; either check failing returns false.
		if(System.IO.File.Exists(GFConstants.SAVED_DATA_PATH + "UserModel.txt") && !PlayerPrefs.HasKey("UserShiftedToAmazon")) {
			return true;
		}
		return false;
	}
	#endregion	
}
