/*
 * Drives the plane building through three stored states: 1 waits for purchase, 2 counts down a
 * repair to a stored completion time, and 3 allows orders. The state lives in PlayerPrefs, in the
 * user model and in a local field, and DoReadFromPrefs reconciles the first two at load. Both taps
 * and a timer go through OnClick, which uses CheckIfPlaneRepaired to move from 2 to 3 once server
 * time passes the completion time. Once the plane is repaired, a repeating
 * CheckIfAnyOrderCompleted shows a done icon when an order can be filled from the stash. That
 * check does nothing while the plane is marked Flying.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlaneControllerNew : MonoBehaviour, IGlobalRefreshReceiver {

    #region Fields

    /// <summary>
    /// Key for the stored state; most reads default to 1 when it is absent.
    /// </summary>
    private const string PLANE_UNLOCKING_STATE = "GanjaFarm_MachineData_Plane_buildingState";

    public UISprite repairedPlaneImage;
    public PlaneAnimationNew planeAnimation;
    
    public UISprite planeUnlock_DoneIcon;
    public GameObject planeProduct_DoneIcon;
    private GameObject planeOrdersUI;

    /// <summary>
    /// Assigned in Start, so Instance returns null until this component's Start has run.
    /// </summary>
    private static PlaneControllerNew controller;

    /// <summary>
    /// Local copy of the state, read by Update for the unlock icon; it starts at 1 and is set by
    /// DoReadFromPrefs, SetRepairingTime and ChangePlaneState.
    /// </summary>
    private int planeState = 1;
    private DateTime timeCompleted;
    private DateTime timeNow;
    /// <summary>
    /// Recomputed from server time in CheckIfPlaneRepaired and SetInvokeForUnlocking; it goes
    /// negative once the completion time has passed.
    /// </summary>
    public TimeSpan timeLeftToComplete;

    #endregion

    #region Initializers

    void Start () {

        // Attaches a GlobalRefreshRetranslator only when the object lacks one.
        NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(this.gameObject);
        controller = this;
    }

    public static PlaneControllerNew Instance
    {
        get{
            return controller;
        }
    }

    #endregion

    #region Private Method
    
	// Update is called once per frame
	void Update () {

        // While visiting a friend both icons stay hidden and no plane state is checked.
        if (GameController.GetGameDataController().IsOnFriend)
        {
            planeUnlock_DoneIcon.enabled = false;
            planeProduct_DoneIcon.SetActive(false);
            return;
        }

	    // The unlock icon shows only from level 5 while the local state is still 1, that is,
	    // before purchase.
	    if(GameStateManager.Instance().User.Level >= 5 && this.planeState == 1)
        {
            planeUnlock_DoneIcon.enabled = true;
        }
        else
            planeUnlock_DoneIcon.enabled = false;
	}

    /// <summary>
    /// Keeps the larger of the stored state and the model state, treating a model state of 0 as 1.
    /// For example, prefs 2 and model 3 writes 3 to prefs, while prefs 3 and model 1 sets the model
    /// to 3. It then starts order polling if repaired and marks the plane idle. Finally it caches
    /// the state and, in state 2, either finishes the repair or schedules the timed OnClick.
    /// </summary>
    public void DoReadFromPrefs()
    {
        if (GameStateManager.Instance().User.planeState == 0)
        {
            GameStateManager.Instance().User.planeState = 1;
        }

        //When the chunk of data is not retrieved from the datasever.
        if (PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE, 1) < GameStateManager.Instance().User.planeState)
        {
            PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, GameStateManager.Instance().User.planeState);
        }
        else
        {
            GameStateManager.Instance().User.planeState = PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE, 1);
        }

        CheckForRepairedPlane();

        PlaneOrderManager.planeEnumState = PlaneOrderManager.PlaneState.Idle;

        this.planeState = PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE, 1);
        CheckIfPlaneRepaired(false);
    }

    /// <summary>
    /// Gets the unlocking cash cost.
    /// </summary>
    /// <returns>The unlocking cash cost.</returns>
    public int GetUnlockingCashCost()
    {
        // Cost, hours and minutes all come from the machine data under the key "plane".
        return MachineManagerXML.GetUnlockingCost("plane");
    }

    /// <summary>
    /// Gets the unlocking hours.
    /// </summary>
    /// <returns>The unlocking hours.</returns>
    public int GetUnlockingHours()
    {
        return MachineManagerXML.GetUnlockingHours("plane");
    }

    /// <summary>
    /// Gets the unlocing minutes.
    /// </summary>
    /// <returns>The unlocing minutes.</returns>
    public int GetUnlocingMinutes()
    {
        return MachineManagerXML.GetUnlockingMinutes("plane");
    }

    /// <summary>
    /// Checks for repaired plane.
    /// </summary>
    public void CheckForRepairedPlane()
    {
        // Only state 3 continues; here a missing key reads as 0 and also returns.
        if (PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE) != 3)
        {
            return;
        }
        
        // Cancelling first keeps a single repeating check, which runs 2 seconds from now and then
        // every 10 seconds.
        this.CancelInvoke("CheckIfAnyOrderCompleted");
        this.InvokeRepeating("CheckIfAnyOrderCompleted", 2, 10);
        repairedPlaneImage.spriteName = "machine_plane_1_0";
    }

    /// <summary>
    /// Loads the repairing time.
    /// </summary>
    private void LoadRepairingTime()
    {
        // A missing value parses as tick 0, the earliest DateTime, so a state-2 check then finds
        // the repair already over.
        string _time = PlayerPrefs.GetString("TimeCompleted_Plane", "0");
        this.timeCompleted = new DateTime(Int64.Parse(_time));
    }

    /// <summary>
    /// Sets the repairing time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void SetRepairingTime(DateTime time, bool isSpeedUp = false)
    {
        this.timeCompleted = time;

        // Stored as tick text so that LoadRepairingTime can rebuild the exact DateTime.
        long ticks = timeCompleted.Ticks;
        PlayerPrefs.SetString("TimeCompleted_Plane", ticks.ToString());

        // With isSpeedUp the state is forced to 2, and CheckIfPlaneRepaired(false) then sees no
        // time left. It moves the state to 3, loads the orders and fades the sprite, after which
        // the pending timed OnClick is cancelled.
        if (isSpeedUp)
        {
            PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, 2);
            GameStateManager.Instance().User.planeState = 2;
            this.planeState = 2;
            CheckIfPlaneRepaired(false);
            this.CancelInvoke("OnClick");
        }
    }

    /// <summary>
    /// Changes the state of the plane.
    /// </summary>
    /// <param name="state">State.</param>
    public void ChangePlaneState(int state)
    {
        this.planeState = state;
        PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, state);
        GameStateManager.Instance().User.planeState = state;
        // Entering state 3 directly fades the sprite out and back in.
        if (state == 3)
        {
            this.StartCoroutine(FadeOutUnRepairedPlane());
        }
        AudioBox.PlayAudio("upgradeunlock");
        // The completion time is server time plus the configured duration, for example now plus 2
        // hours and 30 minutes.
        SetRepairingTime(GFUtil.GetServerTime().AddHours(GetUnlockingHours()).AddMinutes(GetUnlocingMinutes()));

        // In state 2 the timed OnClick is scheduled for that completion moment.
        if (state == 2)
        {
            SetInvokeForUnlocking();   
        }
    }

    /// <summary>
    /// Completion of repairing
    /// </summary>
    private void PlaneRepairedAfterTime()
    {
        // Stores 3, then SetRepairingTime with isSpeedUp sets 2 again, and its check returns the
        // state to 3 while also loading the orders.
        PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, 3);
        GameStateManager.Instance().User.planeState = 3;
        this.StartCoroutine(FadeOutUnRepairedPlane());
        AudioBox.PlayAudio("upgradeunlock");
        SetRepairingTime(GFUtil.GetServerTime(), true);
    }

    /// <summary>
    /// Checks if plane repaired.
    /// </summary>
    /// <returns><c>true</c>, if if plane repaired was checked, <c>false</c> otherwise.</returns>
    /// <param name="canClick">If set to <c>true</c> can click.</param>
    private bool CheckIfPlaneRepaired(bool canClick)
    {
        // Reloads the completion time on each call, so it reflects the last SetRepairingTime.
        this.LoadRepairingTime();
        int _state = PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE, 1);
        
        // State 1: a tap opens the purchase dialog, and the plane is not usable.
        if (_state == 1)
        {
            if(canClick == true)
            {
                GameController.OpenBuyPlane(this);          
            }
            return false;
        }
        else if(_state == 2)
        {
            this.timeNow = GFUtil.GetServerTime();
            this.timeLeftToComplete = timeCompleted - timeNow;
            
            // Time has run out, so the state moves to 3. The call still returns false, so the tap
            // or timer that triggers this does not open the order screen.
            if (timeLeftToComplete.TotalSeconds <= 0)
            {
                AudioBox.PlayAudio("unlockupgrade");
                
                PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, 3);
                GameStateManager.Instance().User.planeState = 3;
                
                this.StartCoroutine(FadeOutUnRepairedPlane());
                UnlockFirstTime();
                return false;
            }
            else if(canClick==true)
            {
                AudioBox.PlayAudio("upgradeunlock");
                GameController.DisplayOnScreenMessage (Localization.Get("Repairing")+" Plane\n" +Localization.Get("Time Left")+": " 
                                                       + MathUtil.ShowProperTimeFormat((int)this.timeLeftToComplete.TotalMinutes) + this.timeLeftToComplete.Seconds + "s", (this).gameObject.transform.position.x,
                                                    this.gameObject.transform.position.y);
                GameController.OpenSkipContainer(this);
            }
            else
            {
                // Not tapped: the timed OnClick is rescheduled for the remaining time.
                this.SetInvokeForUnlocking();
            }
            return false;
        }
        else if (_state == 3)
            return true;
        
        return false;
    }

    /// <summary>
    /// Sets the invoke for unlocking.
    /// </summary>
    public void SetInvokeForUnlocking()
    {
        // Cancelling first leaves at most one pending OnClick; when no time remains, nothing is
        // scheduled.
        this.CancelInvoke("OnClick");
        this.timeNow = GFUtil.GetServerTime();
        this.timeLeftToComplete = timeCompleted - timeNow;
        
        if (timeLeftToComplete.TotalSeconds > 0)
        {
            float remainingTime = (float)timeLeftToComplete.TotalSeconds;
            // The timed call goes through OnClick, so the level-5 check and
            // CheckIfPlaneRepaired(true) decide what happens at completion.
            this.Invoke("OnClick", remainingTime);
        }
    }

    /// <summary>
    /// Fades out un repaired plane.
    /// </summary>
    /// <returns>The out un repaired plane.</returns>
    private IEnumerator FadeOutUnRepairedPlane()
    {
        // Lowers alpha by 0.05 every 0.05 seconds, about 20 steps or one second, then raises it
        // the same way, snapping to 1 once it passes 0.95.
        while(repairedPlaneImage.alpha > 0)
        {
            yield return new WaitForSeconds(0.05f);
            
            repairedPlaneImage.alpha -= 0.05f;

            if(repairedPlaneImage.alpha < 0)
            {
                repairedPlaneImage.spriteName = "machine_plane_1_0";
            }
        }
        
        while(repairedPlaneImage.alpha < 1)
        {
            yield return new WaitForSeconds(0.05f);
            
            repairedPlaneImage.alpha += 0.05f;
            
            if (repairedPlaneImage.alpha > 0.95)
            {
                repairedPlaneImage.alpha = 1;
            }
        }
    }

    public void OnClick()
    {
        PinchController.IsCancelClick = true;
			
        AudioBox.PlayAudio("tap");
        // Below level 5 only a message is shown.
        if (GameStateManager.Instance().User.Level >= 5)
        {
            // This returns false for states 1 and 2, including the call that completes the repair.
            if (!CheckIfPlaneRepaired(true))
            {
                return;
            }
            
            
            this.ShowPlaneOrdersUI();
            planeProduct_DoneIcon.SetActive(false);
            
            // Polling stops while the order screen is open; PlaneOrderClosed starts it again.
            this.CancelInvoke("CheckIfAnyOrderCompleted");
        }
        else
        {
            GameController.DisplayOnScreenMessage("Plane unlocks \n at level " + 5, 
                                                    transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// Shows the plane orders user interface.
    /// </summary>
    private void ShowPlaneOrdersUI()
    {
        // Marking the plane Flying first makes any running order check return early.
        PlaneOrderManager.planeEnumState = PlaneOrderManager.PlaneState.Flying;
        GameObject go = Instantiate(Resources.Load ("Plane/PlaneOrdersPrefab")) as GameObject;
        if(go!=null)
        {
            PlaneOrderView planeOrderView = go.GetComponent<PlaneOrderView>();
            planeOrderView.planeController = this;
            GameObject cam = GameObject.FindWithTag("DialogCamera");
            // The dialog camera is switched on, and the screen is parented under it at unit scale
            // and zero offset.
            cam.GetComponent<Camera>().enabled=true;
            cam.GetComponent<UICamera>().enabled=true;
            go.transform.parent= cam.transform;
            go.transform.localScale= Vector3.one;
            go.transform.localPosition= Vector3.zero;
            planeOrdersUI = go;
        }
    }

    /// <summary>
    /// Unlocks the plane first time.
    /// </summary>
    public void UnlockFirstTime()
    {
        // Loads the orders when the repair first completes, then fades the sprite.
        PlaneOrderManager.getInstance().LoadPlaneOrders();
        this.StartCoroutine(FadeOutUnRepairedPlane());
    }

    /// <summary>
    /// Departs the plane to collect items.
    /// </summary>
    /// <param name="coins">Coins.</param>
    /// <param name="exp">Exp.</param>
    public void DepartPlane(int coins, int exp)
    {
        // The animation climbs for 7 seconds, waits 10 and lands 5 seconds later, and only then
        // sets the plane idle. Polling resumes after 15 seconds but returns early while the state
        // is still Flying.
        planeAnimation.DepartPlaneAnimation(coins, exp);
        
        this.CancelInvoke("CheckIfAnyOrderCompleted");
        this.InvokeRepeating("CheckIfAnyOrderCompleted", 15, 10);
    }

    /// <summary>
    /// Closes the plane orders.
    /// </summary>
    public void PlaneOrderClosed()
    {
        this.CancelInvoke("CheckIfAnyOrderCompleted");
        // After the order screen closes, polling restarts one second later and repeats every 10
        // seconds.
        this.InvokeRepeating("CheckIfAnyOrderCompleted", 1, 10);
    }
    #endregion

    #region Private Method

    /// <summary>
    /// Check the order state.
    /// </summary>
    private void CheckIfAnyOrderCompleted()
    {
        // The icon is hidden first and is shown again only if some order qualifies on this pass.
        planeProduct_DoneIcon.SetActive(false);
        if (PlaneOrderManager.planeEnumState == PlaneOrderManager.PlaneState.Flying)
        {
            return;
        }
        
        List<PlaneOrderModel> orders = PlaneOrderManager.getInstance().GetPlaneOrderList();
        // Only a list of exactly six orders is checked; any other count leaves the icon hidden.
        if (orders != null && orders.Count == 6)
        {
            for (int i = 0; i < 6; i++)
            {
                PlaneOrderModel order = orders[i];
                // Null orders and orders without products are skipped.
                if(order==null || order.products.Count <=0)
                    continue;
                
                //Handling for 0 time remain. A plane sell time is 0
                long timeToDiscard = GFUtil.getRemainingTime(Convert.ToInt64(order.discardTimeSetAt), 
                                                             Convert.ToInt64(order.remainingDiscardTime));
                // Orders whose remaining time from getRemainingTime is still above zero are not
                // considered.
                if (timeToDiscard > 0)
                {
                    continue;
                }
                
                List<PlaneItemModel> items = order.products;
                int count = 0;
                // Counts the products the stash can cover and stops at the first shortfall. For
                // example, needing 2 and 4 with 3 and 1 in stock gives a count of 1 out of 2, so
                // no icon is shown.
                foreach (PlaneItemModel item in items)
                {
                    int quantity = StashManager.getInstance().getItemCount(item.itemName);
                    if (quantity < item.quantityRequired)
                    {
                        break;
                    }
                    
                    count++;
                }
                
                if (count == order.products.Count)
                {
                    this.planeProduct_DoneIcon.SetActive(true);
                }
            }
        }
    }

    public void GetCurrentPlaneState()
    {
        PlayerPrefs.GetInt(PLANE_UNLOCKING_STATE, 1);
    }

    public void SetCurrentPlaneState(int st)
    {
        // Writes only PlayerPrefs; the user model and the local field keep their old values.
        PlayerPrefs.SetInt(PLANE_UNLOCKING_STATE, st);
    }
    #endregion
}
