/*
 * NGUI button that is enabled only while the game is not in local-only mode. It sets this state in
 * Start and updates it on each LocalOnlyModeChanged notification from GlobalNotifier.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

namespace RemotingServicesNs
{
    public class ToggleDebugButton : GlobalNotificationListener
    {


        private UIButton _uiButton;
        /// <summary>
        /// The component is looked up once and cached, so OnNotification still works if it arrives
        /// before Start.
        /// </summary>
        private UIButton uiButton
        {
            get
            {
                if (_uiButton == null)
                {
                    _uiButton = GetComponent<UIButton>();
                }
                return _uiButton;
            }
        }

        protected override void Start()
        {
            uiButton.isEnabled = !_Sys.IsLocalGameOnly;
            base.Start();
        }

        protected override void OnNotification(GlobalNotifier.NotificationId id)
        {
            switch (id)
            {
                case GlobalNotifier.NotificationId.LocalOnlyModeChanged:
                    {
                        uiButton.isEnabled = !_Sys.IsLocalGameOnly;
                        break;
                    }
            }
        }

        void Update()
        {

        }
    }
}
