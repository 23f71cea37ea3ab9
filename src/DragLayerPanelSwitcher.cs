/*
 * Deactivates every direct child of this object as soon as the main screen is hidden. When the
 * screen is shown, it reactivates them only after the gamefield visibility tween time has passed,
 * so the drag layer panels return once the fade is done.
 */
using System.Collections;

using UnityEngine;

using System;

public class DragLayerPanelSwitcher : _SysNs.GlobalNotificationListener
{
    void Switch(bool isEnabled)
    {

        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(isEnabled);
        }

    }

    IEnumerator DoAfterPause(Action<bool> action, bool val)
    {
        yield return new WaitForSeconds(_SysNs._Sys.MainGameSceneDef.timeToTweenGamefieldVisibility);
        action(val);
    }

    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.HideMainScreen:
                Switch(false);
                break;
            case GlobalNotifier.NotificationId.ShowMainScreen:
                StartCoroutine(DoAfterPause(Switch, true));
                break;
            default:
                break;
        }
    }
}
