// Stand-in for Prime31's Play Game Services plug-in (PlayGameServices, GPGManager) and its
// P31RestKit Utils.logObject: the local user signs in when the game asks; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		// Setting of the player or a test: the id the local user signs in with.
		public static string LocalUserId = "gpg-local-user";
		public static readonly List<string> UnlockedAchievements = new List<string>();
		static bool signedIn;

		public static void authenticate()
		{
			signedIn = true;
			// Callers subscribe right after this call, so the answer comes on the next frame.
			NextFrame.Run(() => GPGManager.RaiseAuthenticationSucceeded(LocalUserId));
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void signOut()
		{
			signedIn = false;
		}

		public static void showAchievements()
		{
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			UnlockedAchievements.Add(achievementId);
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;

		internal static void RaiseAuthenticationSucceeded(string userId)
		{
			if (authenticationSucceededEvent != null)
				authenticationSucceededEvent(userId);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}

	// Runs an answer once on the next engine frame, as the plug-ins' native callbacks arrive later.
	internal static class NextFrame
	{
		internal static void Run(Action action)
		{
			Action handler = null;
			handler = () => { Engine.OnFrame -= handler; action(); };
			Engine.OnFrame += handler;
		}
	}
}
