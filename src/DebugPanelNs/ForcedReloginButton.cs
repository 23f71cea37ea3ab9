/*
 * Turns each UI click on its object into a DoRelogin notification on the static server notifier,
 * after printing a log line.
 */
using _SysNs;
using RemotingServicesNs;
using UnityEngine;

namespace DebugPanelNs
{
    public class ForcedReloginButton: MonoBehaviour
    {
        #region private data

        UIButton button;

        #endregion

        #region private methods

        void Start()
        {
        }

        void OnClick()
        {
            print("Forced relogin button clicked!");
            GanjaServer.Notify(GanjaServer.NotificationId.DoRelogin);
           
        }

        #endregion
    }
}
