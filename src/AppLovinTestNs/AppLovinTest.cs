/*
 * A debug overlay for the ad controller: an IMGUI panel of buttons that call AppLovinController's
 * static methods or send global notifications. It also shows the diamond total and the shared log
 * buffer. The component removes itself on Start unless the controller reports IsDebug. GuiSettings
 * holds the size ratios and font size, and its styles are built lazily from GUI.skin, which Unity
 * only allows during OnGUI.
 */
using System;
using UnityEngine;

namespace AppLovinTestNs
{
    [Serializable]
    public class GuiSettings
    {
        /// <summary>
        /// Applied to both styles on every read, so a change made in the Inspector shows on the
        /// next repaint.
        /// </summary>
        public int buttonFontSize = 20;
        /// <summary>
        /// Fractions of the screen size that OnGUI multiplies by Screen.width and Screen.height;
        /// 0.2 on a 1920-wide screen gives 384-pixel buttons.
        /// </summary>
        public float btnRateWidth = 0.2f;
        public float btnRateHeight = 0.2f;

        private GUIStyle _buttonStyle;
        /// <summary>
        /// The style is copied from the skin's button style once, and fontSize is reassigned on
        /// each get.
        /// </summary>
        public GUIStyle buttonStyle
        {
            get
            {
                if (_buttonStyle == null)
                {
                    _buttonStyle = new GUIStyle(GUI.skin.button);
                }
                _buttonStyle.fontSize = buttonFontSize;
                return _buttonStyle;
            }
        }

        private GUIStyle _windowStyle;
        public GUIStyle windowStyle
        {
            get
            {
                if (_windowStyle == null) {
                    _windowStyle = new GUIStyle(GUI.skin.window);
                }
                _windowStyle.fontSize = buttonFontSize;
                _windowStyle.alignment = TextAnchor.UpperCenter;
                return _windowStyle;
            }
        }

    }

    public class AppLovinTest : MonoBehaviour
    {

        public enum LogType
        {
            NoLogs,
            ScreenConsole,
        }

        public GuiSettings guiSettings;

        #region Activity lifecycle
        void Start()
        {
            this.DestroyIfNotDebug();
        }
        #endregion

        private void Log(string msg)
        {
            AppLovinController.Log(msg);
        }

        /// <summary>
        /// Destroys only this component, not its GameObject. When it is added through
        /// ToggleApplovinTestConsole, isDebug is already true, so it stays.
        /// </summary>
        private void DestroyIfNotDebug()
        {
           if (!AppLovinController.IsDebug)
           {
                UnityEngine.Object.Destroy(this.GetComponent<AppLovinTest>());
            return;
            }
        }

        private Rect menuRect;
        private float btnWidth;
        private float btnHeight;
        /// <summary>
        /// Only set here, so OnGUI draws all three sections.
        /// </summary>
        private bool isForceAdShow = true;

        private void OnGuiSecondRow()
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Preload rewarded", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                // load rewared ad as soon as possible (when internet connectivity available)
                Log("button - Preload Rewarded");
                AppLovinController.PreloadRewarded();
            }
            if (GUILayout.Button("Show rewarded", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                // show rewarded interstitial ad
                Log("button - Show Rewarded");
                AppLovinController.ShowRewarded();
            }
            if (GUILayout.Button("Stop and clear ad now", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                Log("button - stop and clear ad now");
                AppLovinController.StopAndClearAd();
            }
            if (GUILayout.Button("Autoshow ad", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                Log("button - AutoShow()");
                AppLovinController.StartAutoShowAd();
            }
            if (GUILayout.Button("ShowOnce ad", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                Log("button - ShowOnce()");
                AppLovinController.StartOnceAndHide();
            }
            GUILayout.EndHorizontal();
        }

        private void OnGuiFirstRow()
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[] { });
            GUILayout.FlexibleSpace();
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("Show Ad", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                // show ad
                Log("button - Show ad");
				// Whatever mode is passed, activateAd runs the OnceAndAlways schedule.
				AppLovinController.ActivateAd(AppLovinController.ShowBannerTypeId.OnceAndAlways);
            }
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("Show \n Interstitial", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                // show interstitial ad - if one is preloaded, it will display..otherwise it will try to preload one
                Log("button - Show Interstitial button");
                AppLovinController.ShowInterstitial();
            }

            if (GUILayout.Button("reset ticket time", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                // Only broadcasts the notification; the panel does nothing else for this button.
                GlobalNotifier.Notify(GlobalNotifier.NotificationId.DoResetTimeToCompleteTicket);
            }

            if (GUILayout.Button("Clear \n console", guiSettings.buttonStyle, new GUILayoutOption[] { GUILayout.Width(btnWidth), GUILayout.Height(btnHeight) }))
            {
                AppLovinController.ClearLogBuffer();
            }
            GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Button sizes are recomputed from the screen on every OnGUI call, so the layout follows
        /// resolution changes.
        /// </summary>
        void OnGUI()
        {
            btnWidth = guiSettings.btnRateWidth * Screen.width;
            btnHeight = guiSettings.btnRateHeight * Screen.height;

            menuRect.Set(0.5f * Screen.width + 5, Screen.height - btnHeight - 10, 0.5f * Screen.width - 10, btnHeight + 5);

            if (isForceAdShow)
            {
                this.OnGuiFirstRow();
                this.OnGuiSecondRow();
                this.OnGuiConsole();
            }
        }

        /// <summary>
        /// Reads AppLovinController.Instance directly, so the controller's Awake must have run. The
        /// log field shows LogBuffer, which holds Log text written while IsDebug was true plus the
        /// raw event lines.
        /// </summary>
        private void OnGuiConsole()
        {
            GUILayout.BeginVertical();
            {
                // The text returned by TextField is not stored, so anything typed here is dropped
                // and the source values are redrawn each frame.
                GUILayout.TextField("Free Diamonds: " + AppLovinController.Instance.FreeDiamonds + "  ", guiSettings.buttonStyle, 
                    new GUILayoutOption[] { GUILayout.Width(.2f * Screen.width), GUILayout.Height(.1f * Screen.height)});


                GUILayout.TextField(AppLovinController.LogBuffer, guiSettings.buttonStyle,
                    new GUILayoutOption[] { GUILayout.Width(.4f * Screen.width), GUILayout.Height(.6f * Screen.height) });

            }
            GUILayout.EndVertical();
        }
    }
}
