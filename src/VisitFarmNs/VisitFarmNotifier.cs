using System;
using _SysNs;

namespace VisitFarmNs
{
    /// <summary>
    /// VisitFarmNotifier is designed to fire ui events
    /// </summary>
    public static class VisitFarmNotifier
    {
        /// <summary>
        /// The notification identifier.
        /// </summary>
        public enum NotificationId
        {
            OnFriendFarmDataRefreshed,
            DoActivateFriendFarmScene,
            OnCloseFriendFarmScene,
        }

        /// <summary>
        /// Listen to this event to get infornotification about -Notification
        /// </summary>
        public static event Action<NotificationId> NotificationEvent = id => { };
        /// <summary>
        /// Listen to this event to get information about -Notification increased with type and param
        /// </summary>
        public static event Action<NotificationId, Type, object> ExtNotificationEvent = (id, paramType, param) => { _LOG.Info("Got extended notification " + id.ToString() + " type " + paramType.ToString()); };

        /// <summary>
        /// Notify a specified id as notification event.
        /// </summary>
        /// <param name="id">Identifier.</param>
        public static void Notify(NotificationId id)
        {
            NotificationEvent(id);
        }

        /// <summary>
        /// Fires only the extended event. NotificationEvent subscribers are not called, unlike the
        /// three-argument overload.
        /// </summary>
        public static void Notify<T>(NotificationId id, T param)
        {
            ExtNotificationEvent(id, typeof(T), param);
        }

        /// <summary>
        /// Sends a specified id with optional param and "type of parameter". 
        /// The base event is fired first, the extended event follows when a parameter type is given
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="paramType">Type of param.</param>
        /// <param name="param">Param.</param>
        public static void Notify(NotificationId id, Type paramType, object param)
        {
            // The base event fires first. The extended event follows only for a non-null type, so
            // subscribers to both get two calls.
            Notify(id);
            if(paramType != null)
            {
                ExtNotificationEvent(id, paramType, param);
            }
        }
    }
}
