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

	/// <summary>
	/// Seconds from one box to the next: an hour, as the farm's gift box (OnGridBox) waits.
	/// </summary>
	private const long SECONDS_TO_NEXT_BOX = 3600;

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
	/// With no box, the next one is scheduled first (scheduleNextBox).
	/// </summary>
	public void checkAndRunScheduleForMysteryBox()
	{
		if (OnGridMysteryBox.Instance == null)
		{
			return;
		}
		if (!userModel.HasBox)
		{
			scheduleNextBox();
		}
		long secondsToWait = userModel.AppearAt - GFUtil.getServerTimeInSeconds();
		OnGridMysteryBox.Instance.Invoke("placeMysteryBox", secondsToWait > 0 ? secondsToWait : 0);
	}

	/// <summary>
	/// The next box: one the owner may open, where the scene puts OnGridMysteryBox, SECONDS_TO_NEXT_BOX
	/// from now; saved through the delta.
	/// </summary>
	private void scheduleNextBox()
	{
		userModel = new MysteryBoxUserModel();
		userModel.BoxType = (int)MysteryBoxType.OpenOwn;
		userModel.BoxLocation = OnGridMysteryBox.Instance.transform.localPosition;
		userModel.AppearAt = GFUtil.getServerTimeInSeconds() + SECONDS_TO_NEXT_BOX;
		DeltaManager.sharedDeltaManager().UpdateObject(userModel.getAsJson(), objectType.mysteryBox);
	}

	/// <summary>
	/// Called by OnGridMysteryBox once the owner has opened the box: it is used up, and the next one is
	/// scheduled.
	/// </summary>
	public void openedOnOwnFarm()
	{
		userModel = new MysteryBoxUserModel();
		checkAndRunScheduleForMysteryBox();
	}

	/// <summary>
	/// The owner may open a box that has opened for him (OpenOwn) once it has appeared; a closed one
	/// shows the popup.
	/// </summary>
	public bool canOpenOnOwnFarm()
	{
		return userModel.HasBox && userModel.BoxType == (int)MysteryBoxType.OpenOwn && userModel.AppearAt <= GFUtil.getServerTimeInSeconds();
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
