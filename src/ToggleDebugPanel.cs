/*
 * Shows a debug panel under this object only while autosave is in manual mode. Start removes any
 * DebugPanel already among the children, so the only panel is one created here from
 * DebugPanelPrefab. AutosaveModeChanged notifications then create the panel for Manual and destroy
 * it for Automatic.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;
using RemotingServicesNs;


public class ToggleDebugPanel : GlobalNotificationListener
{
    private UnityEngine.GameObject DebugPanelObject;

    public UnityEngine.GameObject DebugPanelPrefab;

    // Use this for initialization
    protected override void Start()
    {
        var debugPanel = GetComponentInChildren<DebugPanel>();
        if (debugPanel != null)
        {
            Destroy(debugPanel.gameObject);
        }
        base.Start();
    }

    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.AutosaveModeChanged:
                {
                    var mode = _Sys.AutosaveMode;
                    switch (mode)
                    {
                        case _Sys.AutosaveModeId.Automatic:
                            {
                                Destroy(DebugPanelObject);
                            } break;
                        case _Sys.AutosaveModeId.Manual:
                            {
                                // Unity's == treats a destroyed object as null. So switching back
                                // to Manual after Automatic creates a fresh panel, and repeated
                                // Manual notifications do not stack copies.
                                if (DebugPanelObject == null)
                                {
                                    // NGUITools.AddChild instantiates the prefab as a child of
                                    // this object.
                                    DebugPanelObject = NGUITools.AddChild(gameObject, DebugPanelPrefab);
                                }
                            } break;
                    }
                } break;
        }
    }


}
