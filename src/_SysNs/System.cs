/*
 * Holds process-wide static services: VersionManager keeps the version marker in PlayerPrefs and
 * records the version an upgrade left behind, _LOG gathers colored, size-capped log text that
 * _LOG_Window draws on screen when shown, and _Sys carries global flags whose setters broadcast
 * change notifications. _SystemSingletonSetter calls VersionManager.SetVersionMarker and then
 * _Sys.SetSystemSingletoneInitialized; before that, VersionMarker falls back to the stored prefs.
 */
using UnityEngine;
using System.Text;

namespace _SysNs
{
    /// <summary>
    /// Keeps the running version marker in PlayerPrefs and records, under its own key, the version
    /// the last upgrade moved from.
    /// </summary>
    public static class VersionManager
    {
        public const string VersionMarkerKey = "VersionMarkerKey";
        public const string LastVersionBeforeGameUpgradeKey = "LastVersionBeforeGameUpgrade";

        /// <summary>
        /// "Undefined" doubles as the not-yet-loaded marker that makes the getter read PlayerPrefs.
        /// </summary>
        private static string _versionMarker = "Undefined";                     // Game version
        public static string LastVersionBeforeGameUpgrade = "Undefined";        // Game version

        public static string VersionMarker
        {
            get
            {
                // If PlayerPrefs holds no marker either, the value stays "Undefined" and every
                // access reads PlayerPrefs again.
                if (_versionMarker == "Undefined")
                {
                    LoadVersionData();
                }
                return _versionMarker; 
            }

            private set { _versionMarker = value; }
        }
        public static void SetVersionMarker(string newVersionMarker)
        {
            // Trace: with "1.2" stored and "1.3" passed, the markers differ, so
            // LastVersionBeforeGameUpgrade becomes "1.2", both keys are saved and the reload
            // yields "1.3". Passing "Undefined" makes the getter below load the stored marker, so
            // nothing differs and nothing is saved.
            _versionMarker = newVersionMarker;

            string oldVersionMarker = PlayerPrefs.GetString(VersionMarkerKey, "Undefined");
            if (oldVersionMarker != VersionMarker)
            {
                // Upgrade only logs and returns true, so any differing marker is saved; on a first
                // run the stored old value is "Undefined".
                if (Upgrade(oldVersionMarker, VersionMarker))
                {
                    // Stores the version left behind, not the one just moved to.
                    LastVersionBeforeGameUpgrade = oldVersionMarker;
                    SaveVersionData();
                }
            }

            // Reloading leaves both static values equal to what PlayerPrefs now holds, also when
            // no upgrade ran.
            LoadVersionData();
        }

        private static void LoadVersionData()
        {
            LastVersionBeforeGameUpgrade = PlayerPrefs.GetString(LastVersionBeforeGameUpgradeKey, "Undefined");
            _versionMarker = PlayerPrefs.GetString(VersionMarkerKey, "Undefined");
        }

        private static bool Upgrade(string fromVersion, string toVersion)
        {
            Debug.Log("Done upgrade from " + fromVersion + " to " + toVersion);
            return true;
        }
        private static void SaveVersionData()
        {
            PlayerPrefs.SetString(VersionMarkerKey, VersionMarker);
            PlayerPrefs.SetString(LastVersionBeforeGameUpgradeKey, LastVersionBeforeGameUpgrade);
        }
    }

    public static class _LOG
    {
        public enum LogLevel
        {
            Info,
            Warning,
            Error
        }
        /// <summary>
        /// 32 * 64 * 10 = 20480 characters, which is also the builder's initial capacity.
        /// </summary>
        private const int maxLogSize = 32 * 64 * 10; // 20Kb
        private static StringBuilder logRows = new StringBuilder(maxLogSize);

        public static string ConsoleText
        {
            get
            {
                return logRows.ToString();
            }
        }
        public static bool IsLogWindowShown { get; private set; }
        /// <summary>
        /// Only sets the flag; _LOG_Window reads it in OnGUI to decide whether to draw.
        /// </summary>
        public static void ShowLogWindow(bool isLogWindowShown = true)
        {
            IsLogWindowShown = isLogWindowShown;
        }
        public static void HideLogWindow()
        {
            ShowLogWindow(false);
        }
        public static bool ToggleLogWindow()
        {
            ShowLogWindow(!IsLogWindowShown);
            return IsLogWindowShown;
        }
        public static void ClearLog()
        {
            logRows.Remove(0, logRows.Length);
        }
        /// <summary>
        /// Appends a rich-text colored level tag and then the row; a null row is written as
        /// "Undefined".
        /// </summary>
        public static void Print(string logRow, LogLevel logLevel = LogLevel.Info)
        {
            if (logRow == null)
                logRow = "Undefined";

            switch (logLevel)
            {
                case LogLevel.Info:     logRows.Append("<color=grey>-I-</color> "); break;
                case LogLevel.Warning:  logRows.Append("<color=blue><b>-W-</b></color> "); break;
                case LogLevel.Error:    logRows.Append("<color=red><b>-E-</b></color> "); break;
            }
            logRows.AppendLine(logRow);
            // Past 20480 characters the first 2048 are dropped, which can cut a row in the middle.
            if (logRows.Length > maxLogSize)
                logRows.Remove(0, maxLogSize / 10);
        }
        public static void Info(string logRow)
        {
        }
        /// <summary>
        /// Writes to the on-screen log and to the Unity console; Err does the same at error level.
        /// </summary>
        public static void Warn(string logRow)
        {
            Print(logRow, LogLevel.Warning);
            Debug.LogWarning(logRow);
        }

        public static void Err(string logRow)
        {
            Print(logRow, LogLevel.Error);
            Debug.LogError(logRow);
        }

    }

    public class _LOG_Window : MonoBehaviour
    {
        /// <summary>
        /// Fractions of the screen: left 42.5%, top 1%, 40% wide, 95% high.
        /// </summary>
        public Rect RelativeAreaRect = new Rect(0.425f, 0.01f, 0.4f, 0.95f);
        private Rect screenAreaRect;
        private float screenWidth, screenHeight;
        private Vector2 scrollPosition = Vector2.zero;

        void OnGUI()
        {
            if (!_LOG.IsLogWindowShown)
                return;
            if (_Sys.DebugGUISkin != null)
                GUI.skin = _Sys.DebugGUISkin;

            screenWidth = Screen.width;
            screenHeight = Screen.height;
            // Recomputed on every OnGUI so screen size changes apply; on 1920x1080 this gives x
            // 816, y 10.8, width 768, height 1026.
            screenAreaRect.Set(RelativeAreaRect.xMin * screenWidth, RelativeAreaRect.yMin * screenHeight, RelativeAreaRect.width * screenWidth, RelativeAreaRect.height * screenHeight);
            ShowConsoleWindow();
        }
        private void ShowConsoleWindow()
        {
            GUILayout.BeginArea(screenAreaRect);
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(RelativeAreaRect.width * screenWidth), GUILayout.Height(RelativeAreaRect.height * screenHeight));
            // Draws the whole accumulated log text on each GUI pass, inside a scroll view whose
            // position persists between frames.
            GUILayout.TextArea(_LOG.ConsoleText, GUILayout.ExpandHeight(true));
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }

    [System.Serializable]
    public class MainGameSceneDefinition
    {
        public string SceneName = "LoadGameStateScene";
        public float timeToTweenGamefieldVisibility = 1.0f;
        public void DoShowGamefieldPanel(GameObject go, bool isMakingVisible)
        {
            // Fades the object's alpha to 1 or 0 over timeToTweenGamefieldVisibility seconds
            // through NGUI's TweenAlpha.
            TweenAlpha.Begin(go, timeToTweenGamefieldVisibility, isMakingVisible ? 1.0f : 0.0f);
        }
    }

    public static class _Sys
    {
        public const string ConstantineUserId = "100000000000000000001";
        public const string UndefinedValue = "Undefined";
        public const bool Preload = false;

        public enum AutosaveModeId
        {
            Automatic = 0
            , Manual
        }
        public const string FriendFarmSceneName = "VisitFarmScene";
        public static GUISkin DebugGUISkin;
        public static bool IsDeveloperGUI;

         public static string FacebookTestOtherFarmId = "12345678"; // Default    


        public static MainGameSceneDefinition MainGameSceneDef = new MainGameSceneDefinition();      
        /// <summary>
        /// Starts true, so friend visits are blocked until it is set to false.
        /// </summary>
        private static bool _IsLocalGameOnly = true;
        public static bool IsLocalGameOnly
        {
            get { return _IsLocalGameOnly; }
            // Every assignment broadcasts LocalOnlyModeChanged, even when the value is unchanged.
            set 
            { 
                _IsLocalGameOnly = value; 
                GlobalNotifier.Notify(GlobalNotifier.NotificationId.LocalOnlyModeChanged);
            }
        }

        /// <summary>
        /// Writing this public field directly skips the AutosaveModeChanged notification that the
        /// property sends.
        /// </summary>
        public static AutosaveModeId _autosaveMode = AutosaveModeId.Automatic;
        
        public static AutosaveModeId AutosaveMode
        {
            get { return _autosaveMode; }
            set
            {
                _autosaveMode = value;
                GlobalNotifier.Notify(GlobalNotifier.NotificationId.AutosaveModeChanged);
            }
        }


        public static bool IsSystemSingletoneInitialized { get; private set; }

        /// <summary>
        /// Reading VersionMarker here loads it from PlayerPrefs if SetVersionMarker has not run
        /// yet.
        /// </summary>
        public static void SetSystemSingletoneInitialized()
        {
            IsSystemSingletoneInitialized = true;
            Debug.Log("------------------------- Initialized version " + VersionManager.VersionMarker + "  --------------------------------");
        }


        public static void ShowFarmofFriend(string friendId)
        {
            // In local-only mode, which is the default, the request is dropped and no
            // OpenFriendsFarm notification is sent.
            if (IsLocalGameOnly)
                return;

            Debug.Log("visit friend id is " + friendId);
            _LOG.Info("ShowFarmofFriend called: " + friendId);
            GlobalNotifier.Notify<string>( GlobalNotifier.NotificationId.OpenFriendsFarm, friendId);
        }

        public static bool IsDebug = false;

        public static string GetDeviceUID() { return SystemInfo.deviceUniqueIdentifier; }

        public static void Info(string infoStr)
        {
        }

        public static void DisableWatchDog()
        {
            // Unsubscribe all listeners to the LogCallback
            Application.RegisterLogCallback(null);
        }

    }

} // namespace _SysNs
