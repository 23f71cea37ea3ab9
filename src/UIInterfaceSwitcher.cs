/*
 * Hides the UI when the main screen is hidden, and restores it after the gamefield visibility
 * tween time when the screen is shown. This applies to every direct child except one named
 * DebugPanel. For each, it switches all UICamera components beneath it and activates or
 * deactivates that child's own children, leaving the child itself active.
 */
using System;
using System.Collections;
using UnityEngine;


public class UIInterfaceSwitcher : _SysNs.GlobalNotificationListener
{
    void switchUICameras(Transform obj, bool isEnabled)
        {
        UICamera[] uiCams = null;
            // Passing true also finds cameras on inactive objects, so cameras under a deactivated
            // branch are switched back on too.
            uiCams = obj.GetComponentsInChildren<UICamera>(true);
            if (uiCams != null)
            {
                for (int i = 0; i < uiCams.Length; i++)
                {
                uiCams[i].enabled = isEnabled;
                }
            }
        }

    void Switch(bool isEnabled)
    {

        foreach (Transform child in transform)
        {
            // DebugPanel is matched by exact name and is left as it is in both directions.
            if (child.name != "DebugPanel")
            {
                switchUICameras(child,isEnabled);

                foreach (Transform childToDeactivate in child)
                {
                    childToDeactivate.gameObject.SetActive(isEnabled);
                }
            }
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

    void Update()
    {

    }
}
