/*
 * Runs a station boat through two tracks: a repair track (locked, repairing, repaired) kept in
 * PlayerPrefs and mirrored on the user record, and, once repaired, an endless dock/away cycle
 * stored through BoatManager. Startup enters through DoReadFromPrefs, which syncs the repair value
 * and then rebuilds pending timers. A resume notification does the same through
 * SetInvokesAfterResumes. Timers are string-named Invoke calls. SetDepartInvoke schedules
 * DepartBoat, DepartBoat calls SetArriveInvoke, that schedules ArriveBoat, and ArriveBoat calls
 * SetDepartInvoke again. Taps go through OnClick, which opens order dialogs, repair prompts or the
 * buy dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BoatController : MonoBehaviour, IGlobalRefreshReceiver {

	static public BoatController Instance;
	/// <summary>
	/// Repair progress values stored under BOAT_UNLOCKING_STATE. This is a separate scale from
	/// BoatManager.BoatState, which tracks the voyage.
	/// </summary>
	public enum BoatState { Locked = 1, Repairing = 2, Unlocked = 3 }
	private BoatOrdersView boatOrdersView;
	
	public const string BOAT_UNLOCKING_STATE = "boatRemainingTime";
	public int UnlockingCashCost = 14000;
	/// <summary>
	/// Docked time is 16 h 7 min, which is 58020 seconds. The full cycle adds 7 h away, giving
	/// 83220 seconds. ArriveBoatNow turns these into boat-model durations.
	/// </summary>
	public static int BOAT_UNLOCK_FOR_HOURS = 16;
	public static int BOAT_UNLOCK_FOR_MINS = 7;
	public static int BOAT_LOCKED_FOR_HOURS = 7;
	public static int BOAT_LOCKED_FOR_MINS = 0;
	/// <summary>
	/// ChangeBoatState adds this repair length (31 h 0 min) to the server time.
	/// </summary>
	public static int UnlockingHoursToComplete = 31;
	public static int UnlockingMinutesToComplete = 0;

	public UISprite repairedBoatImage;
	public UITexture leaderboardImage;
	public GameObject repairedBoat;
    [SerializeField]
	private BoatAnimation boatAnimation;
    [SerializeField]
	private UISprite boatDoneIcon;
    public UISprite boatHelpedIcon;
	private GameObject boatOrdersUI;
	private GameObject nextBoatOrdersUI;
	private DateTime timeCompleted;
	private DateTime timeNow;
	private int totalSecondsToComplete = 0;
	public TimeSpan timeLeftToComplete;

	private bool isMyScoreRequestComplete = false;
	private bool isMyRankRequestComplete = false;

    #region boat animations
    private const string BOAT_NEXT_AVAILABLE_TIME = "boatNextAvailableTime";
    #endregion
    /// <summary>
    /// Only on the player's own station, a user value of 0 is first treated as 1, and then the
    /// larger of the stored and user repair values wins on both sides. Stored 2 with user 3 writes
    /// 3 to prefs, and stored 3 with user 2 sets the user to 3. Timers are rebuilt afterwards in
    /// every case.
    /// </summary>
    public void DoReadFromPrefs() // in case user has resumed the game, used in ProcessBoatData of GameController
    {
        if (GameController.GetGameDataController() != null && !GameController.GetGameDataController().IsOnFriend)
        {
            if (GameStateManager.Instance().User.boatState == 0)
                GameStateManager.Instance().User.boatState = 1;

            if(PlayerPrefs.GetInt(BoatController.BOAT_UNLOCKING_STATE,1) < GameStateManager.Instance().User.boatState)
                PlayerPrefs.SetInt(BoatController.BOAT_UNLOCKING_STATE, GameStateManager.Instance().User.boatState);
            else
            {   
                GameStateManager.Instance().User.boatState = PlayerPrefs.GetInt(BoatController.BOAT_UNLOCKING_STATE,1);   
            }

        }
        SetInvokesAtStart();
    }
    /// <summary>
    /// This version is to work for previous station which can hold boat with out repairing
    /// </summary>
	public void CheckForRepairedBoat()
    {
        // GetInt without a default yields 0 when the key is missing, so a missing key also shows
        // the unrepaired boat.
        if (PlayerPrefs.GetInt(BoatController.BOAT_UNLOCKING_STATE) != 3)
        {
            repairedBoat.SetActive(true);
        }
        else {
            repairedBoatImage.enabled = false;
        }
    }

	void Awake ()
    {
		Instance = this;
	}

	void Start ()
	{
		GlobalNotifier.NotificationEvent += OnGlobalNotification;
		NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(gameObject);
        CheckForRepairedBoat();
	}
	
    void Update()
    {
        // The done icon appears only on the player's own station at level 22 or above while the
        // repair has not started, marking the repair as available.
        int state = PlayerPrefs.GetInt(BOAT_UNLOCKING_STATE, 1);

        if (GameStateManager.Instance().User.Level >= 22 && state == (int)BoatState.Locked && GameController.GetGameDataController().IsOnFriend == false)
			boatDoneIcon.enabled = true;
		else
			boatDoneIcon.enabled = false;

        if (GameController.GetGameDataController().IsOnFriend)
        {
            // This only ever switches the helped icon on while visiting a friend's station.
            if (BoatOrderCloudController.Instance.isBoatAvailabe && GFUtil.IsPutAnyBoatItemOnHelp())
                boatHelpedIcon.enabled = true;
        }
        else
            boatHelpedIcon.enabled = false;
    }
    
	private void EnableLeaderboard()
	{			
		leaderboardImage.alpha = 1f;
		leaderboardImage.GetComponent<BoxCollider>().enabled = true;
	}

    private void SetInvokesAtStart()
    {
        // Nothing is scheduled until the repair is complete, or during a quick friend visit.
        // CheckIfBoatRepaired(false) may itself finish an expired repair or arm the repair timer
        // before this returns.
        if (!CheckIfBoatRepaired(false) || GameController.GetGameDataController().IsOnFriend_QuickSet)
            return;

        if (BoatManager.getInstance().GetBoatState() != BoatManager.BoatState.Locked)
        {
            long arrivalTime = Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
            long departureTime = Convert.ToInt64(BoatManager.getInstance().boatModel.departureTime);
            long interval = Convert.ToInt64(BoatManager.getInstance().boatModel.interval);
            long remainingArrival = GFUtil.getRemainingTime(arrivalTime, departureTime);
            long remainingDeparture = GFUtil.getRemainingTime(arrivalTime, interval);
            // A positive docked remainder means the boat is still at the station. Otherwise a
            // positive cycle remainder means it is away, and when both have run out a fresh cycle
            // starts at once.
            if (remainingArrival > 0)// Case Boat is still not departed
            {
                boatAnimation.gameObject.SetActive(true);
                boatAnimation.PlaceOnStation();
                SetDepartInvoke();
                EnableLeaderboard();
            }
            else if (remainingDeparture > 0)// already boat has arrived. Set Departure Time
            {
                #region boat animations
                EnableLeaderboard();
                SetArriveInvoke();
                #endregion
            }
            else// case expiry is over. reset animation
            {
                EnableLeaderboard();
                ShowBoatAfterExpiry();
            }
        }
        else if (GameStateManager.Instance().User.Level >= 22)
        {
            UnlockFirstTime();
        }
    }

    private void ShowBoatAfterExpiry()
    {
        Debug.Log("after expirt");
        // BoatManager sets this flag when it creates orders on the docked-to-away change, so
        // orders are created again only if that did not happen. The flag is then cleared for the
        // next cycle.
        if(PlayerPrefs.GetInt("NewBoatOrderCreated",0) == 0)
        {
            BoatOrderManager.getInstance().PopulateBoatOrders();
        }

        PlayerPrefs.SetInt("NewBoatOrderCreated", 0);
        
        ArriveBoatNow();
        SetDepartInvoke();
    }
    
    private void SetDepartInvoke()// Arrived state set
    {
        // The state is stored before scheduling so it survives offline play, where pending invokes
        // are lost.
        BoatManager.getInstance().SetBoatState(BoatManager.BoatState.Arrived);    //added to save state in local, as invoke is cancelled on Offline play
        // CancelInvoke with no name drops every pending invoke on this component, including a
        // pending repair OnClick.
        CancelInvoke();
        long arrivalTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
        long departureTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.departureTime);
        long remainingArrival = GFUtil.getRemainingTime(arrivalTime, departureTime);
        // The remaining time is used as a delay in seconds.
        Invoke("DepartBoat", remainingArrival);
    }

    private void SetArriveInvoke()//Set Depature invoke. Departed State set
    {
        // Setting Departed while the stored state is Arrived makes BoatManager create the next
        // order set.
        BoatManager.getInstance().SetBoatState(BoatManager.BoatState.Departed);    //added to save state in local, as invoke is cancelled on Offline play
        CancelInvoke();
        long arrivalTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
        long interval = System.Convert.ToInt64(BoatManager.getInstance().boatModel.interval);
        long remainingDeparture = GFUtil.getRemainingTime(arrivalTime, interval);
        Invoke("ArriveBoat", remainingDeparture);
    }

    //Called after Arrive Invoke
    public void ArriveBoat()
    {
        // Any open next-orders dialog is closed and touches restored before the boat re-arrives
        // and a new departure is scheduled.
        CancelInvoke("ArriveBoat");
        if(nextBoatOrdersUI != null)
        {
            GameController.GridMovement.EnableTouches();
            Destroy(nextBoatOrdersUI);
        }
        ArriveBoatNow();
        SetDepartInvoke();
    }

    //after departure invoke
    public void DepartBoat()
    {
        // The orders dialog is closed because those orders belong to the voyage that is leaving,
        // and then the return is scheduled.
        CancelInvoke("DepartBoat");
        if(boatOrdersUI != null)
        {
            GameController.GridMovement.EnableTouches();
            Destroy(boatOrdersUI);
        }
        
        #region boat animations
        boatAnimation.gameObject.SetActive(true);
        
        boatAnimation.LeaveBoat();
        #endregion
        SetArriveInvoke();
    }

    
    
    #region unrepaired state
    private bool isBoatTutorialCompleted()
    {
        int boatTutorialComplete = PlayerPrefs.GetInt("BoatTutorialComplete", 0);
        if(boatTutorialComplete == 1)
            return true;
        return false;
    }

    private void LoadRepairingTime()
    {
        // With no stored value, "0" parses to DateTime.MinValue. In the repairing state the time
        // left then comes out negative, so the repair counts as finished.
        string ticksString = PlayerPrefs.GetString("TimeCompleted_Boat", "0");
        timeCompleted = new DateTime(long.Parse(ticksString));
    }

    /// <summary>
    /// The completion time is kept as a tick count string. A speed-up also marks the repair done,
    /// runs the repaired path (which starts the first voyage if none exists) and cancels the
    /// pending repair timer.
    /// </summary>
    public void SetRepairingTime(DateTime time, bool isSpeedUp = false)
    {
        timeCompleted = time;
        string ticksString = timeCompleted.Ticks.ToString();
        PlayerPrefs.SetString("TimeCompleted_Boat", ticksString);
        if (isSpeedUp)
        {
            PlayerPrefs.SetInt(BOAT_UNLOCKING_STATE, (int)BoatState.Unlocked);
            GameStateManager.Instance().User.boatState = (int)BoatState.Unlocked;
            CheckIfBoatRepaired(false);
            CancelInvoke("OnClick");
        }
    }

    public void ChangeBoatState(int state)
    {
        // Values are 1 unrepaired, 2 repairing and 3 done. Only 3 fades out the broken boat, and
        // only 2 arms the completion timer.
        PlayerPrefs.SetInt(BOAT_UNLOCKING_STATE, state);//1 for unrepaired state, 2 for process, 3 for done
        GameStateManager.Instance().User.boatState = state;
        if (state == 3) //for repaired state handle swapping
            StartCoroutine(FadeOutUnRepairedBoat());
        AudioBox.PlayAudio("upgradeunlock");
        
        // The completion time is reset to server time plus 31 h for every state passed in, not
        // only for state 2.
        SetRepairingTime(GFUtil.GetServerTime().AddHours(UnlockingHoursToComplete).AddMinutes(UnlockingMinutesToComplete), false);
        if(state == 2)  // for repairing state
            SetInvokeForUnlocking();
    }

    /// <summary>
    /// Call This when to call repaired state
    /// This is to speed up time skip.
    /// </summary>
    private void BoatRepairedAfterTime()
    {
        // Marks the repair done immediately and stores the current server time as its completion.
        PlayerPrefs.SetInt(BOAT_UNLOCKING_STATE, 3);
        GameStateManager.Instance().User.boatState = (int)BoatState.Unlocked;
        StartCoroutine(FadeOutUnRepairedBoat());
        AudioBox.PlayAudio("upgradeunlock");
        SetRepairingTime(GFUtil.GetServerTime(), true);
    }

    

    /// <summary>
    /// Returns true only when already repaired, and in that case also ensures the first voyage
    /// exists. canClick is true for taps, which show the buy or skip dialogs. When it is false the
    /// method only finishes or schedules the repair. A repair that has just expired is completed
    /// here but still returns false.
    /// </summary>
    private bool CheckIfBoatRepaired(bool canClick)
    {
        LoadRepairingTime();
        int state = PlayerPrefs.GetInt(BOAT_UNLOCKING_STATE, 1);//1 is locked. 2 is repairing. 3 is repaired
        

        if (state == (int)BoatState.Locked)
        {
            if(canClick)
                GameController.OpenBuyBoat(this);
        }
        else if (state == (int)BoatState.Repairing)
        {
            timeNow = GFUtil.GetServerTime();
            timeLeftToComplete = timeCompleted - timeNow;

            if (timeLeftToComplete.TotalSeconds < 0)
            {
                AudioBox.PlayAudio("unlockupgrade");
                PlayerPrefs.SetInt(BOAT_UNLOCKING_STATE, 3);
                GameStateManager.Instance().User.boatState = (int)BoatState.Unlocked;
                StartCoroutine(FadeOutUnRepairedBoat());
                UnlockFirstTime();
            }
            else
            {
                if (canClick)
                {
                    AudioBox.PlayAudio("upgradeunlock");

                    // The message shows the whole minutes through MathUtil, followed by the
                    // remaining seconds with an "s".
                    GameController.DisplayOnScreenMessage(Localization.Get("Repairing") + " Boat\n" + Localization.Get("Time Left") + ": " + MathUtil.ShowProperTimeFormat((int)timeLeftToComplete.TotalMinutes) + timeLeftToComplete.Seconds + "s", transform.position.x, transform.position.y);
                    GameController.OpenSkipContainer(this);
                }
                else
                {
                    SetInvokeForUnlocking();
                }
            }
        }
        else if(state == 3)
        {
            UnlockFirstTime();
            return true;
        }
        return false;

    }
    /// <summary>
    /// When the repair ends, OnClick re-runs the repair check, which finishes it. Nothing is
    /// scheduled if the time has already passed.
    /// </summary>
    public void SetInvokeForUnlocking()
    {
        CancelInvoke("OnClick");
        timeNow = GFUtil.GetServerTime();
        timeLeftToComplete = timeCompleted - timeNow;
        if (timeLeftToComplete.TotalSeconds > 0)
        {
            float invokeTime = (float)timeLeftToComplete.TotalSeconds;
            Invoke("OnClick", invokeTime);
        }
    }


    //For fading out graphic
    IEnumerator FadeOutUnRepairedBoat()
    {
        Debug.LogError("FADE OUT IS CALLED");
        // Alpha drops by 0.05 every 0.05 s, so a fully opaque image fades in about 20 steps,
        // roughly one second, before the leaderboard fades in.
        while (repairedBoatImage.alpha > 0f)
        {
            yield return new WaitForSeconds(0.05f);
            repairedBoatImage.alpha = repairedBoatImage.alpha - 0.05f;
            if (repairedBoatImage.alpha < 0f)
                Destroy(repairedBoat, 0f);
        }
        StartCoroutine(FadeInLeaderboardUI());
	}

	//For fading in leaderboard and enabling collider
	IEnumerator FadeInLeaderboardUI()
	{
		while (leaderboardImage.alpha < 1f)
		{
			yield return new WaitForSeconds(0.05f);
			leaderboardImage.alpha = leaderboardImage.alpha + 0.05f;
		}
		// The leaderboard collider is enabled only once the fade-in ends, so the board accepts
		// taps only when fully visible.
		leaderboardImage.GetComponent<BoxCollider>().enabled = true;
	}

	private void MyScoreRequestComplete(bool isSuccess) 
	{
		isMyScoreRequestComplete = true;
	}
	
	private void MyRankRequestComplete(bool isSuccess) 
	{
		isMyRankRequestComplete = true;
	}
	#endregion
    public void OnClick()
    {
        // On a friend's station only the cloud availability flag matters. The repair and level
        // checks apply only to the player's own station.
        if(GameController.GetGameDataController().IsOnFriend )
        {
            if(BoatOrderCloudController.Instance.isBoatAvailabe)
            {
                ShowBoatOrdersUI();
                GFUtil.ShowLoadingIndicator(false, false);
            }
            else
            {
                GameController.DisplayOnScreenMessage("Boat is not available now. ", this.transform.position.x, this.transform.position.y);
            }
        }

        else
        {
            AudioBox.PlayAudio("tap");
            if (GameStateManager.Instance().User.Level >= 22)
            {
                // Any tap before the repair is complete stops here, after the repair prompt has
                // been shown.
                if(!CheckIfBoatRepaired(true))
                    return;
                switch (GetBoatCurrentState())
                {
                    case BoatManager.BoatState.Arrived:
                        Debug.LogWarning("arrive state");
                        ShowBoatOrdersUI();
                        break;

                    case BoatManager.BoatState.Departed:
                        Debug.LogWarning("depart state");
                        ShowNextOrdersUI();
                        break;

                    case BoatManager.BoatState.Locked:
                        Debug.LogWarning("lock state");
                        UnlockFirstTime();
                        break;
                }

            }
            else
            {
                GameController.DisplayOnScreenMessage("Boat unlocks \n at level " + 22, this.transform.position.x, this.transform.position.y);
            }
        }
    }

	/// <summary>
	/// The state is worked out from the stored times rather than the stored state value. An expired
	/// cycle reads as Arrived, so a tap then opens the orders dialog.
	/// </summary>
	private BoatManager.BoatState GetBoatCurrentState()
	{
		long arrivalTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
		long departureTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.departureTime);
		long interval = System.Convert.ToInt64(BoatManager.getInstance().boatModel.interval);
		long remainingArrival = GFUtil.getRemainingTime(arrivalTime, departureTime);
		long remainingDeparture = GFUtil.getRemainingTime(arrivalTime, interval);
		if(remainingArrival > 0)
		{
			return BoatManager.BoatState.Arrived;
		}
		else if(remainingDeparture > 0)
		{
			return BoatManager.BoatState.Departed;
		}
		else
		{
			return BoatManager.BoatState.Arrived;
		}
	}

    private void ShowBoatOrdersUI()
    {
        // The dialog is loaded from Resources, parented under the camera tagged DialogCamera at
        // unit scale and origin, and that camera is switched on.
        UnityEngine.Object boatOrderPrefab = Resources.Load("Boat/BoatOrdersPrefab");
        GameObject obj = Instantiate(boatOrderPrefab) as GameObject;
        if (obj != null)
        {
            boatOrdersView = obj.GetComponent<BoatOrdersView>();
            GameObject uICamera = GameObject.FindWithTag("DialogCamera");
            uICamera.GetComponent<Camera>().enabled = true;
            uICamera.GetComponent<UICamera>().enabled = true;
            obj.transform.parent = uICamera.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            // Keeping the reference lets DepartBoat and OnApplicationPause close this dialog, and
            // lets UpdateCompletedBoatOrders reach its view.
            boatOrdersUI = obj;
        }
    }

    private void ShowNextOrdersUI()
    {
        UnityEngine.Object nextBoatOrderPrefab = Resources.Load("Boat/NextBoatOrdersPrefab");
        GameObject obj = Instantiate(nextBoatOrderPrefab) as GameObject;
        if (obj != null)
        {
            GameObject uICamera = GameObject.FindWithTag("DialogCamera");
            uICamera.GetComponent<Camera>().enabled = true;
            uICamera.GetComponent<UICamera>().enabled = true;
            obj.transform.parent = uICamera.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            nextBoatOrdersUI = obj;
        }
    }
	
	public void UnlockFirstTime()
	{
        // Only a boat with no voyage yet gets its first orders, arrival and departure timer.
        // Otherwise the unrepaired image is just hidden.
        if (BoatManager.getInstance().GetBoatState() == BoatManager.BoatState.Locked)
        {
			StartCoroutine(FadeOutUnRepairedBoat());
            BoatOrderManager.getInstance().PopulateBoatOrders();
            ArriveBoatNow();
			SetDepartInvoke();    
        }
        else
        {
			if(repairedBoatImage != null)
            	repairedBoatImage.enabled = false;
        }
	}

	#region after complete boat orders
	public void UpdateCompletedBoatOrders(System.Collections.IList listOfIndexes)
	{
        
		if(listOfIndexes != null)
		{
			// Each entry needs an item_index from 0 to 11. Only orders still at isPutOnHelp 1 move
			// to 2 and are marked completed, so a second entry for the same index is skipped.
			List<BoatHelperModel> completedOrders = new List<BoatHelperModel>();
			foreach(ELMap el in listOfIndexes)
			{
				int itemIndex = el.GetIntValueForKey("item_index", -1);
                string friendId = el.GetStringValueForKey("friendId", string.Empty);
                if (itemIndex >= 0 && itemIndex < 12)
				{
					BoatOrderModel boatOrderModel = (BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[itemIndex];
                    if (boatOrderModel.isPutOnHelp == 1)
                    {
                        boatOrderModel.isPutOnHelp = 2;//1 = available 2 = request sent for friend
                        boatOrderModel.friendId = friendId;
                        boatOrderModel.isCompleted = 1;
                        completedOrders.Add(new BoatHelperModel(itemIndex, friendId, string.Empty));
                    }
                }
			}
			if(boatOrdersView != null)
			{
				boatOrdersView.UpdateCompletedBoatOrders(completedOrders);
			}
		}
		// The helped icon is switched on and the data saved even when the list is null.
		boatHelpedIcon.enabled = true;
        BoatOrderManager.getInstance().SaveBoatData();
	}
	#endregion

	#region tutorial
	private void ShowTutorialUI()
	{
	}
	#endregion

	#region boat animations
	private void ArriveBoatNow()
    {
        Debug.Log("Arrive Boat Now Time set");
        // Arrival becomes the current server second. The other two values are durations: 58020 s
        // docked and 83220 s for the whole cycle.
        BoatManager.getInstance().boatModel.arrivalTime = GFUtil.getServerTimeInSeconds();
        BoatManager.getInstance().boatModel.departureTime = BOAT_UNLOCK_FOR_HOURS * 3600 + BOAT_UNLOCK_FOR_MINS * 60;
        BoatManager.getInstance().boatModel.interval = BOAT_UNLOCK_FOR_HOURS * 3600 + BOAT_UNLOCK_FOR_MINS * 60 + BOAT_LOCKED_FOR_HOURS * 3600 + BOAT_LOCKED_FOR_MINS * 60;
        BoatManager.getInstance().SetBoatState(BoatManager.BoatState.Arrived);
        boatAnimation.gameObject.SetActive(true);

        boatAnimation.ArriveBoat();
    }

	void OnApplicationPause(bool pauseStatus) 
	{
		// Runs on both pause and resume, since the flag is not read, so any open order dialog is
		// closed either way.
		if(nextBoatOrdersUI != null)
        {
            GameController.GridMovement.EnableTouchesCount();
			Destroy(nextBoatOrdersUI);
		}
		if(boatOrdersUI != null)
        {
            GameController.GridMovement.EnableTouchesCount();
			Destroy(boatOrdersUI);
		}
	}

	#region playerMoved
	private void OnGlobalNotification(GlobalNotifier.NotificationId id)
	{
		switch (id)
		{
			case GlobalNotifier.NotificationId.ResumeGameSucess:
				SetInvokesAfterResumes();
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// Sets Invoke after app goes from pause / background to active / foreground
    /// </summary>
    private void SetInvokesAfterResumes()
    {
        // Like SetInvokesAtStart, but it reads the repair value straight from prefs, places the
        // boat away when it is between visits, and leaves the leaderboard as it is.
        int stage = PlayerPrefs.GetInt(BOAT_UNLOCKING_STATE, 1);    //Check if the boat is repaired
        if (stage != 3)
            return;
        if (BoatManager.getInstance().GetBoatState() != BoatManager.BoatState.Locked)
        {
            long arrivalTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
            long departureTime = System.Convert.ToInt64(BoatManager.getInstance().boatModel.departureTime);
            long interval = System.Convert.ToInt64(BoatManager.getInstance().boatModel.interval);
            long remainingArrival = GFUtil.getRemainingTime(arrivalTime, departureTime);
            long remainingDeparture = GFUtil.getRemainingTime(arrivalTime, interval);
            if (remainingArrival > 0)// Case Boat is still not departed
            {
                boatAnimation.gameObject.SetActive(true);
                boatAnimation.PlaceOnStation();
                SetDepartInvoke();
            }
            else if (remainingDeparture > 0)// already boat has arrived. Set Departure Time
            {
                #region boat animations
                boatAnimation.gameObject.SetActive(true);
                boatAnimation.AwayFromStation();
                SetArriveInvoke();
                #endregion
            }
            else// case expiry is over. reset animation
            {
                // The new cycle starts two seconds later rather than immediately.
                Invoke("ShowBoatAfterExpiry", 2);   // Delay to initialize other stuffs
            }
        }
    }
    #endregion

	#endregion
    
    public void GetCurrentBoatState()
    {
        int state = PlayerPrefs.GetInt(BOAT_UNLOCKING_STATE, 1);//1 is locked. 2 is repairing. 3 is repaired
    }
    public void SetCurrentBoatState(int st)
    {
        PlayerPrefs.SetInt(BOAT_UNLOCKING_STATE, st);
    }
}
