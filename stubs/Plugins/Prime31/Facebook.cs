// Stand-in for Prime31's Facebook plug-in (FacebookCombo, FacebookManager, Facebook and its
// result classes): no session until the game logs in; then the local user of the settings below
// is signed in with the permissions asked for, and has no friends.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	OneToFriends,
	Everyone
}

public static class FacebookCombo
{
	public static readonly List<string> Calls = new List<string>();
	static bool sessionValid;
	static readonly List<object> permissions = new List<object>();

	public static void init()
	{
		Calls.Add("init");
	}

	public static bool isSessionValid()
	{
		return sessionValid;
	}

	public static void loginWithReadPermissions(string[] perms)
	{
		sessionValid = true;
		Grant(perms);
		// Callers subscribe to the events right after this call, so they are raised on the next frame.
		Prime31.NextFrame.Run(FacebookManager.RaisePreLoginSucceeded);
	}

	public static void reauthorizeWithPublishPermissions(string[] perms, FacebookSessionDefaultAudience audience)
	{
		if (!sessionValid)
			return;
		Grant(perms);
		Prime31.NextFrame.Run(FacebookManager.RaiseReauthorizationSucceeded);
	}

	static void Grant(string[] perms)
	{
		foreach (string perm in perms)
		{
			if (!permissions.Contains(perm))
				permissions.Add(perm);
		}
	}

	public static List<object> getSessionPermissions()
	{
		return new List<object>(permissions);
	}

	public static void logout()
	{
		sessionValid = false;
		permissions.Clear();
	}

	public static void logEvent(string eventName, Dictionary<string, object> parameters)
	{
		Calls.Add("logEvent " + eventName);
	}

	public static void setAppVersion(string version)
	{
		Calls.Add("setAppVersion " + version);
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		Calls.Add("showDialog " + dialogType);
	}
}

public static class FacebookManager
{
	public static event Action preLoginSucceededEvent;
	public static event Action reauthorizationSucceededEvent;
	// No graph request is made by the stand-in, so this is never raised.
	public static event Action<object> graphRequestCompletedEvent;

	internal static void RaisePreLoginSucceeded()
	{
		if (preLoginSucceededEvent != null)
			preLoginSucceededEvent();
	}

	internal static void RaiseReauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();
	// Settings of the player or a test: the local user that a login signs in.
	public static string LocalUserId = "fb-local-user";
	public static string LocalUserName = "Player";

	public void getMe(Action<string, FacebookMeResult> completionHandler)
	{
		if (!FacebookCombo.isSessionValid())
		{
			completionHandler("no valid session", null);
			return;
		}
		completionHandler(null, new FacebookMeResult { id = LocalUserId, name = LocalUserName });
	}

	public void getFriends(Action<string, FacebookFriendsResult> completionHandler)
	{
		if (!FacebookCombo.isSessionValid())
		{
			completionHandler("no valid session", null);
			return;
		}
		completionHandler(null, new FacebookFriendsResult());
	}
}

public class FacebookMeResult
{
	public string id;
	public string name;

	public override string ToString()
	{
		return "FacebookMeResult id=" + id + " name=" + name;
	}
}

public class FacebookFriendsResult
{
	public List<FacebookFriend> data = new List<FacebookFriend>();
}

public class FacebookFriend
{
	public string id;
	public string name;
}
