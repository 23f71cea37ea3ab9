using System;
using UnityEngine;

namespace _SysNs
{
    /// <summary>
    /// Base class for clients side handlers of global notifications. 
    /// </summary>
    public abstract class GlobalNotificationListener : MonoBehaviour
    {
        /// <summary>
        /// Overrides must call the base method, or no notifications are received.
        /// </summary>
        protected virtual void Start()
        {
            Subscribe();
        }

        protected void Subscribe()
        {
            GlobalNotifier.NotificationEvent += OnNotification;
            GlobalNotifier.ExtNotificationEvent += OnExtNotification;
        }

        protected void UnSubscribe()
        {
            GlobalNotifier.NotificationEvent -= OnNotification;
            GlobalNotifier.ExtNotificationEvent -= OnExtNotification;
        }

        /// <summary>
        /// For internal usage only for buit-in events
        /// </summary>
        /// <param name="id"></param>
        protected abstract void OnNotification(GlobalNotifier.NotificationId id);

        public virtual void OnExtNotification(GlobalNotifier.NotificationId id, Type paramType, object param)
        {
        }

        /// <summary>
        /// Detaches from the static events; otherwise the notifier keeps calling handlers on
        /// destroyed objects.
        /// </summary>
        protected virtual void OnDestroy()
        {
            UnSubscribe();
        }
    }
}
