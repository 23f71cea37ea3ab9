/*
 * Static helpers for the current user's data. ResetUser goes through ResetUserAuthInfo, which only
 * logs the keys held in GanjaServer.AuthInfo.Data, or logs an error when that data is null.
 * LogCurrentUser and Reconnect have empty bodies.
 */
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using _SysNs;

namespace RemotingServicesNs
{
    public static class GanjaUserData
    {

        public static void ResetUser()
        {
            ResetUserAuthInfo();
        }

       

        public static void ResetUserAuthInfo()
        {
            var authInfoData = GanjaServer.AuthInfo.Data;
            _LOG.Info("-- ResetUserAuthInfo ---");
            if (authInfoData == null)
            {
                // When running in the editor, null data is reported as normal.
                _LOG.Err("Got null authInfoData. " + (UnityEngine.Application.isEditor ? "normal for editor" : "Did not received data"));
                return;
            }


            foreach (var CurrentKey in authInfoData)
            {
                _LOG.Info(CurrentKey.Key);
            }
        }
        public static void LogCurrentUser()
        {

        }


        public static void Reconnect()
        {
        }
    }
}
