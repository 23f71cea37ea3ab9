using System;
using System.Text;
using UnityEngine;

namespace _SysNs
{
    /// <summary>
    /// Watch dog statics.
    /// </summary>
    public static class WatchDogStatics
    {
        public const string supportEmail = "crash-reports@studio.example";

        public const string applicationMarker = "GanjaFarmer";

        public const string IsReportSendingEnabledKey = "IsReportSendingEnabled";

        /// <summary>
        /// max size of rows log string.
        /// </summary>
        private const int maxLogSize = 1024 * 20;

        public static string outputString;

        public static string stackString;

        public static string errorType;

        public static bool IsReportSendingEnabled;

        /// <summary>
        /// The current global watchdog object.
        /// </summary>
        private static GlobalWatchDog _globalWatchDogObject;

        public static string VersionMarker
        {
            get { return VersionManager.VersionMarker; }
        }

        public static string LastVersionBeforeGameUpgrade = "Undefined";

        private static StringBuilder logRows = new StringBuilder();

        public static string GetLogRows()
        {
            return logRows.ToString();
        }

        /// <summary>
        /// Gets the watch dog report.
        /// </summary>
        /// <value>The watch dog report.</value>
        public static WatchDogReportData WatchDogReport { get; private set; }

        /// <summary>
        /// Gets a value indicating whether watch dog report created.
        /// </summary>
        /// <value><c>true</c> if this instance is watch dog report created; otherwise, <c>false</c>.</value>
        public static bool IsWatchDogReportCreated
        {
            get { return (WatchDogReport != null); }
        }

        /// <summary>
        /// Clears the watch dog report.
        /// </summary>
        public static void ClearWatchDogReport()
        {
            WatchDogReport = null;
            if (_globalWatchDogObject != null)
            {
                _globalWatchDogObject.crashReport = null;
            }
        }

        public static void EnableReportSending(bool isEnabled)
        {
            IsReportSendingEnabled = isEnabled;
            SavePlayerPrefsData();
        }

        /// <summary>
        /// Collects logging for report creation.
        /// </summary>
        public static void HandleLog(string logString, string stackTrace, LogType type)
        {
            logRows.AppendLine(logString);
            // Only lines containing "Except" can start a report; other messages are only added to
            // the log buffer.
            if (logString.Contains("Except"))
            {
                // an exceptions during server login handled otherway
                var isIgnored = logString.Contains("SignUp")
                                || logString.Contains("java.net.UnknownHostException")
                                || logString.Contains("Exception: JNI: Init'd")
                                || logString.Contains("HTTP Exception is")
                                || logString.Contains("Could not resolve host")
                                || logString.Contains("GA Error");

                if (!isIgnored)
                {
                    outputString = logString;
                    stackString = stackTrace;
                    errorType = type.ToString();
                    // Each accepted exception builds a new report and replaces the previous one,
                    // along with its screenshot request.
                    CreateReport();
                }
            }
            // Once the buffer exceeds 20480 characters the oldest 2048 are dropped, which can cut
            // the first remaining row in the middle.
            if (logRows.Length > maxLogSize)
            {
                logRows.Remove(0, 2048);
            }
        }

        /// <summary>
        /// Creates the report.
        /// </summary>
        public static void CreateReport()
        {
            WatchDogReport = WatchDogReportData.Create();
            if (_globalWatchDogObject != null)
            {
                _globalWatchDogObject.crashReport = WatchDogReport;
            }
        }


        /// <summary>
        /// Gets a value indicating whether watch dog enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is watch dog enabled; otherwise, <c>false</c>.</value>
        public static bool IsWatchdogEnabled { get; private set; }

        /// <summary>
        /// Enables the watch dog.
        /// </summary>
        public static void EnableWatchDog()
        {
            IsWatchdogEnabled = true;
            // Replaces any log callback already registered, since RegisterLogCallback keeps a
            // single handler.
            Application.RegisterLogCallback(HandleLog);
        }

        /// <summary>
        /// Disables the watch dog.
        /// </summary>
        public static void DisableWatchDog()
        {
            Application.RegisterLogCallback(null);
            IsWatchdogEnabled = false;
        }

        /// <summary>
        /// Sets the current global watch dog object.
        /// </summary>
        /// <param name="globalWatchDogObject">Global watch dog object.</param>
        public static void SetCurrentGlobalWatchDogObject(GlobalWatchDog globalWatchDogObject)
        {
            _globalWatchDogObject = globalWatchDogObject;
        }

        /// <summary>
        /// Gets the current global watchdog object.
        /// </summary>
        /// <returns>The current global watch dog object.</returns>
        /// <param name="globalWatchDogObject">Global watch dog object.</param>
        public static GlobalWatchDog GetCurrentGlobalWatchDogObject(GlobalWatchDog globalWatchDogObject)
        {
            return _globalWatchDogObject;
        }

        public static void SavePlayerPrefsData()
        {
            PlayerPrefs.SetString(IsReportSendingEnabledKey, IsReportSendingEnabled.ToString());
        }

        public static void LoadPlayerPrefsData()
        {
            // When the key is missing or its text is not a bool, sending is enabled by default.
            if (!PlayerPrefs.HasKey(IsReportSendingEnabledKey))
            {
                IsReportSendingEnabled = true;
            }
            else
            {
                var str = PlayerPrefs.GetString(IsReportSendingEnabledKey);
                bool boolResult;
                if (!bool.TryParse(str, out boolResult))
                {
                    boolResult = true;
                }
                IsReportSendingEnabled = boolResult;
            }
        }
    }
}
