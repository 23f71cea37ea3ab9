/*
 * Keeps a UI button's enabled state in step with server reachability and turns clicks into a
 * request to load game data from the server. Start reads the current accessibility before running
 * the base listener setup. After that, LostConnection and RestoredConnection notifications toggle
 * the button, and other ids are ignored.
 */
using _SysNs;
using RemotingServicesNs;
using UnityEngine;

namespace DebugPanelNs
{
    public class LoadButton: GanjaServerListener
    {
        #region private data

        UIButton button;

        #endregion

        #region private methods

        protected override void Start()
        {
            // Requires a UIButton on the same object; without one the next line throws.
            button = this.GetComponent<UIButton>();
            button.isEnabled = GanjaServer.isAccessible;
            base.Start();
        }
        
        void OnClick()
        {
            print("Load game data button clicked!");
            GanjaServer.Notify(GanjaServer.NotificationId.DoLoadGameFromServerToDs);
        }

        protected override void OnNotification (RemotingServicesNs.GanjaServer.NotificationId id)
        {
            switch(id)
            {
            case GanjaServer.NotificationId.LostConnection:
                button.isEnabled = false;
                break;
            case GanjaServer.NotificationId.RestoredConnection:
                button.isEnabled = true;
                break;
            default:
                break;
            }
        }

        #endregion
    }
}
