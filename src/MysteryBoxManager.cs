using UnityEngine;

/// <summary>
/// The farm's mystery box as the server keeps it under "mysteryBox": its state (MysteryBoxType),
/// where it stands and when it appears. OnGridMysteryBox places it and asks here whether the
/// player may open it. Lazy singleton, like the game's other managers.
/// </summary>
public class MysteryBoxManager
{
	/// <summary>
	/// The box data; a model without appearAt (0) means there is no box.
	/// </summary>
	public class MysteryBoxUserModel
	{
		public int BoxType = (int)MysteryBoxType.CloseOwn;
		public Vector2 BoxLocation;
		/// <summary>
		/// Server seconds at which the box shows up.
		/// </summary>
		public long AppearAt;

		public MysteryBoxUserModel()
		{
		}

		public MysteryBoxUserModel(ELMap map)
		{
			BoxType = map.GetIntValueForKey("type", BoxType);
			BoxLocation = new Vector2(map.GetIntValueForKey("positionX", 0), map.GetIntValueForKey("positionY", 0));
			AppearAt = map.GetLongValueForKey("appearAt", 0);
		}

		public bool HasBox
		{
			get { return AppearAt > 0; }
		}

		public string getAsJson()
		{
			return "{\"type\":" + BoxType + ",\"positionX\":" + (int)BoxLocation.x + ",\"positionY\":" + (int)BoxLocation.y + ",\"appearAt\":" + AppearAt + "}";
		}
	}

	private static MysteryBoxManager sharedInstance;

	private MysteryBoxUserModel userModel = new MysteryBoxUserModel();
	private ELMap ownBoxMap;
	private ELMap friendBoxMap;

	private MysteryBoxManager() {}

	public static MysteryBoxManager getInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new MysteryBoxManager();
		}
		return sharedInstance;
	}

	/// <summary>
	/// The box of the player's own farm.
	/// </summary>
	public MysteryBoxUserModel UserModel
	{
		get { return userModel; }
	}

	/// <summary>
	/// Called by LoadGameState with the box of the farm being loaded, the player's own or, while
	/// visiting, a friend's.
	/// </summary>
	public void PopulateMysteryBoxFromServer(ELMap map)
	{
		if (ServerConstants.gameType == GameType.Neighbour)
		{
			friendBoxMap = map;
		}
		else
		{
			ownBoxMap = map;
		}
	}

	/// <summary>
	/// Builds the own farm's box from what the server sent; no box when it sent none.
	/// </summary>
	public void loadMetaFromServerJson()
	{
		userModel = (ownBoxMap != null) ? new MysteryBoxUserModel(ownBoxMap) : new MysteryBoxUserModel();
	}

	/// <summary>
	/// Places the box now when its time has come, or schedules its placement on OnGridMysteryBox.
	/// </summary>
	public void checkAndRunScheduleForMysteryBox()
	{
		if (!userModel.HasBox || OnGridMysteryBox.Instance == null)
		{
			return;
		}
		long secondsToWait = userModel.AppearAt - GFUtil.getServerTimeInSeconds();
		OnGridMysteryBox.Instance.Invoke("placeMysteryBox", secondsToWait > 0 ? secondsToWait : 0);
	}

	/// <summary>
	/// The owner may open a box that has opened for him (OpenOwn); a closed one shows the popup.
	/// </summary>
	public bool canOpenOnOwnFarm()
	{
		return userModel.HasBox && userModel.BoxType == (int)MysteryBoxType.OpenOwn;
	}

	/// <summary>
	/// A visitor may open a friend's box that is still closed.
	/// </summary>
	public bool canOpenOnFriendFarm()
	{
		if (friendBoxMap == null)
		{
			return false;
		}
		MysteryBoxUserModel friendBox = new MysteryBoxUserModel(friendBoxMap);
		return friendBox.HasBox && friendBox.BoxType == (int)MysteryBoxType.Close;
	}
}
