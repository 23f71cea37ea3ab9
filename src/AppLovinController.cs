/*
 * Drives AppLovin ads from one MonoBehaviour. It initializes the SDK, runs a banner show/hide
 * coroutine whose behaviour is picked by showBannerType, decides on GameLoaded whether this play
 * session gets an interstitial, and tracks rewarded-video preload state. Global notifications and
 * the static wrapper methods are the entry points; the wrappers reach the component through
 * Instance, so they need Awake to have run first. Ad event strings update isBannerShown,
 * RewardedLoadingState and the diamond reward, and pause or resume the game. A shared
 * StringBuilder collects log and event lines for the on-screen test console.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Globalization;

#region AppLovinController
public class AppLovinController : MonoBehaviour
{
    #region HowToShow
    public enum ShowBannerTypeId
    {
        Never,
        OnceAndHide,
        OnceAndAlways,
        AutoShow,
    }
    #endregion

    #region RewardedLoadingState
    public enum LoadingStateId
    {
        NotPreloaded,
        Preloading,
        Preloaded,
    }
    /// <summary>
    /// Set to Preloading by PreloadRewarded and to Preloaded by the LOADEDREWARDED event. It goes
    /// back to NotPreloaded only when a LOADFAILED arrives while the state is Preloading.
    /// </summary>
    public LoadingStateId RewardedLoadingState;
    #endregion
    
    /// <summary>
    /// Size limit for textConsole; Log halves the buffer once its length reaches this value.
    /// </summary>
    private const int maxBufferCapacity = 10240;

    #region Public vars
    public bool UseForAllLevels = true;
    public float ShowBannerPeriod = 20.0f;
    public float HideBannerPeriod = 40.0f;
    public bool IsCompatible = true;
    public bool isDebug = false;
    /// <summary>
    /// Reads Instance, so before Awake assigns it the getter logs an error and this property
    /// returns false.
    /// </summary>
    public static bool IsDebug
    {
        get
        {
            if (Instance == null)
            { return false; }
            return Instance.isDebug;
        }
    }
    #endregion

    private static AppLovinController _instance;
    public static AppLovinController Instance
    {
        get {
            if (_instance == null)
            {
                Debug.LogError("Too early getting Instance for AppLovinController");
            }
            return _instance; }
    }

    /// <summary>
    /// Session gaps between interstitials; OnGameLoaded turns them into running totals within one
    /// cycle of their sum.
    /// </summary>
    public int[] Sequence = new int[] { 14, 7, 21, 14, 14, 7, 7 };

    /// <summary>
    /// -1 means GameController.playsession is used; any other value replaces the real session
    /// number.
    /// </summary>
    public int testPlaySessionNumber = -1;
    /// <summary>
    /// Static, so the log text is shared by every instance and survives scene loads.
    /// </summary>
    private static StringBuilder textConsole = new StringBuilder(maxBufferCapacity);
    public ShowBannerTypeId showBannerType;
    
    #region Activity lifecycle
    /// <summary>
    /// Only the first instance registers itself and subscribes to notifications; a later copy
    /// leaves _instance unchanged and does not subscribe.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            GlobalNotifier.NotificationEvent += OnGlobalNotification;

            if (UseForAllLevels)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }

    private void OnGlobalNotification(GlobalNotifier.NotificationId id)
    {
        Log("AppLovinController: Got notification" + id.ToString() );
        switch(id)
        {
            case GlobalNotifier.NotificationId.GameLoaded:
                OnGameLoaded();
                break;

            case GlobalNotifier.NotificationId.DoShowRewardedVideo:
                ShowRewarded();
                break;

            case GlobalNotifier.NotificationId.ToggleApplovinTestConsole:
                ToggleApplovinTestConsole();
                break;
        }
    }

    /// <summary>
    /// Turns debug logging on for good and toggles the AppLovinTest component. A newly added
    /// component is disabled first so that the toggle below enables it, and setting isDebug
    /// beforehand keeps that component's Start from destroying it.
    /// </summary>
    private void ToggleApplovinTestConsole()
    {
        isDebug = true;
        var testController = this.gameObject.GetComponent<AppLovinTestNs.AppLovinTest>();
        if (testController == null)
        {
            testController =  this.gameObject.AddComponent<AppLovinTestNs.AppLovinTest>();
            testController.enabled = false;
        }
        testController.enabled = !testController.enabled;
    }
    
    /// <summary>
    /// Removing a handler that was never added, as on a non-first instance, leaves the event
    /// unchanged.
    /// </summary>
    void OnDestroy()
    {
        GlobalNotifier.NotificationEvent -= OnGlobalNotification;
    }

    // Use this for initialization
    void Start()
    {
        // With IsCompatible false no SDK call is made anywhere, and ShowAd marks the banner shown
        // itself.
        if (IsCompatible)
        {
            AppLovin.SetUnityAdListener(gameObject.name);
            AppLovin.InitializeSdk();
        }

        // setup ad
        StartCoroutine(ShowBannerCoroutine());

        if (UseForAllLevels && _instance == this) { DontDestroyOnLoad(gameObject); }
    }
    #endregion

    /// <summary>
    /// Runs one banner schedule for the current showBannerType. Each StartCoroutine call starts a
    /// separate run; earlier runs are not stopped and keep their own waits.
    /// </summary>
    private IEnumerator ShowBannerCoroutine()
    {
        Log("Started ShowBannerCoroutine for " + showBannerType);
        switch (showBannerType)
        {
            case ShowBannerTypeId.Never:
                HideAd();
                yield break;

            case ShowBannerTypeId.OnceAndAlways:
                Log ("new WaitForSeconds(" + HideBannerPeriod + ")");
                yield return new WaitForSeconds(HideBannerPeriod);
                this.ShowAd();
                yield break;

            // Always ends with the banner hidden after one ShowBannerPeriod visible, then sets the
            // mode to Never so later checks see the schedule as finished.
            case ShowBannerTypeId.OnceAndHide:
                if (isBannerShown)
                {
                    HideAd();
                    yield return new WaitForSeconds(HideBannerPeriod);
                    ShowAd();
                    yield return new WaitForSeconds(ShowBannerPeriod);
                    HideAd();
                }
                else
                {
                    ShowAd();
                    yield return new WaitForSeconds(ShowBannerPeriod);
                    HideAd();
                }
                this.showBannerType = ShowBannerTypeId.Never;
                yield break;

            // Alternates while the mode stays AutoShow; switching to another mode ends the loop
            // only after the current wait. In compatible mode isBannerShown becomes true only on
            // the DISPLAYEDBANNER event, so until then each pass waits HideBannerPeriod and calls
            // ShowAd again.
            case ShowBannerTypeId.AutoShow:
                while (showBannerType == AppLovinController.ShowBannerTypeId.AutoShow)
                {
                    if (!isBannerShown)
                    {
                        Log ("HideBannerPeriod:" + HideBannerPeriod);
                        yield return new WaitForSeconds(HideBannerPeriod);
                        // StopAndClearAd can set Never during the wait; this check keeps the
                        // banner from coming back.
                        if (showBannerType != AppLovinController.ShowBannerTypeId.Never)
                        {
                            ShowAd();
                        }
                    }
                    else
                    {
                        Log ("ShowBannerPeriod:" + HideBannerPeriod);
                        yield return new WaitForSeconds(ShowBannerPeriod);
                        HideAd();
                    }
                }
                Log ("Autoshow is Finished");
                this.showBannerType = ShowBannerTypeId.Never;
                yield break;

            default:
                if (isBannerShown)
                {
                    yield return new WaitForSeconds(ShowBannerPeriod);
                }
                yield break;
        }
    }
    
    /// <summary>
    /// Example with the default Sequence: running totals are 14, 21, 42, 56, 70, 77, 84, so the
    /// cycle is 84. Session 98 gives 98 % 84 = 14, a match, so the interstitial shows. Session 84
    /// gives 0, which matches no total while all entries are positive. A negative session gives a
    /// negative remainder and never matches.
    /// </summary>
    public void OnGameLoaded()
    {
        Log ("Found that game is loaded!!!");
        var seqCount = Sequence.Length;
        if (seqCount < 1)
        {
            return;
        }
        var sum = new int[seqCount];
        sum[0] = Sequence[0];
        for (var i = 1; i < seqCount; i++)
        {
            sum[i] = sum[i - 1] + Sequence[i];
        }

        // 1. detect session, if it in arrays - show intersticial.

        var sessionCount = testPlaySessionNumber;
        if (testPlaySessionNumber == -1)
        {
            sessionCount = GameController.playsession;
        }
        var mustShow = false;
        // A total of zero makes this modulo throw DivideByZeroException.
        var mod = sessionCount % sum[seqCount - 1];
        for (var i = 0; i < seqCount; i++)
        {
            mustShow = (sum[i] == mod);
            if (mustShow)
            {
                break;
            }
        }

        // A rewarded preload is requested on every game load with a non-empty Sequence, before any
        // interstitial.
        PreloadRewarded();
        if (mustShow)
        {
            Debug.Log ("Must show ad video: session #" + sessionCount);
            Log ("Must show ad video: session #" + sessionCount);
            ShowInterstitial();
        }
    }

    public bool isBannerShown = false;
    public int FreeDiamonds = 0;
    /// <summary>
    /// Handles ad event names; in the else-if chain only the first matching branch runs. Event
    /// lines go into textConsole directly, without the IsDebug check or trimming that Log applies.
    /// </summary>
    private void onAppLovinEventReceived(string eventName)
    {
        textConsole.AppendLine("event:'" + eventName + "'");

        if (eventName.Equals("DISPLAYEDBANNER"))
        {
                Log("GOT DISPLAYEDBANNER");
                isBannerShown = true;
        }
        else if (eventName.Equals("LOADEDREWARDED"))
        {
                Log("GOT LOADEDREWARDED");
                RewardedLoadingState = LoadingStateId.Preloaded;
        }
        else if (RewardedLoadingState == LoadingStateId.Preloading && eventName.Equals("LOADFAILED"))
        {
            // In any state other than Preloading, a LOADFAILED leaves RewardedLoadingState
            // unchanged.
            Log("Preloading was failed");
            RewardedLoadingState = LoadingStateId.NotPreloaded;
        }
        else if (eventName.Equals("VIDEOBEGAN"))
        {
            this.PauseGame(true);
        }
        else if (eventName.Equals("HIDDENINTER") || 
            eventName.Equals ("HIDDENBANNER") || 
            eventName.Equals ("VIDEOSTOPPED"))
        {
            this.PauseGame(false);
        }

        else if (eventName.Contains ("REWARDAPPROVEDINFO"))
        {
            Log("GOT REWARDAPPROVEDINFO");
            // The expected form is name|amount|currency, and the amount is parsed with invariant
            // culture. For example, "2.6" reads as 2.6 on any locale and rounds to 3 diamonds.
            // Fewer than three parts throws IndexOutOfRangeException.
            var dataParts = eventName.Split(new char[]{'|'});
            var amount = float.Parse(dataParts[1], CultureInfo.InvariantCulture);
            Log ("Amount:" + amount);
            var currency = dataParts[2];
            Log ("Currency:" + currency);
            var round = Mathf.RoundToInt(amount);
            FreeDiamonds += round;
            GameController.AddData("diamonds", round);
            GlobalNotifier.Notify(GlobalNotifier.NotificationId.RewardedVideoShown);
            // Starts the next rewarded preload as soon as a reward is granted.
            AppLovinController.PreloadRewarded();
        }
    }
    #region Game interface methods
    void PauseGame (bool isPaused)
    {
        if (isPaused)
        {
            Log ("Pause game");
            GlobalNotifier.Notify(GlobalNotifier.NotificationId.DoPauseGame);
        }
        else
        {
            Log ("Restore game");
            GlobalNotifier.Notify(GlobalNotifier.NotificationId.DoResumeGame);
        }

    }
    #endregion

    #region Public methods
    /// <summary>
    /// Does nothing unless IsDebug is true. Once the length reaches maxBufferCapacity the oldest
    /// half is cut: at 10300 characters the first 5150 are removed, then the new line is appended.
    /// </summary>
    public static void Log(string str)
    {
        if (!IsDebug)
        {
            return;
        }
        if (textConsole.Length > maxBufferCapacity - 1)
        {
            textConsole.Remove(0, textConsole.Length / 2);
        }
        textConsole.AppendLine("log:'" + str + "'");
    }

    public static string LogBuffer { get { return textConsole.ToString(); } }
    public static void ClearLogBuffer()
    {
        textConsole.Remove(0, textConsole.Length);
    }
    
    // show interstitial ad - if one is preloaded, it will display..otherwise it will try to preload one
    public static void ShowInterstitial()
    {
        Log ("Log ShowInterstitial");
        if (Instance.IsCompatible)
        {
            AppLovin.ShowInterstitial();
        }
    }

    public static void PreloadRewarded()
    {
        // The state is set before the SDK call, so it reads Preloading even when IsCompatible is
        // false and no load is requested.
        Instance.RewardedLoadingState = AppLovinController.LoadingStateId.Preloading;
        Log ("Preloading rewarded");

        if (Instance.IsCompatible)
        {
            AppLovin.LoadRewardedInterstitial();
        }
    }

    /// <summary>
    /// Both branches call the SDK; RewardedLoadingState only changes which line is logged.
    /// </summary>
    public static void ShowRewarded()
    {
        if (Instance.RewardedLoadingState == LoadingStateId.Preloaded)
        {
            Log("cShow rewarded");
            if (Instance.IsCompatible)
            {
                AppLovin.ShowRewardedInterstitial();
            }
        }
        else
        {
            Log ("can't show - not preloaded, but try anyway show rewarded");
            if (Instance.IsCompatible)
            {
                AppLovin.ShowRewardedInterstitial();
            }
        }
    }

	public static void ActivateAd(ShowBannerTypeId howToShow)
	{
		Instance.activateAd (howToShow);
	}

	/// <summary>
	/// Runs the OnceAndAlways schedule, which waits HideBannerPeriod and then shows the banner.
	/// </summary>
	private void activateAd(ShowBannerTypeId howToShow)
	{
		showBannerType = ShowBannerTypeId.OnceAndAlways;
		StartCoroutine(ShowBannerCoroutine());
	}

    // hide ad
    public static void StopAndClearAd()
    {
        Log ("STOP AND CLEAR ad");
        // Setting Never first ends any running AutoShow loop and stops its pending wait from
        // showing the banner again.
        Instance.showBannerType = AppLovinController.ShowBannerTypeId.Never;
        Instance.HideAd();
    }

    public static void StartAutoShowAd()
    {
        Instance.startAutoShowAd();
    }

    private void startAutoShowAd()
    {
        Log ("Start autoshow ad");
        showBannerType = ShowBannerTypeId.AutoShow;
        StartCoroutine(ShowBannerCoroutine());
    }

    public static void StartOnceAndHide()
    {
        Instance.startOnceAndHide();
    }

    private void startOnceAndHide()
    {
        Log ("Start once and hide ad");
        showBannerType = ShowBannerTypeId.OnceAndHide;
        StartCoroutine(ShowBannerCoroutine());
    }
    // show/hide ad function
    void ShowAd()
    {
        Log ("SHOW ad, " + showBannerType);

        if (IsCompatible)
        {
            AppLovin.ShowAd(-50000, -50000);
        }
        else
        {
            isBannerShown = true;
        }
    }

    /// <summary>
    /// isBannerShown is cleared here in both modes, whereas ShowAd sets it only when IsCompatible
    /// is false.
    /// </summary>
    void HideAd()
    {
        Log ("HIDE ad, " + showBannerType);

        if (IsCompatible)
        {
            AppLovin.HideAd();
        }
        isBannerShown = false;
    }

    #endregion

}
#endregion // AppLovinController
