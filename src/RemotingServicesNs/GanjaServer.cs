/*
 * Acts as a static hub: components subscribe to NotificationEvent, and any code can broadcast a
 * NotificationId through Notify. It also tracks internet accessibility and announces only changes,
 * as LostConnection or RestoredConnection. It holds one shared Credentials object, into which
 * UpdateCredentials loads new values.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

namespace RemotingServicesNs
{
    public static class GanjaServer
    {
        public enum NotificationId
        {
            LostConnection,
            RestoredConnection,
            GotCredentials,

            DoRelogin,

            DoLoadAuthInfo,
            AuthInfoLoaded,

            DoSaveAuthInfo,
            AuthInfoSaved,

            DoLoadGameFromServerToDs,
            DoSaveGameFromDsToServer,

            DoSynchronize,
        }

        public delegate void NotificationDelegate(NotificationId id);
        /// <summary>
        /// The empty handler keeps the event non-null, so Notify can raise it when nobody is
        /// subscribed.
        /// </summary>
        public static event NotificationDelegate NotificationEvent = (id) => { };

        public static void Notify(NotificationId id)
        {
            NotificationEvent(id);
        }


        /// <summary>
        /// This starts false, so the first SetInternetAccessibility(true) sends RestoredConnection.
        /// </summary>
        public static bool isAccessible { get; private set; }

        public static void SetInternetAccessibility(bool IsInternetAccessible)
        {
            // Only a change sends a notification, so calling with true twice sends
            // RestoredConnection once.
            if (isAccessible != IsInternetAccessible)
            {
                isAccessible = IsInternetAccessible;
                Notify(isAccessible ? NotificationId.RestoredConnection : NotificationId.LostConnection);
            }
        }

        private static Credentials _credentials = new Credentials();

        public static bool IsGameJustCreated = false;


        public static Credentials AuthInfo
        {
            get
            {
                return _credentials;
            }
        }


        public static void UpdateCredentials(Credentials newCredentials)
        {
            // New values are loaded into the existing instance instead of replacing it, so
            // references taken from AuthInfo stay current.
            _credentials.LoadFromOtherPallet(newCredentials);
            _credentials.print("Updated credentials:");
        }

    }
}
