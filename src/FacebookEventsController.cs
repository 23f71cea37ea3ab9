/// <summary>
/// Facebook events controller.
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class FacebookEventsController : MonoBehaviour {
   /// <summary>
   /// Awake sets this to the most recent instance, and callers reach the event methods through it.
   /// </summary>
   public static FacebookEventsController Instance;
	// Use this for initialization
	void Awake () 
    {
        Instance = this;
        // Sends the app version to FacebookCombo 3 seconds after Awake, through Invoke by method
        // name.
        this.Invoke("PostEventDataOnFacebook", 3.0f);
	}

    void CheckStashState()
    {
        // Sets the IsInvetoryChecked preference to 1 the first time it runs; later runs change
        // nothing.
        if (PlayerPrefs.GetInt("IsInvetoryChecked", 0) == 0)
        {
            PlayerPrefs.SetInt("IsInvetoryChecked", 1);

        }

    }
    void PostEventDataOnFacebook()
    {
        FacebookCombo.setAppVersion(_SysNs.WatchDogStatics.VersionMarker);
    }
	
    /// <summary>
    /// Logs AchievedLevel_New with the level. Calls marked isfromStart log only once across
    /// sessions, because the IsLevelPostedOnce preference blocks every later start call, while
    /// ordinary level-ups always log. Each call also schedules CheckStashState 5 seconds later.
    /// </summary>
    public void PostLevelUpEvent(int level , bool isfromStart = false)
    {
        Invoke("CheckStashState", 5.0f);
        if (isfromStart)
        {
            if (PlayerPrefs.GetInt("IsLevelPostedOnce", 0) == 1)
            {
                return;
            }
            PlayerPrefs.SetInt("IsLevelPostedOnce", 1);
        }
        Dictionary<string, object> eventDictionary;
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "Level", level}
        };
        eventDictionary = parameters;
        FacebookCombo.logEvent("AchievedLevel_New",eventDictionary);
    }

    /// <summary>
    /// Logs TutorialState with IsFinished 0 at the start of the tutorial and 1 otherwise.
    /// </summary>
    public void PostTutorialEvent(bool isStart)
    {
        Dictionary<string, object> eventDictionary;
        if (isStart)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>() 
            {
            { "IsFinished", 0}
            };
            eventDictionary = parameters;
            FacebookCombo.logEvent("TutorialState", eventDictionary);
        }
        else
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>() 
            {
            { "IsFinished", 1}
            };
            eventDictionary = parameters;
            FacebookCombo.logEvent("TutorialState", eventDictionary);
        }
    }

    /// <summary>
    /// Logs the number of diamonds bought under Diamonds_Purchased.
    /// </summary>
    public void PostDiamondsPurchasedEvent(int val)
    {
        Dictionary<string, object> eventDictionary;
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "Quantity", val}
        };
        eventDictionary = parameters;
        FacebookCombo.logEvent("Diamonds_Purchased", eventDictionary);
    }

    /// <summary>
    /// Logs the number of diamonds spent under Diamonds_Spend.
    /// </summary>
    public void PostDiamondsSpendEvent(int val)
    {
        Dictionary<string, object> eventDictionary;
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "Quantity", val}
        };
        eventDictionary = parameters;
        FacebookCombo.logEvent("Diamonds_Spend", eventDictionary);
    }
}
