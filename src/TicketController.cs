/*
 * Shows a reward ticket once a stored completion time has passed and hides it for 6 hours after it
 * is used. Every frame, Update compares server time with the static timeCompleted to toggle the
 * ticket and mirrors the getXP flag from PlayerPrefs. When the itsOn pref is 1, Update requests
 * the rewarded video, grants XP if not yet granted, hides the ticket and saves. HideTicket resets
 * the flag and pushes timeCompleted ahead; SaveTileData and LoadTileData persist the times as
 * separate PlayerPrefs integers.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Tile")]
public class TicketController : MonoBehaviour
{
	public bool testUp;

	public DateTime testTime;

	public DateTime timeNow;

	public DateTime timePlanted;

	/// <summary>
	/// Static so that HideTicket and the notification handler can move it without an instance;
	/// SaveTileData persists it.
	/// </summary>
	public static DateTime timeCompleted;

	private int totalSecondsToComplete;

	public TimeSpan timeLeftToComplete;

	private int saveTimer;

	public GameObject ticket;

	public int diamonds;

	public int xp;

	private int currenttimeF1;

	private static TicketController _instance;

	/// <summary>
	/// Hours the ticket stays hidden after HideTicket.
	/// </summary>
	private int DefaultTimeToHide = 6;

    /// <summary>
    /// Whether the XP reward has been granted in the current cycle; Update overwrites it each frame
    /// from the getXP pref.
    /// </summary>
    public static bool getXP = false;

	private void Start()
	{
        int numb;
		numb = PlayerPrefs.GetInt("getXP");
		this.LoadTileData();
	}

	private void Awake()
	{
        // Set in Awake so that the static HideTicket can reach DefaultTimeToHide before any Start
        // runs.
        TicketController._instance = this;
		GlobalNotifier.NotificationEvent += this.OnGlobalNotification;
	}

	private void OnGlobalNotification(GlobalNotifier.NotificationId id)
	{
		if (id == GlobalNotifier.NotificationId.RewardedVideoShown)
		{
			TicketController.HideTicket();
		}
        else if (id == GlobalNotifier.NotificationId.DoResetTimeToCompleteTicket)
        {
            // This reset shortens the wait to 1 hour instead of the 6 hours used by HideTicket.
            TicketController.timeCompleted = GFUtil.GetServerTime().AddHours(1.0);
        }
	}

	private void Update()
	{
		// timePlanted is overwritten with the current server time every frame, so that is what
		// SaveTileData stores.
		this.timePlanted = GFUtil.GetServerTime();
		TimeSpan timeLeft = TicketController.timeCompleted - this.timePlanted;
		// Clamps the result to at least zero. With completion at 10:00:00 and now 09:59:30, the
		// result is 30 and the ticket stays hidden; at 10:00:05, -5 is clamped to 0 and the ticket
		// shows.
		this.totalSecondsToComplete = Mathf.Clamp((int)timeLeft.TotalSeconds, 0, (int)timeLeft.TotalSeconds);
		if (this.totalSecondsToComplete <= 0)
		{
			this.ticket.SetActive(true);
		}
		else
		{
			this.ticket.SetActive(false);
		}

        if (PlayerPrefs.GetInt("getXP") == 1)
        {
            TicketController.getXP = true;
        }
        else 
        {
            TicketController.getXP = false;
        }

		// The itsOn pref is a one-shot trigger; it is set back to 0 below, so this block runs in a
		// single frame.
		if (PlayerPrefs.GetInt("itsOn") == 1)
		{
			// StartCoroutine runs showPopup up to its first yield at once, so it reads getXP
			// before the grant below sets it; a first grant therefore waits 2 seconds before
			// asking for the video.
			base.StartCoroutine(this.showPopup());

            if (!TicketController.getXP)
            {
				TicketController.getXP = true;
				PlayerPrefs.SetInt("getXP", 1);
				// Grants xp experience once and flies an XP icon up from the ticket.
				GameController.AddData("exp", this.xp);
				GameController.MoveOnScreenIcon(this.ticket.transform.position, new Vector2(0f, 1.5f), 4f, 0f, "icon_exp", "+" + this.xp + " XP", null);
			}
            
			PlayerPrefs.SetInt("itsOn", 0);
            // HideTicket clears getXP and its pref again and moves timeCompleted 6 hours ahead;
            // SaveTileData then persists that new time.
            HideTicket();
            SaveTileData();

		}

	}

	private IEnumerator showPopup()
	{
		if (!TicketController.getXP)
		{
			yield return new WaitForSeconds(2f);
		}
        else
        {
            yield return new WaitForSeconds(0f);
        }
        GlobalNotifier.Notify(GlobalNotifier.NotificationId.DoShowRewardedVideo);
		yield break;
	}

	private void CheckForAvailableTicket()
	{
		if (AppLovinController.Instance.IsCompatible)
		{
			if (AppLovinController.Instance.RewardedLoadingState == AppLovinController.LoadingStateId.Preloaded)
			{
				this.ticket.SetActive(true);
			}
			else
			{
				AppLovin.LoadRewardedInterstitial();
				this.ticket.SetActive(false);
			}
		}
	}

	public static void HideTicket()
	{
		TicketController.getXP = false;
		PlayerPrefs.SetInt("getXP", 0);
		// Example: a server time of 12:00 gives a timeCompleted of 18:00.
		TicketController.timeCompleted = GFUtil.GetServerTime().AddHours((double)TicketController.Instance.DefaultTimeToHide).AddMinutes(0.0);
    }

	public static TicketController Instance
	{
		get
		{
			return TicketController._instance;
		}
	}

	public void SaveTileData()
	{
		// Each date part goes to its own int key, and LoadTileData rebuilds the DateTimes from
		// them.
		PlayerPrefs.SetInt("Ticket_timePlanted_year", this.timePlanted.Year);
		PlayerPrefs.SetInt("Ticket_timePlanted_month", this.timePlanted.Month);
		PlayerPrefs.SetInt("Ticket_timePlanted_day", this.timePlanted.Day);
		PlayerPrefs.SetInt("Ticket_timePlanted_hour", this.timePlanted.Hour);
		PlayerPrefs.SetInt("Ticket_timePlanted_minute", this.timePlanted.Minute);
		PlayerPrefs.SetInt("Ticket_timePlanted_second", this.timePlanted.Second);
		PlayerPrefs.SetInt("Ticket_timeCompleted_year", TicketController.timeCompleted.Year);
		PlayerPrefs.SetInt("Ticket_timeCompleted_month", TicketController.timeCompleted.Month);
		PlayerPrefs.SetInt("Ticket_timeCompleted_day", TicketController.timeCompleted.Day);
		PlayerPrefs.SetInt("Ticket_timeCompleted_hour", TicketController.timeCompleted.Hour);
		PlayerPrefs.SetInt("Ticket_timeCompleted_minute", TicketController.timeCompleted.Minute);
		PlayerPrefs.SetInt("Ticket_timeCompleted_second", TicketController.timeCompleted.Second);
		PlayerPrefs.SetInt("Ticket_totalSecondsToComplete", this.totalSecondsToComplete);
        if (!TicketController.getXP)
        {
            PlayerPrefs.SetInt("Ticket_getXP", 0);
        }
        else {
            PlayerPrefs.SetInt("Ticket_getXP", 1);
        }

	}

    public void LoadTileData()
    {
        DateTime dateTime = DateTime.Today;
        int plantedYear = PlayerPrefs.GetInt("Ticket_timePlanted_year");
        // Missing keys read as 0. A year older than last year becomes the current year, and a zero
        // month or day becomes today's, while hour, minute and second stay 0. On a first run, both
        // times become today at midnight, which is normally already past, so Update shows the
        // ticket.
        plantedYear = ((plantedYear >= dateTime.Year - 1) ? plantedYear : dateTime.Year);
        int plantedMonth = PlayerPrefs.GetInt("Ticket_timePlanted_month");
        plantedMonth = ((plantedMonth >= 1) ? plantedMonth : dateTime.Month);
        int day = PlayerPrefs.GetInt("Ticket_timePlanted_day");
        day = ((day >= 1) ? day : dateTime.Day);
        int hour = PlayerPrefs.GetInt("Ticket_timePlanted_hour");
        int minute = PlayerPrefs.GetInt("Ticket_timePlanted_minute");
        int second = PlayerPrefs.GetInt("Ticket_timePlanted_second");
        this.timePlanted = new DateTime(plantedYear, plantedMonth, day, hour, minute, second);
        int completedYear = PlayerPrefs.GetInt("Ticket_timeCompleted_year");
        // Missing completed parts fall back to the planted parts, not to today's date.
        completedYear = ((completedYear >= dateTime.Year - 1) ? completedYear : plantedYear);
        int completedMonth = PlayerPrefs.GetInt("Ticket_timeCompleted_month");
        completedMonth = ((completedMonth >= 1) ? completedMonth : plantedMonth);
        int completedDay = PlayerPrefs.GetInt("Ticket_timeCompleted_day");
        completedDay = ((completedDay >= 1) ? completedDay : day);
        int hour2 = PlayerPrefs.GetInt("Ticket_timeCompleted_hour");
        int minute2 = PlayerPrefs.GetInt("Ticket_timeCompleted_minute");
        int second2 = PlayerPrefs.GetInt("Ticket_timeCompleted_second");
        TicketController.timeCompleted = new DateTime(completedYear, completedMonth, completedDay, hour2, minute2, second2);
        // Update recomputes this value every frame.
        this.totalSecondsToComplete = PlayerPrefs.GetInt("Ticket_totalSecondsToComplete");
    }
}
