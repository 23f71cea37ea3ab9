/*
 * Shows a crash-report dialog after an exception is logged and lets the player email the report.
 * Start loads the report-sending preference and, if the watchdog is enabled, registers the
 * WatchDogStatics log callback, which builds a report when an exception is logged. Each OnGUI pass
 * checks for that report and moves the state from WaitReport to WaitScreenShot while a coroutine
 * waits for the screenshot file, then on to ShowWindow. There a modal window offers Ignore or
 * email, and both clear the report and return to WaitReport. The sending preference is shared with
 * WatchDogStatics and kept in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

namespace _SysNs
{
    /// <summary>
    /// Global watch dog.
    /// </summary>
    public class GlobalWatchDog : MonoBehaviour
    {
        /// <summary>
        /// Whether the crash button is shown.
        /// </summary>
        public bool isShowCrashButtonShown = true;

        /// <summary>
        /// WatchDogStatics also sets and clears this through the registered object, so it holds the
        /// report as of the last create or clear.
        /// </summary>
        public WatchDogReportData crashReport;

        public GuiSettings CrashButtonSettings;

        public GUISkin WatchDogAlertSkin;

        /// <summary>
        /// OnGUI and the coroutine advance it in the order WaitReport, WaitScreenShot, ShowWindow;
        /// the two dialog buttons reset it to WaitReport.
        /// </summary>
        private enum StateId
        {
            WaitReport,
            WaitScreenShot,
            ShowWindow
        }

        /// <summary>
        /// Inspector switch. When it is false, Start destroys this component and OnGUI draws
        /// nothing.
        /// </summary>
        public bool IsWatchdogEnabled;

        /// <summary>
        /// Filled in Start from stored PlayerPrefs strings; this class does not read them back.
        /// </summary>
        public string dbgStoredVersionMarker;

        public string dbgLastVersionBeforeGameUpgrade;

        public bool IsReportSendingEnabled;

        /// <summary>
        /// Never assigned in this class, so the Force CRASH button's access to it throws a
        /// NullReferenceException, which gets logged and reaches the watchdog's log callback.
        /// </summary>
        private Transform nullObject;

        private Rect pos;

        private StateId State = StateId.WaitReport;

        /// <summary>
        /// The step of waiting.
        /// </summary>
        private int stepOfWaiting = 0;

        /// <summary>
        /// The maximum step of waiting.
        /// </summary>
        public int maxStepOfWaiting = 10;

        /// <summary>
        /// waiting step size.
        /// </summary>
        public float stepSize = 0.1f;

        /// <summary>
        /// The never show again flag.
        /// </summary>
        public bool neverShowAgain = false;

        /// <summary>
        /// The window rect.
        /// </summary>
        public Rect windowRect = new Rect(20, 20, 120, 50);

        /// <summary>
        /// The width of the window or button in % from screen width ( 0 - 1)
        /// </summary>
        public float btnRate = 0.25f;

        private Rect rect1;

        private bool newIsReportSendingEnabled;

        private void OnDestroy()
        {
            // Removes the log callback and the static references, so no report is created for or
            // delivered to a destroyed object.
            WatchDogStatics.DisableWatchDog();
            WatchDogStatics.SetCurrentGlobalWatchDogObject(null);
            WatchDogStatics.ClearWatchDogReport();
        }

        private void Start()
        {
            // Detaches any callback left by an earlier watchdog before this object becomes the
            // current one.
            WatchDogStatics.DisableWatchDog();
            WatchDogStatics.SetCurrentGlobalWatchDogObject(this);

            WatchDogStatics.IsReportSendingEnabled = IsReportSendingEnabled;
            // The stored preference decides the flag. With no stored value, it becomes true.
            WatchDogStatics.LoadPlayerPrefsData();

            IsReportSendingEnabled = WatchDogStatics.IsReportSendingEnabled;

            dbgStoredVersionMarker = PlayerPrefs.GetString("VersionMarkerKey");
            dbgLastVersionBeforeGameUpgrade = PlayerPrefs.GetString("LastVersionBeforeGameUpgrade");

            // Writing the flag back stores the key on the first run.
            WatchDogStatics.SavePlayerPrefsData();
            if (!IsWatchdogEnabled)
            {
                // Destroys only this component. Its OnDestroy then undoes the registration made
                // above.
                DestroyObject(this);
                return;
            }
            WatchDogStatics.EnableWatchDog();
        }

        private void OnGUI()
        {
            if (!IsWatchdogEnabled) return;
            if (isShowCrashButtonShown)
            {
                ShowCrashButton();
            }

            // A report is picked up only while waiting. Reports created during the screenshot wait
            // or the dialog overwrite the stored one without restarting the flow.
            if (State == StateId.WaitReport && WatchDogStatics.IsWatchDogReportCreated)
            {
                // Registers this object again before copying the report, so later updates from
                // WatchDogStatics reach crashReport.
                WatchDogStatics.SetCurrentGlobalWatchDogObject(this);
                crashReport = WatchDogStatics.WatchDogReport;
                WaitForScreenshotAndShowDialog();
            }

            // While sending is disabled, the state stays ShowWindow and no window is drawn.
            if (State == StateId.ShowWindow && WatchDogStatics.IsReportSendingEnabled)
            {
                OnGUI_ShowWindow();
            }
        }

        private void WaitForScreenshotAndShowDialog()
        {
            State = StateId.WaitScreenShot;
            stepOfWaiting = 0;
            StartCoroutine(WaitForScreenshotAndShowDialogRoutine());
        }

        /// <summary>
        /// Polls until the report is cleared, the screenshot file exists, or maxStepOfWaiting
        /// checks have passed. With the defaults, 10 checks at 0.1 s take about one second. The
        /// dialog then opens whether or not the file was written.
        /// </summary>
        private IEnumerator WaitForScreenshotAndShowDialogRoutine()
        {
            while (WatchDogStatics.WatchDogReport != null && !WatchDogStatics.WatchDogReport.IsFileExists
                   && stepOfWaiting < maxStepOfWaiting)
            {
                _LOG.Info("Check screenshot at " + WatchDogStatics.WatchDogReport.FilePath);
                stepOfWaiting++;
                yield return new WaitForSeconds(stepSize);
            }

            if (WatchDogStatics.WatchDogReport != null)
            {
                _LOG.Info("Screenshot " + (WatchDogStatics.WatchDogReport.IsFileExists ? "EXISTS" : "NOT EXISTS"));
                // One more stepSize wait before the state changes, but only if a report is still
                // present.
                yield return new WaitForSeconds(stepSize);
            }
            State = StateId.ShowWindow;
        }

        /// <summary>
        /// Show crash report dialog
        /// </summary>
        public void OnGUI_ShowWindow()
        {
            if (WatchDogAlertSkin != null)
            {
                GUI.skin = WatchDogAlertSkin;
            }
            // The window covers the middle 80% of the screen and is recomputed on every call; on
            // 1920×1080 it is x 192, y 108, 1536 × 864.
            windowRect.Set(0.1f * Screen.width, 0.1f * Screen.height, 0.8f * Screen.width, 0.8f * Screen.height);

            // ModalWindow with id 0 blocks input to other GUI controls while DoMyWindow draws the
            // contents.
            windowRect = GUI.ModalWindow(0, windowRect, DoMyWindow, string.Empty);
        }

        private void SendReport(WatchDogReportData report)
        {
            if (report != null)
            {
                // Opens the device email composer with the report's address, subject and body,
                // plus the screenshot path; a null report sends nothing.
                EtceteraAndroid.showEmailComposer(report.Email, report.Subject, report.Body, false, report.FilePath);
            }
        }

        private void DoMyWindow(int windowID)
        {
            // Button sizes scale with the window. With btnRate 0.25 and a 1536×864 window, btnw is
            // 384 and btnh is 108.
            float btnw = btnRate * windowRect.width;
            float btnh = 0.5f * btnRate * windowRect.height;

            rect1.Set(0, 0.1f, 10, 10);

            GUILayout.BeginVertical(GUILayout.Height(0.2f * windowRect.height),
                GUILayout.Width(0.8f * windowRect.width));
            GUILayout.Label(
                "\n    We found a error in the game.  Please help us to fix this error and <b>send us the error report</b>");
            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();

            GUILayout.Space(0.25f * btnw);

            GUILayout.BeginHorizontal(GUILayout.Height(0.2f * windowRect.height),
                GUILayout.Width(0.8f * windowRect.width));
            GUILayout.Space(0.25f * btnw);

            if (GUILayout.Button("Ignore", GUILayout.Width(btnw), GUILayout.Height(btnh)))
            {
                // The log callback is detached while the report is dropped and attached again
                // afterwards, so log output from these steps can't create a report midway.
                WatchDogStatics.DisableWatchDog();
                WatchDogStatics.ClearWatchDogReport();
                State = StateId.WaitReport;
                WatchDogStatics.EnableWatchDog();
            }
            GUILayout.Space(0.25f * btnw);
            GUILayout.FlexibleSpace();
            GUILayout.Space(0.25f * btnw);
            if (GUILayout.Button("Email us \n the report", GUILayout.Width(btnw), GUILayout.Height(btnh)))
            {
                WatchDogStatics.DisableWatchDog();
                // The report is sent before ClearWatchDogReport, which also nulls crashReport; in
                // the other order nothing would be sent.
                SendReport(crashReport);
                // after send cleanup everything
                WatchDogStatics.ClearWatchDogReport();
                State = StateId.WaitReport;
                WatchDogStatics.EnableWatchDog();
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(0.25f * btnh);

            OnGUI_ReportButton();

            GUILayout.FlexibleSpace();
        }

        /// <summary>
        /// Show never show button
        /// </summary>
        private void OnGUI_ReportButton()
        {
            // Row height scales with btnRate and the window height.
            GUILayout.BeginHorizontal(GUILayout.Height(1.1f * btnRate * windowRect.height),
                GUILayout.Width(0.8f * windowRect.width));
            GUILayout.Space(0.25f * windowRect.height);

            // Because of the &&, the button is drawn only while sending is enabled. Clicking it
            // saves false, so from the next OnGUI the window is no longer drawn.
            if (IsReportSendingEnabled && GUILayout.Button("Never show this screen again",
                GUILayout.Height(0.9f * btnRate * windowRect.height)))
            {
                IsReportSendingEnabled = false;
                WatchDogStatics.IsReportSendingEnabled = IsReportSendingEnabled;
                WatchDogStatics.SavePlayerPrefsData();
            }
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Show never show checkbox
        /// </summary>
        private void OnGUI_ReportCheckBox()
        {
            GUILayout.BeginHorizontal(GUILayout.Height(0.2f * windowRect.height),
                GUILayout.Width(0.8f * windowRect.width));
            GUILayout.Space(0.25f * windowRect.height);

            // The toggle shows the static flag. A change is copied to both flags and saved.
            newIsReportSendingEnabled = GUILayout.Toggle(WatchDogStatics.IsReportSendingEnabled, string.Empty,
                GUILayout.Height(0.075f * windowRect.height),
                GUILayout.Width(0.075f * windowRect.height));

            if (newIsReportSendingEnabled != WatchDogStatics.IsReportSendingEnabled)
            {
                IsReportSendingEnabled = newIsReportSendingEnabled;
                WatchDogStatics.IsReportSendingEnabled = IsReportSendingEnabled;
                WatchDogStatics.SavePlayerPrefsData();
            }

            GUILayout.Label("Always show this screen on crash",
                GUILayout.Height(0.2f * windowRect.height),
                GUILayout.Width(0.5f * windowRect.width));
            GUILayout.EndHorizontal();
        }

        private void ShowCrashButton()
        {
            // Pushes the component's flag into WatchDogStatics on every frame the button is shown.
            WatchDogStatics.IsReportSendingEnabled = IsReportSendingEnabled;
            float crashBtnW = CrashButtonSettings.btnRateWidth * Screen.width;
            float crashBtnH = CrashButtonSettings.btnRateWidth * Screen.height;
            // The button sits against the right edge: with btnRateWidth 0.2 on a 1920-wide screen
            // it is 384 wide, at x = 1920 - 576 = 1344 and 10 px from the top.
            pos.Set(Screen.width - 1.5f * crashBtnW, 10, crashBtnW, crashBtnH);
            if (GUI.Button(pos, "Force CRASH", CrashButtonSettings.buttonStyle))
            {
                Debug.Log("Crash...");
                // Deliberately triggers the exception described at nullObject's declaration.
                nullObject.localScale = Vector3.zero;
            }
        }
    }
}
