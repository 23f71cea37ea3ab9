/*
 * Base for components that react to GanjaServer notifications. It subscribes in Start,
 * unsubscribes in OnDestroy, and hands every notification to the abstract OnNotification.
 * Subclasses overriding Start or OnDestroy must call the base method. Otherwise the static event
 * either never reaches them or keeps calling them after they are destroyed.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

namespace RemotingServicesNs
{
    public abstract class GanjaServerListener : UnityEngine.MonoBehaviour
    {

        // Use this for initialization
        protected virtual void Start()
        {
            Subscribe();
        }

        protected void Subscribe()
        {
            GanjaServer.NotificationEvent += OnNotification;
        }

        protected void UnSubscribe()
        {
            GanjaServer.NotificationEvent -= OnNotification;
        }

        protected virtual void OnDestroy()
        {
            UnSubscribe();
        }

        protected abstract void OnNotification(GanjaServer.NotificationId id);
    }
}
