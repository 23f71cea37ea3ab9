// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms(.Impl)): a local platform whose user
// is signed in only after Authenticate, with id and name from Engine.SocialUserId / Engine.SocialUserName.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		void ReportProgress(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void Authenticate(ILocalUser user, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void LoadAchievements(Action<IAchievement[]> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class UserProfile : IUserProfile
	{
		protected string m_UserName = "Uninitialized", m_ID = "0";
		protected bool m_IsFriend;
		protected UserState m_State = UserState.Offline;
		protected Texture2D m_Image = new Texture2D(32, 32);
		public string userName { get { return m_UserName; } }
		public string id { get { return m_ID; } }
		public bool isFriend { get { return m_IsFriend; } }
		public UserState state { get { return m_State; } }
		public Texture2D image { get { return m_Image; } }
	}

	public class LocalUser : UserProfile, ILocalUser
	{
		bool m_Authenticated;
		public static LocalUser Current = new LocalUser();
		internal static void ResetLocal() { Current = new LocalUser(); }

		public void Authenticate(Action<bool> callback)
		{
			m_Authenticated = true;
			m_ID = Engine.SocialUserId;
			m_UserName = Engine.SocialUserName;
			m_State = UserState.Online;
			callback?.Invoke(true);
		}
		public void LoadFriends(Action<bool> callback) { callback?.Invoke(true); }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		public bool authenticated { get { return m_Authenticated; } }
		public bool underage { get { return false; } }
	}

	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
		public void ReportProgress(Action<bool> callback) { Social.ReportProgress(id, percentCompleted, callback); }
	}

	public class Local : ISocialPlatform
	{
		public ILocalUser localUser { get { return LocalUser.Current; } }
		public void Authenticate(ILocalUser user, Action<bool> callback) { user.Authenticate(callback); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Social.progress[achievementID] = progress; callback?.Invoke(true); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(true); }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
		/// <summary>
		/// Always hands back an empty array, even for ids stored through ReportProgress. Unity's
		/// local platform returns the achievements it was given.
		/// </summary>
		public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		static ISocialPlatform active;
		internal static void ResetSocial() { active = null; progress.Clear(); }
		public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double p, Action<bool> callback) { Active.ReportProgress(achievementID, p, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
	}
}
