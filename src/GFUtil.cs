using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Shared helpers: the server clock, item names and icons, request headers, and the popups that
/// are shown from many places. Popups are prefabs loaded from Resources and parented under the
/// object tagged DialogCamera, as the game's other dialogs are.
/// </summary>
public static class GFUtil
{
	// Prefab paths (Resources) of the popups opened here.
	public const string LEVEL_UP_PREFAB = "LevelUp/LevelUpPrefab";
	public const string USER_STATS_PREFAB = "LevelUp/UserStatsPrefab";
	public const string LEADERBOARD_PREFAB = "Leaderboard/LeaderboardPrefab";
	public const string WHEEL_PREFAB = "Wheel/WheelPrefab";
	public const string ERRAND_BOY_PREFAB = "ErrandBoy/ErrandBoyPrefab";
	public const string RSS_FACEBOOK_PREFAB = "RSS/RSSFacebookPrefab";
	public const string QUIT_GAME_PREFAB = "Prefabs/QuitGamePrefab";
	public const string EXPAND_FARM_PREFAB = "Prefabs/ExpandFarmPrefab";
	public const string INTERNET_CONNECTION_PREFAB = "Prefabs/InternetConnectionPrefab";
	public const string CONFIRMATION_DIALOG_PREFAB = "Prefabs/ConfirmationDialogPrefab";
	public const string FARM_NAME_PREFAB = "Prefabs/FarmNamePrefab";
	public const string RATE_GAME_PREFAB = "Prefabs/RateGamePrefab";

	// Scene objects looked up here: LoadingIndicator by tag, EventManager by tag, RSSController by
	// tag, FriendStateController and FriendTransitionController on the object tagged GameLoader
	// (the one holding DisplayGame), the grass patch by name.
	public const string LOADING_INDICATOR_TAG = "LoadingIndicator";
	public const string RSS_CONTROLLER_TAG = "RSSController";
	public const string GRASS_PATCH_NAME = "GrassPatch";

	/// <summary>
	/// Time.realtimeSinceStartup when GameController.serverTime was last set from the server.
	/// </summary>
	public static float realTimeSinceStartupOnGameResume;

	/// <summary>
	/// The player asks to rate the game once the plane is unlocked (level 5), at most once a run.
	/// </summary>
	private const int RATE_POPUP_MIN_LEVEL = 5;
	private static bool isRateGamePopupShown;

	private static GameObject internetConnectionPopup;
	private static GameObject farmNamePopup;
	private static GameObject grassPatch;

	private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1);

	#region Server time
	/// <summary>
	/// The last server time plus the play time since it arrived, so the clock cannot be moved by
	/// changing the device's date.
	/// </summary>
	public static DateTime GetServerTime()
	{
		return GameController.serverTime.AddSeconds(Time.realtimeSinceStartup - realTimeSinceStartupOnGameResume);
	}

	public static long getServerTimeInSeconds()
	{
		return (long)(GetServerTime() - UNIX_EPOCH).TotalSeconds;
	}

	/// <summary>
	/// Seconds left of a span of duration seconds that started at startTime (server seconds);
	/// negative once it has passed.
	/// </summary>
	public static long getRemainingTime(long startTime, long duration)
	{
		return startTime + duration - getServerTimeInSeconds();
	}

	/// <summary>
	/// For example 3725 gives "1h 2m 5s"; times already passed give "0s".
	/// </summary>
	public static string getFormattedTime(long seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		return MathUtil.ShowProperTimeFormat((int)(seconds / 60)) + seconds % 60 + "s";
	}
	#endregion

	#region Items
	/// <summary>
	/// The item's display name from StashItemIds (e.g. "beer" gives "Hemp Beer", "bolt" gives
	/// "Bolts"); other names get a capital first letter and spaces for underscores.
	/// </summary>
	public static string GetPresentableName(string itemName)
	{
		if (string.IsNullOrEmpty(itemName))
		{
			return string.Empty;
		}
		foreach (string id in new string[] { itemName, itemName + "s" })
		{
			if (Enum.IsDefined(typeof(StashItemIds.ItemId), id))
			{
				try
				{
					string name = StashItemIds.GetItemName((StashItemIds.ItemId)Enum.Parse(typeof(StashItemIds.ItemId), id));
					if (name != null)
					{
						return name;
					}
				}
				catch (KeyNotFoundException)
				{
					// Ids such as level or Count have no name entry.
				}
			}
		}
		string presentable = itemName.Replace('_', ' ');
		return char.ToUpper(presentable[0]) + presentable.Substring(1);
	}

	/// <summary>
	/// The icon that the customer offers give the item (Offers_New), the upgrade-item icons for
	/// bolts, nails, planks and tapes, and otherwise "icon_" plus the name, as machine slots use.
	/// </summary>
	public static string GetIconName(string itemName)
	{
		foreach (OffersModel offer in GameController.GlobalCustomerData.offerList.Values)
		{
			if (offer != null && offer.name == itemName && !string.IsNullOrEmpty(offer.iconname))
			{
				return offer.iconname;
			}
		}
		string singular = itemName.TrimEnd('s');
		if (singular == "bolt" || singular == "nail" || singular == "plank" || singular == "tape")
		{
			return "icon_upgradeitem_" + singular;
		}
		return "icon_" + itemName;
	}

	/// <summary>
	/// The shown name of a store machine from its unlock-list key, renamed as
	/// MachineController.CheckIfDisplayNameChange does ("sewing" gives "Loom Machine"), which is
	/// the form LevelUpManager.UpdateMachineList looks up.
	/// </summary>
	public static string GetMachineName(string itemName)
	{
		switch (itemName)
		{
		case "sewing":
			return "Loom Machine";
		case "kitchen":
			return "Soup Kitchen";
		case "pieoven":
			return "Pie Oven";
		case "oilpress":
			return "Oil Press";
		case "bluntmaker":
			return "Blunt Maker";
		default:
			return GetPresentableName(itemName);
		}
	}

	/// <summary>
	/// Barn space check: true when the stash is not built yet, or when quantity more items still
	/// fit under BarnData.storageLimit (the rule TileController applies on harvest).
	/// </summary>
	public static bool isStorageAvailable(int quantity)
	{
		if (GameStateManager.Instance().User.stashState == THStashState.NOT_AVAILABLE)
		{
			return true;
		}
		return quantity + StashManager.getInstance().getBarnCount() <= BarnData.storageLimit;
	}

	/// <summary>
	/// True while a boat order waits for a friend's help (isPutOnHelp 1; 2 and 3 are filled and
	/// thanked).
	/// </summary>
	public static bool IsPutAnyBoatItemOnHelp()
	{
		ArrayList orders = BoatOrderManager.getInstance().GetBoatOrderList();
		if (orders != null)
		{
			foreach (BoatOrderModel order in orders)
			{
				if (order != null && order.isPutOnHelp == 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool IsPutAnyTreeOnHelp()
	{
		IList trees = ServerGameManager.getInstance().TreesMap.GetIList("trees");
		if (trees != null)
		{
			foreach (ELMap tree in trees)
			{
				if (tree.GetIntValueForKey("isPutOnHelp", 0) == (int)GFConstants.TreePutOnHelpState.State_PutOnHelp)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Extra leaderboard medals for shipping early: one per whole hour left before the boat
	/// leaves.
	/// </summary>
	public static int calculateBoatMedalTimeBase(long remainingSeconds)
	{
		return remainingSeconds > 0 ? (int)(remainingSeconds / 3600) : 0;
	}

	/// <summary>
	/// The flip flag of a sprite: FlipController turns a flipped sprite 180 degrees around y.
	/// </summary>
	public static bool ConvertRotationValueToBool(UISprite sprite)
	{
		return Mathf.RoundToInt(sprite.transform.eulerAngles.y) == 180;
	}
	#endregion

	#region Data
	/// <summary>
	/// Wraps a list as {key: list}, the shape ServerGameManager's Populate methods take.
	/// </summary>
	public static ELMap GetELMap(IList list, string key)
	{
		ELMap map = new ELMap();
		map.SetProperty<IList>(key, list);
		return map;
	}

	/// <summary>
	/// Copies second's entries into first (second wins on equal keys) and returns first.
	/// </summary>
	public static Dictionary<string, object> AddDictionaries(Dictionary<string, object> first, Dictionary<string, object> second)
	{
		foreach (KeyValuePair<string, object> entry in second)
		{
			first[entry.Key] = entry.Value;
		}
		return first;
	}

	public static string ReadWholeFile(string path)
	{
		return File.ReadAllText(path);
	}

	/// <summary>
	/// Request headers: the XG-TOKEN checksum is the SHA-256 hex of the secret key followed by the
	/// payload, which is the request path after GAME_SERVER_URL (e.g. "appstart?udid=x") for a GET
	/// and the JSON body for a POST. requestType is 0 from every caller and changes nothing.
	/// </summary>
	public static Dictionary<string, string> getHeaderParamsN(string payload, int requestType = 0)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers[ServerConstants.CHECKSUM_HEADER_KEY] = Singleton<SCGameStateRequest>.Instance.calculateSHA256(ServerConstants.SECRET_API_KEY + payload);
		return headers;
	}

	/// <summary>
	/// The stand-in engine answers whether the network is reachable.
	/// </summary>
	public static bool IsInternetAvailable()
	{
		return Application.internetReachability;
	}

	public static bool isNPC(string userId)
	{
		return userId == FriendItem.FACEBOOK_NPC_ID || userId == "NPC_FACEBOOK_USER_ID";
	}

	public static string GetActiveEventName()
	{
		GameObject eventManager = GameObject.FindGameObjectWithTag("EventManager");
		if (eventManager != null)
		{
			return eventManager.GetComponent<EventManager>().GetActiveEventName();
		}
		return string.Empty;
	}

	public static RSSController GetRSSController()
	{
		GameObject rssController = GameObject.FindGameObjectWithTag(RSS_CONTROLLER_TAG);
		return rssController != null ? rssController.GetComponent<RSSController>() : null;
	}
	#endregion

	#region Farms
	/// <summary>
	/// Back to the player's own farm.
	/// </summary>
	public static void LoadFarm()
	{
		LoadFarm(false, string.Empty, string.Empty);
	}

	/// <summary>
	/// Fetches a friend's farm (or the player's own when isFriend is false) through
	/// FriendStateController; DisplayGame calls SwitchToFriend once the friend's farm is built.
	/// </summary>
	public static void LoadFarm(bool isFriend, string userId, string userName)
	{
		FriendStateController stateController = GameObject.FindGameObjectWithTag("GameLoader").GetComponent<FriendStateController>();
		if (isFriend)
		{
			stateController.LoadNeighbourFarm(userId, userName);
		}
		else
		{
			stateController.LoadMyFarm();
		}
	}

	public static void SwitchToFriend(string userId, string userName)
	{
		GameController.LOADED_FRIEND_FACEBOOK_ID = userId;
		GameController.LOADED_FRIEND_FACEBOOK_NAME = userName;
		GameObject.FindGameObjectWithTag("GameLoader").GetComponent<FriendTransitionController>().LoadFriendFarm(userId, userName);
	}

	/// <summary>
	/// Starts again from the splash screen: autosave stops, pending changes are dropped and the
	/// kept game-state loader goes, so the splash scene's own loader fetches the game anew.
	/// </summary>
	public static void RestartGame()
	{
		Singleton<SCGameStateHandler>.Instance.stopGameStatePostMechanism();
		DeltaManager.sharedDeltaManager().resetDelta();
		ServerConstants.isGameSceneLoadedOnce = false;
		GameObject gameState = GameObject.FindGameObjectWithTag("GAMESTATE");
		if (gameState != null)
		{
			UnityEngine.Object.Destroy(gameState);
		}
		Application.LoadLevel("SplashScreen");
	}

	/// <summary>
	/// The grass patch covers the land that can be bought next; it is hidden once unlocked.
	/// </summary>
	public static void ShowGrassPatch(bool show)
	{
		if (grassPatch == null)
		{
			grassPatch = GameObject.Find(GRASS_PATCH_NAME);
		}
		if (grassPatch != null)
		{
			grassPatch.SetActive(show);
		}
	}
	#endregion

	#region Popups
	/// <summary>
	/// Instantiates a Resources prefab under the dialog camera and turns that camera and its input
	/// on, as every dialog of the game is shown.
	/// </summary>
	public static GameObject ShowPrefabAtDialogCamera(string path)
	{
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
		if (obj != null)
		{
			GameObject dialogCamera = GameObject.FindWithTag("DialogCamera");
			dialogCamera.GetComponent<Camera>().enabled = true;
			dialogCamera.GetComponent<UICamera>().enabled = true;
			obj.transform.parent = dialogCamera.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
		return obj;
	}

	public static void ShowLoadingIndicator(bool show, bool isTransparent = false)
	{
		LoadingIndicator indicator = GetLoadingIndicator();
		if (indicator == null)
		{
			return;
		}
		if (show)
		{
			indicator.ShowIndicator(isTransparent);
		}
		else
		{
			indicator.HideIndicator();
		}
	}

	/// <summary>
	/// The friend variant shows a tip while a friend's farm loads.
	/// </summary>
	public static void ShowLoadingIndicatorForFriend(bool show)
	{
		LoadingIndicator indicator = GetLoadingIndicator();
		if (indicator == null)
		{
			return;
		}
		if (show)
		{
			indicator.ShowFriendIndicator();
		}
		else
		{
			indicator.HideIndicator();
		}
	}

	private static LoadingIndicator GetLoadingIndicator()
	{
		GameObject obj = GameObject.FindGameObjectWithTag(LOADING_INDICATOR_TAG);
		if (obj == null)
		{
			Debug.Log("No loading indicator in this scene");
			return null;
		}
		return obj.GetComponent<LoadingIndicator>();
	}

	/// <summary>
	/// One popup at a time: while it is up, further calls only show it again. Its Try Again runs
	/// onResume through GameController.onInternetResumeMethodToRestartGame.
	/// </summary>
	public static void ShowInternetConnectionPopup(bool show, Action onResume, string message)
	{
		GameController.onInternetResumeMethodToRestartGame = onResume;
		GFConstants.currentMessageForNoInternetPopup = message;
		if (!show)
		{
			if (internetConnectionPopup != null)
			{
				UnityEngine.Object.Destroy(internetConnectionPopup);
			}
			return;
		}
		if (internetConnectionPopup != null)
		{
			internetConnectionPopup.SetActive(true);
			return;
		}
		internetConnectionPopup = ShowPrefabAtDialogCamera(INTERNET_CONNECTION_PREFAB);
	}

	/// <summary>
	/// Yes calls the public parameterless method methodName on target.
	/// </summary>
	public static void ShowConfirmationDialog(string header, string message, string methodName, UnityEngine.Object target)
	{
		GameObject popup = ShowPrefabAtDialogCamera(CONFIRMATION_DIALOG_PREFAB);
		popup.GetComponent<ConfirmationDialog>().RefeshView(header, message, target, methodName);
	}

	/// <summary>
	/// Asks for a farm name until one is confirmed (NamePrefabView then sets IsFarmNamePopupShown).
	/// </summary>
	public static void ShowFarmNamePopup()
	{
		if (PlayerPrefs.GetInt("IsFarmNamePopupShown", 0) == 1 || farmNamePopup != null)
		{
			return;
		}
		farmNamePopup = ShowPrefabAtDialogCamera(FARM_NAME_PREFAB);
	}

	/// <summary>
	/// Not again once rated (IsRatePopupShown 5, set by RateGameView).
	/// </summary>
	public static void ShowRateGamePopup()
	{
		if (isRateGamePopupShown || PlayerPrefs.GetInt("IsRatePopupShown", 0) == 5 || GameStateManager.Instance().User.Level < RATE_POPUP_MIN_LEVEL)
		{
			return;
		}
		isRateGamePopupShown = true;
		ShowPrefabAtDialogCamera(RATE_GAME_PREFAB);
	}

	/// <summary>
	/// Grants the level's rewards (LevelUpManager.PopulateLevelUpData) and shows them.
	/// </summary>
	public static void ShowLevelUpPopupForLevel(int level)
	{
		LevelUpManager.getInstance().PopulateLevelUpData(level);
		GameObject popup = ShowPrefabAtDialogCamera(LEVEL_UP_PREFAB);
		LevelUpView view = popup.GetComponent<LevelUpView>();
		if (view != null && view.currentLevel != null)
		{
			view.currentLevel.text = level.ToString();
		}
	}

	/// <summary>
	/// Statistics, with a preview of what the given level unlocks.
	/// </summary>
	public static void ShowUserStatsPopup(int level)
	{
		LevelUpManager.getInstance().PopulateLevelUpDataForUserStats(level);
		ShowPrefabAtDialogCamera(USER_STATS_PREFAB);
	}

	public static void ShowLeaderBoardPrefab()
	{
		ShowPrefabAtDialogCamera(LEADERBOARD_PREFAB);
	}

	public static void ShowErrandBoyPopup()
	{
		ErrandBoyManager.getInstance().PopulateErrandBoyData();
		ShowPrefabAtDialogCamera(ERRAND_BOY_PREFAB);
	}

	public static void ShowGameQuitPopup()
	{
		ShowPrefabAtDialogCamera(QUIT_GAME_PREFAB);
	}

	public static void ShowFortuneWheel()
	{
		ShowPrefabAtDialogCamera(WHEEL_PREFAB);
	}

	public static RSSFacebookView ShowRSSFacebookPrefab()
	{
		return ShowPrefabAtDialogCamera(RSS_FACEBOOK_PREFAB).GetComponent<RSSFacebookView>();
	}

	/// <summary>
	/// The coins and deeds that unlocking the field costs (fields data).
	/// </summary>
	public static void ShowFieldUnlockingPrefab(string fieldName)
	{
		GameObject popup = ShowPrefabAtDialogCamera(EXPAND_FARM_PREFAB);
		popup.GetComponent<ExpandFarmView>().UpdateView(FieldsManger.GetPrice(fieldName), FieldsManger.GetDeeds(fieldName));
	}

	/// <summary>
	/// A floating icon over a dialog, made from the scene's "Sprite OnScreenIcon" template; it rises
	/// for a gain and sinks for a cost, and fades away (OnScreenIconController).
	/// </summary>
	public static void ShowIconAnimationAtDialogCamera(Vector3 position, string spriteName, Transform parent, bool isSubstract = false)
	{
		UISprite sprite = CloneFloatingTemplate("Sprite OnScreenIcon", position, parent, isSubstract).GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();
	}

	/// <summary>
	/// A floating text over a dialog, made from the scene's "Label OnScreenIconText" template.
	/// </summary>
	public static void ShowTextAnimationAtDialogCamera(Vector3 position, string text, Transform parent, bool isSubstract = false)
	{
		CloneFloatingTemplate("Label OnScreenIconText", position, parent, isSubstract).GetComponent<UILabel>().text = text;
	}

	private static GameObject CloneFloatingTemplate(string templateName, Vector3 position, Transform parent, bool isSubstract)
	{
		GameObject template = GameObject.Find(templateName);
		GameObject clone = UnityEngine.Object.Instantiate(template) as GameObject;
		clone.transform.parent = parent;
		clone.transform.localScale = template.transform.localScale;
		clone.transform.position = position;
		LeanTween.move(clone, position + new Vector3(0f, isSubstract ? -1.5f : 1.5f, 0f), 1f);
		return clone;
	}

	/// <summary>
	/// Profile pictures come from the social network's picture service, which this build has no
	/// client for; the texture keeps the image it has.
	/// </summary>
	public static void ShowProfileImage(string userId, UITexture texture)
	{
		Debug.Log("Profile image of " + userId + " is not loaded");
	}
	#endregion

	#region Social
	/// <summary>
	/// Shares the reached level on the player's wall.
	/// </summary>
	public static void PostImageOnWall()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>
		{
			{"name", "Level " + GameStateManager.Instance().User.Level},
			{"description", GameStateManager.Instance().User.UserName + " reached level " + GameStateManager.Instance().User.Level + "!"}
		};
		FacebookCombo.showDialog("feed", parameters);
	}

	/// <summary>
	/// Opens a mail to support with the game version and the device.
	/// </summary>
	public static void SendFeedbackForAndorid()
	{
		string body = "Version: " + _SysNs.VersionManager.VersionMarker + "\nDevice: " + SystemInfo.deviceModel + "\n\n";
		EtceteraAndroid.showEmailComposer(_SysNs.WatchDogStatics.supportEmail, "Feedback", body, false, null);
	}
	#endregion
}
