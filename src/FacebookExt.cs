/*
 * Fetches the current Facebook user through the Facebook plugin and reports it to a callback. With
 * an invalid session, or when getMe returns an error or no result, the callback receives null. On
 * success, result.id is stored in GameController.MY_FACEBOOK_ID before the callback runs, which
 * GameManager relies on.
 */
using System;
using MiniJSON;
using System.Diagnostics;

using _SysNs;

using Debug = UnityEngine.Debug;



public static class FacebookExt
{
    public static void ReadFacebookData(Action<FacebookMeResult> onFinish)
    {
        if (!FacebookCombo.isSessionValid())
        {
            _LOG.Warn("Facebook session is invalid");
            if (onFinish != null) onFinish(null);
            return;
        }

        Facebook.instance.getMe((error, result) =>
        {
            if (error == null && result != null)
            {
                Debug.Log("RefillFacebookFromPlugin done");
                _LOG.Warn(result.ToString());
            }
            else
            {
                Debug.Log("Can't refill facebook user id from plugin");
                onFinish(null);
                return;
            }

            GameController.MY_FACEBOOK_ID = result.id;
            onFinish(result);
        });
    }
}
