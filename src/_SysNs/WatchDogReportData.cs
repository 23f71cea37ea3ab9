/*
 * Builds one crash report: the email address, a subject, a text body and the path of a screenshot
 * requested during creation. Create fills the body in a fixed order: the current error, version,
 * game progress, user id, system info, stack, recent log rows and Unity's own crash reports. These
 * come from WatchDogStatics, GameController and Unity APIs. The screenshot file may not exist yet
 * when Create returns, so consumers poll IsFileExists until it appears.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace _SysNs
{
    /// <summary>
    /// Watch dog report data.
    /// This common object for GlobalWatchDog and data provider ( engine log , crash engine log, stack , screenshot , email)
    /// </summary>
    [Serializable]
    public class WatchDogReportData
    {
        public enum ScreenshotStateId
        {
            NoScreenshot,
            ScreenShotInProgress,
            ScreenShotDone
        } ;

        public static bool IsInitialized;

        /// <summary>
        /// Created lazily by IsFileExists from FilePath.
        /// </summary>
        private FileInfo fileInfo;

        public string Email = string.Empty;

        public string Subject = string.Empty;

        public string Body = string.Empty;

        public string lastNativeEngineReport = string.Empty;

        /// <summary>
        /// Create leaves this at ScreenShotInProgress.
        /// </summary>
        public ScreenshotStateId ScreenShotState = ScreenshotStateId.NoScreenshot;

        /// <summary>
        /// screenshot's name.
        /// </summary>
        public string FileName = string.Empty;

        /// <summary>
        /// Full path that IsFileExists checks and that is handed to the email composer.
        /// </summary>
        public string FilePath = string.Empty;

        /// <summary>
        /// Private, so reports can only be built through Create.
        /// </summary>
        private WatchDogReportData()
        {
        }

        private static string ReadGameControllerData()
        {
            var sb = new StringBuilder();

            // The game's progress text from AsString, followed by a newline.
            sb.AppendLine(GameController.GameStats.Progress.AsString());
            return sb.ToString();
        }

        /// <summary>
        /// The FileInfo is cached on first use with the FilePath of that moment; it is
        /// refreshed on every check, so Exists shows a file written after the first check.
        /// </summary>
        public bool IsFileExists
        {
            get
            {
                if (fileInfo == null)
                {
                    fileInfo = new FileInfo(FilePath);
                }
                fileInfo.Refresh();
                return fileInfo.Exists;
            }
        }

        /// <summary>
        /// Generates fixed size filename for image
        /// </summary>
        /// <returns>The file name.</returns>
        private string GenerateFileName()
        {
            // The name is the application marker plus the loaded level name, then the date and
            // time with slashes and colons turned into dashes. Spaces then become underscores and
            // ".png" is appended, so a level named "Main Menu" appears as "Main_Menu".
            var newFileName = WatchDogStatics.applicationMarker + Application.loadedLevelName;

            newFileName += "_"
                           + DateTime.Today.ToShortDateString().Replace("/", "-")
                           + "_"
                           + DateTime.Today.ToShortTimeString().Replace(":", "-");

            newFileName = newFileName.Replace(" ", "_");

            newFileName = newFileName + ".png";

            FileName = newFileName;

            // FilePath points into persistentDataPath, while Create passes only FileName to
            // CaptureScreenshot.
            FilePath = Path.Combine(Application.persistentDataPath, newFileName);

            if (Application.isEditor)
            {
                // In the editor, the path is rebuilt with backslashes as separators.
                FilePath = (Application.persistentDataPath + "/" + newFileName).Replace("/", "\\");
            }
            return newFileName;
        }

        private static string ReadUnityEngineCrashes()
        {
            var sb = new StringBuilder();

            // http://docs.unity3d.com/ScriptReference/CrashReport.html
            sb.AppendLine("--------------- Standart crash reports  ------------------------");

            // Index of the newest report, or -1 when there are none.
            int reportIndex = CrashReport.reports.Length - 1;

            if (reportIndex < 0)
            {
                sb.AppendLine(" No UnityEngine crash reports found");
                return sb.ToString();
            }

            // lastReport comes first, then up to two older entries counted back from the end of
            // the reports array. With three reports, lastReport is followed by reports[1] and
            // reports[0].
            sb.AppendLine(CrashReport.lastReport.text);

            reportIndex--;

            if (reportIndex >= 0)
            {
                sb.AppendLine("---------------  Other UnityEngine reports  ------------------------");
                sb.AppendLine(CrashReport.reports[reportIndex].text);

                reportIndex--;
                if (reportIndex >= 0)
                {
                    sb.AppendLine("---------------  Prev UnityEngine report  ------------------------");
                    sb.AppendLine(CrashReport.reports[reportIndex].text);
                }
            }
            return sb.ToString();
        }

        private static string ReadSystemInfo()
        {
            //http://docs.unity3d.com/ScriptReference/SystemInfo.html
            var sb = new StringBuilder();

            sb.AppendLine("--------------- System Info  ------------------------");
            sb.AppendLine("systemMemorySize:" + SystemInfo.systemMemorySize);
            sb.AppendLine("maxTextureSize:" + SystemInfo.maxTextureSize);
            sb.AppendLine("graphicsMemorySize:" + SystemInfo.graphicsMemorySize);
            sb.AppendLine("deviceModel:" + SystemInfo.deviceModel);
            sb.AppendLine("deviceName:" + SystemInfo.deviceName);
            sb.AppendLine("deviceType:" + SystemInfo.deviceType);
            sb.AppendLine("graphicsDeviceID:" + SystemInfo.graphicsDeviceID);
            sb.AppendLine("graphicsDeviceName:" + SystemInfo.graphicsDeviceName);
            sb.AppendLine("graphicsDeviceVendor:" + SystemInfo.graphicsDeviceVendor);
            sb.AppendLine("graphicsDeviceVersion:" + SystemInfo.graphicsDeviceVersion);
            return sb.ToString();
        }

        public static WatchDogReportData Create()
        {
            var report = new WatchDogReportData();
            report.Email = WatchDogStatics.supportEmail;
            report.ScreenShotState = ScreenshotStateId.NoScreenshot;
            // Must run before CaptureScreenshot below, which needs FileName.
            report.GenerateFileName();

            // The subject is also written as the first line of the body.
            report.Subject = "Crash Report for GanjaFarmer ver " + WatchDogStatics.VersionMarker + " Platform " + Application.platform;

            var sb = new StringBuilder();

            sb.AppendLine(report.Subject);

            sb.Append("Language:").AppendLine(Application.systemLanguage.ToString());

            // These error fields are the ones HandleLog stored just before it called CreateReport,
            // which calls this method.
            sb.Append("\r\nError: type=").Append(WatchDogStatics.errorType).Append(",text=").AppendLine(WatchDogStatics.outputString);
            sb.Append("VersionMarker:").AppendLine(WatchDogStatics.VersionMarker);

            sb.Append("Upgraded from:").AppendLine(WatchDogStatics.LastVersionBeforeGameUpgrade);

            var gameControllerData = ReadGameControllerData();
            sb.AppendLine(gameControllerData);

            sb.AppendLine("  ---------- Screenshot generarion started at UTC ------" + DateTime.UtcNow);
            sb.AppendLine("  ---------- USER ID IS ------" + GameController.GetUserId(null));

            // Only requests the screenshot; the file may appear in a later frame, which is why
            // GlobalWatchDog waits on IsFileExists.
            Application.CaptureScreenshot(report.FileName);

            sb.Append(ReadSystemInfo());

            sb.Append("\r\nStack:\r\n").AppendLine(WatchDogStatics.stackString);
            // Recent log lines kept by WatchDogStatics; it trims them from the front once they
            // pass its size limit.
            sb.Append("\r\nMessages:\r\n").AppendLine(WatchDogStatics.GetLogRows());

            report.lastNativeEngineReport = ReadUnityEngineCrashes();
            sb.Append(report.lastNativeEngineReport);
            report.Body = sb.ToString();

            // Marked in progress because the screenshot file may not be written yet.
            report.ScreenShotState = ScreenshotStateId.ScreenShotInProgress;

            return report;
        }
    }
}
