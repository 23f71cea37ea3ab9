/*
 * NGUI button that broadcasts DoSynchronize when clicked and toggles its enabled state on
 * LostConnection and RestoredConnection. Unlike SaveButton, it does not read
 * GanjaServer.isAccessible in Start. It therefore keeps its initial state until the first
 * connection notification arrives.
 */
using System.Collections.Generic;

using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

using System.Collections;


namespace RemotingServicesNs
{
    public class SynchroButton : GanjaServerListener
    {
        private UIButton button;

        // Use this for initialization
        protected override void Start()
        {
            button = GetComponent<UIButton>();
            base.Start();
        }

        /// <summary>
        /// Does nothing in local-only mode. Otherwise, the notification is sent on the next frame
        /// rather than during the click.
        /// </summary>
        IEnumerator CoroutineProcedure()
        {
            if (_Sys.IsLocalGameOnly == true) yield break;
            yield return null;
            GanjaServer.Notify(GanjaServer.NotificationId.DoSynchronize);
        }
        private void OnClick()
        {
            print("Synchro game data button clicked!");
            StartCoroutine(CoroutineProcedure());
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
