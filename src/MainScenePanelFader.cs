/*
 * Hands this panel to the main scene definition, which fades it out when the main screen is hidden
 * and fades it in when the screen is shown; other notifications are ignored.
 */
using UnityEngine;


public class MainScenePanelFader : _SysNs.GlobalNotificationListener
{
    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.HideMainScreen:
                _SysNs._Sys.MainGameSceneDef.DoShowGamefieldPanel(gameObject, false);
                break;
            case GlobalNotifier.NotificationId.ShowMainScreen:
                _SysNs._Sys.MainGameSceneDef.DoShowGamefieldPanel(gameObject, true);
                break;
            default:
                break;
        }
    }

    void Update()
    {
        
    }
}
