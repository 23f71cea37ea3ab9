/*
 * Turns off the UI camera, pinch and eye-movement components on this object when the main screen
 * is hidden. It turns them back on once the gamefield visibility tween has had time to finish
 * after the screen is shown again.
 */
using System.Collections;
using UnityEngine;


public class CameraGamefieldSwitcher : _SysNs.GlobalNotificationListener
{
    void ComponentsSwitch(bool isEnabled)
    {
        ExtensionsNs.Ext.ComponentSwitch<UICamera>(transform, isEnabled);
        ExtensionsNs.Ext.ComponentSwitch<PinchController>(transform, isEnabled);
        ExtensionsNs.Ext.ComponentSwitch<EyeMovement>(transform, isEnabled);
    }

    IEnumerator OnShow()
    {
        // Waits the tween time plus 0.1 seconds, so input stays off while the gamefield is still
        // fading in.
        yield return new WaitForSeconds(_SysNs._Sys.MainGameSceneDef.timeToTweenGamefieldVisibility + 0.1f);
        ComponentsSwitch(true);
        UICamera firstCamera = gameObject.GetComponent<UICamera>();
        if (firstCamera != null)
            {
            // Processes pending mouse and touch input right after the camera is re-enabled.
            firstCamera.ProcessMouse();
            firstCamera.ProcessTouches();
            }
    }

    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.HideMainScreen:
                ComponentsSwitch(false);
                    break;
            case GlobalNotifier.NotificationId.ShowMainScreen:
                StartCoroutine( OnShow());
                    break;
            default:
                    break;
        }
    }

    void Update()
    {
        
    }
}
