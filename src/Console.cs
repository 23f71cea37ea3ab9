/*
 * Draws an in-game debug window with Unity's immediate-mode GUI. Update flips show when toggleKey
 * is pressed, and OnGUI then builds the window each frame. Inside it, ConsoleWindow lays out a
 * fixed main column next to a second column chosen by the static ConsoleMode. Button sizes are
 * fractions of the screen set by btnRateWidth and btnRateHeight, recomputed on every draw. The
 * second-column panels change game state, logging, crash reporting and test options through other
 * game classes.
 */
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/Debug Tools/In game debug")]
public class Console : MonoBehaviour
{
    /// <summary>
    /// Read on each OnGUI. Other code also flips it, such as ConsoleToggleNgui.
    /// </summary>
    public bool show = false;
    public KeyCode toggleKey = KeyCode.BackQuote;

    private GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
    
    private const float leftright_margin = 20;
    private Rect windowRect;
    /// <summary>
    /// These are fractions of Screen.width and Screen.height. At 1920x1080 the defaults give
    /// buttons of about 346 by 162 pixels, and the window is the same width.
    /// </summary>
    public float btnRateWidth = 0.18f;
    public float btnRateHeight = 0.15f;
    private float btnWidth;
    private float btnHeight;
    private bool showSelectModeButton;

    public void Update()
    {
        if (Input.GetKeyDown(toggleKey))
            show = !show;
    }

    public void OnGUI()
    {
        if (!show)   return;

        // The window is rebuilt each frame from the screen size. It sits 20 pixels in from the
        // left and top and is 40 pixels shorter than the screen, leaving 20 free below.
        // GUILayout.Window uses 123456 as the id to track it.
        windowRect = new Rect(leftright_margin, 20, btnRateWidth * Screen.width, (Screen.height / 1) - 40);
        windowRect = GUILayout.Window(123456, windowRect, ConsoleWindow, "Briberia Ixsazo: CNSL debug (Ganja Farm)");
    }

    // ===================================  DEBUG WINDOW SIDE COLUMN =============================================    
    private void OnGUI_ManageConsole()
    {
        // Column for the log window. The first button's label follows whether the log window is
        // shown.
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));
        if (GUILayout.Button((_SysNs._LOG.IsLogWindowShown ? "Hide" : "Show") + "\nCon", GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            _SysNs._LOG.ToggleLogWindow();
        }

        if (GUILayout.Button(clearLabel, GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            _SysNs._LOG.ClearLog();
        }

        GUILayout.EndVertical();
    }

    private void OnGUI_HackGame()
    {
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));
        // Adds 2,000,000 coins and 1000 diamonds through arithMatic.add. The Diamonds button below
        // adds the same coins but 10000 diamonds.
        if (GUILayout.Button(( "Rich $$$"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            int amount = 1000;
            GameStateManager.Instance().User.setCoins(2000000, arithMatic.add);
            GameStateManager.Instance().User.setDiamonds(amount, arithMatic.add);
        }

        if (GUILayout.Button(("Levelup"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            GameStateManager.Instance().User.Xp = GameStateManager.Instance().User.GoalXp + 1;
            GameController.AddData("exp", 0);
        }

        if (GUILayout.Button(("RESET \n GameData"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            // Loads the ResetGameData scene by name, so that scene must be in the build settings.
            Application.LoadLevel("ResetGameData");
        }

        if (GUILayout.Button(("Diamonds $$"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            int amount = 10000;
            GameStateManager.Instance().User.setCoins(2000000, arithMatic.add);
            GameStateManager.Instance().User.setDiamonds(amount, arithMatic.add);
        }

        if (GUILayout.Button(("Remove Coins"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            // Assigns zero directly rather than going through setCoins.
            GameStateManager.Instance().User.Coins = 0;
        }

        if (GUILayout.Button(("Remove Diamonds"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            GameStateManager.Instance().User.Diamonds = 0;
        }

        if (GUILayout.Button(("Unfollow All Friends"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            FollowFriendCloudController.Instance.UnfollowAllFriends();
        }

        GUILayout.EndVertical();
    }

    private void MainColumn()
    {
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));
        GUILayout.Label("Actual Mode:" + ConsoleMode.ToString());
        if (GUILayout.Button(showSelectModeButton ? "Hide mode drop-down" : "select mode", GUILayout.Height(btnHeight)))
        {
            showSelectModeButton = !showSelectModeButton;
        }

        if (showSelectModeButton)
        {
            Color col = GUI.backgroundColor;
            GUI.backgroundColor = Color.green;

            // The grid index is cast straight to ModeId, so ModeId values must stay 0, 1, 2 and so
            // on in declaration order to line up with GetNames. With six names the grid height is
            // 6 x 0.75 = 4.5 button heights.
            string[] names = System.Enum.GetNames(typeof(ModeId));
            ModeId mode = (ModeId)GUILayout.SelectionGrid((int)ConsoleMode, names, 2, GUILayout.Height(names.Length * 0.75f * btnHeight));

            GUI.backgroundColor = col;

            if (mode != ConsoleMode)
            {
                ConsoleMode = mode;
                showSelectModeButton = true;
            }
        }

        if (GUILayout.Button(("Quit App"), GUILayout.Width(btnWidth), GUILayout.Height(btnHeight)))
        {
            Application.Quit();
        }

        // This button fills the rest of the column height. It closes both this window and the log
        // window.
        if (GUILayout.Button(("Close debug "), GUILayout.Width(btnWidth), GUILayout.ExpandHeight(true)))
        {
            show = false;
            _SysNs._LOG.HideLogWindow();
        }

        GUILayout.EndVertical();
    }

    private void OnGUI_CrashReport()
    {
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));

        if (GUILayout.Button(("Create Report"), GUILayout.Height(btnHeight)))
        {
            _SysNs._LOG.Info("Create Report");
            _SysNs.WatchDogStatics.CreateReport();
        }

        if (GUILayout.Button(("Force Crash"), GUILayout.Height(btnHeight)))
        {
            _SysNs._LOG.Info("Forced Crash...");
            GameObject obj = null;
            // Dereferencing a null GameObject throws a NullReferenceException, which is the crash
            // this button produces.
            obj.transform.localScale = Vector3.zero;
        }

        // The label names the action a click will take, based on the current setting.
        if (GUILayout.Button((_SysNs.WatchDogStatics.IsReportSendingEnabled ? "Disable" : "Enable ReportSending"), GUILayout.Height(btnHeight)))
        {
            _SysNs.WatchDogStatics.EnableReportSending(!_SysNs.WatchDogStatics.IsReportSendingEnabled);
        }

        GUILayout.EndVertical();
    }

    private void OnGUI_VisitFarm()
    {
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));

        // Both buttons in this column flip a static setting on _Sys. Their labels show the current
        // state and the state a click switches to.
        if (GUILayout.Button(string.Format("Local only mode is {0} \n Turn it {1}", _SysNs._Sys.IsLocalGameOnly ? "ON" : "OFF", _SysNs._Sys.IsLocalGameOnly ? " to OFF" : "to ON"), GUILayout.Height(btnHeight)))
        {
            _SysNs._Sys.IsLocalGameOnly = !_SysNs._Sys.IsLocalGameOnly;
        }

        if (GUILayout.Button(string.Format("Automatic Save/Load  is {0} \n Turn it {1} ", _SysNs._Sys.AutosaveMode == _SysNs._Sys.AutosaveModeId.Automatic ? " Automatic" : "Manual", _SysNs._Sys.AutosaveMode == _SysNs._Sys.AutosaveModeId.Automatic ? "to Manual" : " to Automatic"), GUILayout.Height(btnHeight)))
        {
            _SysNs._Sys.AutosaveMode = _SysNs._Sys.AutosaveMode == _SysNs._Sys.AutosaveModeId.Automatic ? _SysNs._Sys.AutosaveModeId.Manual : _SysNs._Sys.AutosaveModeId.Automatic;
        }

        GUILayout.EndVertical();
    }

    private void OnGUI_TestSideServices()
    {
        GUILayout.BeginVertical(GUILayout.Width(1.1f * btnWidth));
        // The flag flips before the notification is sent, so listeners read the new value.
        if (GUILayout.Button("Applovin " + (IsApplovinTestMode ? "OFF" : "ON"), GUILayout.Height(btnHeight)))
        {
            IsApplovinTestMode = !IsApplovinTestMode;
            GlobalNotifier.Notify(GlobalNotifier.NotificationId.ToggleApplovinTestConsole);
        }

        // Shown only when a tracker instance exists. AddMissingComponent creates the GA_Gui
        // component on first use, and then both its enabled state and its GuiEnabled follow the
        // tracker's flag.
        if (GA_SystemTracker.GA_SYSTEMTRACKER != null)
        {
            if (GUILayout.Button((GA_SystemTracker.GA_SYSTEMTRACKER.GuiEnabled ? "Disable" : "Enable") + " GA GUI", GUILayout.Height(btnHeight)))
            {
                GA_SystemTracker.GA_SYSTEMTRACKER.GuiEnabled = !GA_SystemTracker.GA_SYSTEMTRACKER.GuiEnabled;
                GA_Gui gui = NGUITools.AddMissingComponent<GA_Gui>(GA_SystemTracker.GA_SYSTEMTRACKER.gameObject);
                gui.enabled = GA_SystemTracker.GA_SYSTEMTRACKER.GuiEnabled;
                gui.GuiEnabled = GA_SystemTracker.GA_SYSTEMTRACKER.GuiEnabled;
            }
        }

        GUILayout.EndVertical();
    }

    // ================================== MAIN WINDOW CREATION
    private void ConsoleWindow(int windowID)
    {
        // Recomputed on every draw so that button sizes follow changes in screen size.
        btnWidth = btnRateWidth * Screen.width;
        btnHeight = btnRateHeight * Screen.height;

        GUILayout.BeginHorizontal();

        // === COLUMN 1 (Basic operations)
        MainColumn();

        // === COLUMN 2         
        switch (ConsoleMode)
        {
            // Narrow adds no second column.
            case ModeId.Narrow:
                break;

            case ModeId.HackGame:
                OnGUI_HackGame();
                break;

            case ModeId.Console:
                OnGUI_ManageConsole();
                break;

            case ModeId.CrashReport:
                OnGUI_CrashReport();
                break;

            case ModeId.TestSideServices:
                OnGUI_TestSideServices();
                break;

            case ModeId.VisitFarm:
                OnGUI_VisitFarm();
                break;
        }

        GUILayout.EndHorizontal();
    }

    private void GetDevKeys()
    {
        // Each combination needs F10 held. F10+D reloads the reset scene, and F10+P and F10+S each
        // add 2,000,000 coins (1000 x 2000) and 1000 diamonds. F10+A levels up the same way as the
        // Levelup button.
        if (Input.GetKey(KeyCode.F10))
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                UnityEngine.Debug.Log("<b>RESET GAME DATA</b>\n");
                Application.LoadLevel("ResetGameData");
            }

            if (Input.GetKeyDown(KeyCode.P))
            {
                int amount = 1000;
                GameStateManager.Instance().User.setCoins(amount * 2000, arithMatic.add);
                GameStateManager.Instance().User.setDiamonds(amount, arithMatic.add);
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                int amount = 1000;
                GameStateManager.Instance().User.setCoins(amount * 2000, arithMatic.add);
                GameStateManager.Instance().User.setDiamonds(amount, arithMatic.add);
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                GameStateManager.Instance().User.Xp = GameStateManager.Instance().User.GoalXp + 1;
                GameController.AddData("exp", 0);
            }
        }
    }

    /// <summary>
    /// Static, so this flag and the selected mode are shared by every Console instance.
    /// </summary>
    public static bool IsApplovinTestMode = false;

    public enum ModeId { Narrow = 0, Console, HackGame, CrashReport, TestSideServices, VisitFarm };
    /// <summary>
    /// Defaults to Narrow, which shows only the main column.
    /// </summary>
    public static ModeId ConsoleMode = ModeId.Narrow;
}
