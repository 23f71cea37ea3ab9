/*
 * NGUI button that asks listeners to save the game to the server and is enabled only while
 * GanjaServer reports internet access. Start reads the current accessibility before subscribing.
 * After that, connection notifications toggle the button.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

namespace RemotingServicesNs
{
    public class SaveButton : GanjaServerListener
    {
        private UIButton button;

        // Use this for initialization
        protected override void Start()
        {
            button = GetComponent<UIButton>();
            button.isEnabled = GanjaServer.isAccessible;
            base.Start();
        }

        /// <summary>
        /// NGUI delivers OnClick as a message by name, so the method can stay private.
        /// </summary>
        private void OnClick()
        {
            print("Save game data button clicked!");
            GanjaServer.Notify(GanjaServer.NotificationId.DoSaveGameFromDsToServer);
        }

        protected override void OnNotification(GanjaServer.NotificationId id)
        {
            switch (id)
            {
                case GanjaServer.NotificationId.LostConnection: { button.isEnabled = false; break; }
                case GanjaServer.NotificationId.RestoredConnection: { button.isEnabled = true; break; }
            }
        }

    }
}
