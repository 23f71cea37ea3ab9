/*
 * Global notification listener whose handler matches OpenFriendsFarm but takes no action for it or
 * any other id.
 */
using UnityEngine;

namespace _SysNs
{
    public class GamescreenRoot: GlobalNotificationListener
    {
        public GamescreenRoot() { }

        #region implemented abstract members of GlobalNotificationListener

        protected override void OnNotification (GlobalNotifier.NotificationId id)
        {
            switch(id)
            {
            case GlobalNotifier.NotificationId.OpenFriendsFarm:
                break;
            }
        }


        #endregion
    }
}
