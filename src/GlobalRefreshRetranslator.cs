/*
 * Forwards the DoReadFromPrefs global notification to every component on this GameObject by
 * SendMessage and ignores all other ids.
 */
using UnityEngine;

public class GlobalRefreshRetranslator : _SysNs.GlobalNotificationListener
{
    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.DoReadFromPrefs:
                SendMessage(id.ToString(), SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
