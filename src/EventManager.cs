/*
 * Runs a repeating timed event for players at level 5 or above, switching the event board between
 * an ongoing and an inactive sprite. The schedule is kept in PlayerPrefs as tick strings. The
 * first check starts a 5 day wait, then an event runs for 3 days, and after it ends the next one
 * is locked for 9 days. Each time an event starts, the live name switches between PlaneDoubleCoins
 * and OfferDoubleCoins. Start polls until the user level is loaded, and AtStart then checks every
 * 10 s. Every query goes through IsEventExists, which also writes the flags that move this cycle
 * forward.
 */
using UnityEngine;
using System;
using System.Text;


public class EventManager:MonoBehaviour
{
    public enum Events
    {
        /// <summary>
        /// Only the names are used, stored through ToString.
        /// </summary>
        PlaneDoubleCoins = 1,
        OfferDoubleCoins = 2,
    };

    #region public variables

    [SerializeField]
    UISprite eventBoard;

    #endregion

    #region private variables

    string currentEventName;
    

    string EVENT_OFF_IMAGE = "event_sign_02@2x"; //inactive event time remaining sprite
    string EVENT_ON_IMAGE = "event_sign_05@2x"; //ongoing event sprite

    /// <summary>
    /// The time keys hold tick counts as strings, since PlayerPrefs stores int, float and string
    /// but not long.
    /// </summary>
    string EVENT_EXPIRY_TIME = "eventRemainingTime"; //time remaining for the event to expire

    string EVENT_COMING_TIME = "eventComingTime";
    string LIVE_EVENT_NAME = "liveEventName"; //current running event
    /// <summary>
    /// 1 while a 9 day lock is set; cleared once the lock time passes, so a new lock can be set
    /// after the next event ends.
    /// </summary>
    string IS_EVENT_LOCKED_TIME_SET = "IsEventLockedTimeSet"; //flag - restrict setting the time again
    /// <summary>
    /// 0 until this cycle's 3 day expiry has been set, so the expiry and the name switch happen
    /// only once per cycle.
    /// </summary>
    string IS_EVENT_EXPIRY_RESET = "IsEventExpiryReset"; //flag - restrict setting the time again

    #endregion

    #region MonoBehaviour Functions

    void Start ()
    {
         ShowEventData();
       
    }

    /// <summary>
    /// Waits until the user level is known, then runs AtStart
    /// </summary>
    void ShowEventData()
    {
          if (GameStateManager.Instance().User.Level <= 0)
          {
              // A level of 0 or below means the user data is not ready yet; retries by name every
              // 3 s.
              Invoke("ShowEventData",3.0f);
              return;
          }
          AtStart();
    }

    public void AtStart()
    {
          if (GameStateManager.Instance().User.Level >= 5)
          {
              currentEventName = GetCurrentEventName();

              //Cancel all invoke repeatings & revoke again
              CancelInvoke("CheckForEvents");
              // The first check runs 10 s from now and then every 10 s; GetCurrentEventName above
              // has already set the board sprite.
              InvokeRepeating("CheckForEvents", 10.0f, 10.0f);
          }


    }
    #endregion

    public string GetActiveEventName()
    {
        if (IsEventExists())
        {
            // Falls back to "NON" if the name key is missing.
            return PlayerPrefs.GetString(LIVE_EVENT_NAME, "NON");
        }
        return string.Empty;
    }

  
    private void CheckForEvents()
    {
        bool isEvent = IsEventExists();

        if (isEvent) ShowEventONImage();
        else
        {
            SetNextEventDisplayTime();
            ShowEventOffImage();
        }
    }

    public void EventBoardClicked()
    {
        if (GameController.GetGameDataController().IsOnFriend)
        {
            // While visiting a friend the board only shows a message.
            GameController.DisplayOnScreenMessage("Event Board", transform.position.x, transform.position.y);
        }
        else if (GameStateManager.Instance().User.Level >= 5)
        {
            AudioBox.PlayAudio("tap");
            ShowEventPrefab();
            Debug.Log("event board clicked");
        }
        else
            GameController.DisplayOnScreenMessage("Event unlocks \n at level " + 5, transform.position.x, transform.position.y);
    }

    public void ShowEventPrefab()
    {
        GameObject eventBoardObj = Instantiate(Resources.Load("LevelUp/EventBoardPrefab")) as GameObject;
        GameObject dialogCam = GameObject.FindWithTag("DialogCamera");

        dialogCam.GetComponent<Camera>().enabled = true;
        dialogCam.GetComponent<UICamera>().enabled = true;

        // The board is placed under the dialog camera, which is enabled first, at unit scale on
        // the camera's origin.
        eventBoardObj.transform.parent = dialogCam.transform;
        eventBoardObj.transform.localScale = Vector3.one;
        eventBoardObj.transform.localPosition = Vector3.zero;
    }

    void SetNextEventDisplayTime()
    {
        int isEventSet = PlayerPrefs.GetInt(IS_EVENT_LOCKED_TIME_SET, 0);
        // Sets the next lock only once after an event ends; the flag stays 1 until
        // IsEventComingAfterDays sees the lock pass.
        if (isEventSet == 0)
        {
            PlayerPrefs.SetInt(IS_EVENT_LOCKED_TIME_SET, 1);
            PlayerPrefs.SetInt(IS_EVENT_EXPIRY_RESET, 0);
            LockEventForDays(9); //display next event after this
        }
    }

    public string GetCurrentEventName()
    {
        bool isEvent = IsEventExists();
        if (isEvent)
        {
            ShowEventONImage();
            return PlayerPrefs.GetString(LIVE_EVENT_NAME);
        }
        else
        {
            SetNextEventDisplayTime();
            ShowEventOffImage();
            return string.Empty;
        }

    }

    #region Event Display related functions

    void ShowEventONImage()
    {
        eventBoard.spriteName = EVENT_ON_IMAGE;
        UIButton btn = eventBoard.gameObject.GetComponent<UIButton>();
        btn.hoverSprite = EVENT_ON_IMAGE;
        btn.normalSprite = EVENT_ON_IMAGE;
        btn.disabledSprite = EVENT_ON_IMAGE;
        btn.pressedSprite = EVENT_ON_IMAGE;

    }

    void ShowEventOffImage()
    {
        eventBoard.spriteName = EVENT_OFF_IMAGE;
        UIButton btn = eventBoard.gameObject.GetComponent<UIButton>();
        btn.hoverSprite = EVENT_OFF_IMAGE;
        btn.normalSprite = EVENT_OFF_IMAGE;
        btn.disabledSprite = EVENT_OFF_IMAGE;
        btn.pressedSprite = EVENT_OFF_IMAGE;
    }

    void DisplayEventFirstTime()
    {
        // True only on the very first check, when neither time key exists; the first event then
        // comes 5 days later.
        if (!PlayerPrefs.HasKey(EVENT_EXPIRY_TIME)
        && !PlayerPrefs.HasKey(EVENT_COMING_TIME))
        {
            PlayerPrefs.SetInt(IS_EVENT_LOCKED_TIME_SET, 1);
            PlayerPrefs.SetInt(IS_EVENT_EXPIRY_RESET, 0);
            LockEventForDays(5); //1st time display event this long                
        }
    }

    void SetCurrentLiveEvent()
    {
        string setCurrentEvent = PlayerPrefs.GetString(LIVE_EVENT_NAME, string.Empty);
        if (!setCurrentEvent.Equals(string.Empty))
        {
            // Switches the event: Offer becomes Plane and Plane becomes Offer; any other stored
            // string is left unchanged.
            switch (setCurrentEvent)
            {
                case "OfferDoubleCoins":
                    {
                        PlayerPrefs.SetString(LIVE_EVENT_NAME, EventManager.Events.PlaneDoubleCoins.ToString());
                        currentEventName = EventManager.Events.PlaneDoubleCoins.ToString();
                        break;
                    }
                case "PlaneDoubleCoins":
                    {
                        PlayerPrefs.SetString(LIVE_EVENT_NAME, EventManager.Events.OfferDoubleCoins.ToString());
                        currentEventName = EventManager.Events.OfferDoubleCoins.ToString();
                        break;
                    }
            }
        }
        else
        {
            // With no stored name, the first event is PlaneDoubleCoins.
            PlayerPrefs.SetString(LIVE_EVENT_NAME, EventManager.Events.PlaneDoubleCoins.ToString());
            currentEventName = EventManager.Events.PlaneDoubleCoins.ToString();
        }
    }

    void LockEventForDays(int days)
    {
        // Stores the time the next event may start, days after the value GFUtil.GetServerTime
        // returns.
        long tick = GFUtil.GetServerTime().AddDays(days).Ticks;
        PlayerPrefs.SetString(EVENT_COMING_TIME, Convert.ToString(tick));
    }

    void UnlockEventForDays(int days)
    {
        long tick = GFUtil.GetServerTime().AddDays(days).Ticks;
        PlayerPrefs.SetString(EVENT_EXPIRY_TIME, Convert.ToString(tick));
    }

    bool IsEventExists()
    {
        DisplayEventFirstTime();
        if (IsEventComingAfterDays())
        {
            long currentTimeInTicks = GFUtil.GetServerTime().Ticks;
            long expiryTime = GetSavedTime();
            // Example: the lock passes on day 5 and the expiry is set to day 8; a check on day 6
            // returns true, a check on day 8 or later returns false.
            if (currentTimeInTicks < expiryTime)
            {
                return true;
            }
        }
        return false;
    }

    public long GetSavedTime()
    {
        long time = 0;
        // A missing expiry gives 0, which no current tick count is below, so there is no event.
        if (PlayerPrefs.HasKey(EVENT_EXPIRY_TIME))
        {
            time = Convert.ToInt64(PlayerPrefs.GetString(EVENT_EXPIRY_TIME));
        }
        else
        {
            time = 0;
        }
        return time;
    }

    bool IsEventComingAfterDays()
    {
        long currentTimeInTicks = GFUtil.GetServerTime().Ticks;
        long sinceTimeInTicks = GetEventLockedTime();
        // Once the lock passes, the lock flag is cleared on each check, and only the first such
        // check sets a 3 day expiry and switches the event name.
        if (currentTimeInTicks > sinceTimeInTicks)
        {
            PlayerPrefs.SetInt(IS_EVENT_LOCKED_TIME_SET, 0);
            ResetExpiryTime();
            return true;
        }
        return false;
    }

    void ResetExpiryTime()
    {
        int isResetExpiryTime = PlayerPrefs.GetInt(IS_EVENT_EXPIRY_RESET, 0);
        if (isResetExpiryTime == 0)
        {
            PlayerPrefs.SetInt(IS_EVENT_EXPIRY_RESET, 1);
            UnlockEventForDays(3); //display event this long
            SetCurrentLiveEvent();
        }
    }


    public long GetEventLockedTime()
    {
        long time = 0;
        // A missing lock time gives 0, which counts as already passed.
        if (PlayerPrefs.HasKey(EVENT_COMING_TIME))
        {
            time = Convert.ToInt64(PlayerPrefs.GetString(EVENT_COMING_TIME));
        }
        else
        {
            time = 0;
        }
        return time;
    }

    #endregion
}
