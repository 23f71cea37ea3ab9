/*
 * Provides a static publish/subscribe hub. Callers pass an id from one of three enum families to
 * an overloaded Notify. It raises that family's plain event and, when a parameter type is
 * supplied, the family's extended event carrying the type and value. All state lives in six static
 * delegates shared by the whole process.
 */
using System;
using UnityEngine;

public class GlobalNotifier
{
	public enum NotificationId
	{
		TutorialComplete,
		TutorialStart,
		GameLoaded,
		GameCreated,
		GameDataExists,
		DoPauseGame,
		GamePaused,
		DoShowRewardedVideo,
		RewardedVideoShown,
		DoResumeGame,
		GameResumed,
		LocalOnlyModeChanged,
		DoResetTimeToCompleteTicket,
		ToggleApplovinTestConsole,
		AutosaveModeChanged,
		DoReadFromPrefs,
		DoSaveToPrefs,
		DoForceAutosaveNow,
		FacebookConnected,
		OpenFriendsFarm,
		FriendsFarmSceneAwaken,
		FriendsFarmSceneStarting,
		FriendsFarmSceneStarted,
		DoCloseFriendsFarm,
		FriendsFarmSceneReadyToDestroy,
		ShowMainScreen,
		HideMainScreen,
		DoFaderSceneHidingAnimation,
		DoFaderSceneAppearanceAnimation,
		SpecialOfferExpired,
		ResumeGameSucess,
	}

	public enum DataChangedNotificationId
	{
		NothingChanged,
		SomethingChanged,
		BarnItemsQuantityChanged,
		DiamondsChanged,
		CashChanged,
		LevelChanged,
		DiamondsBought,
		ExperienceChanged,
		GoalExperienceChanged,
		SpecialOfferExpired,
	}

	public enum GameplayNotificationId
	{
		DecorationPlaced,
		FieldUnlocked,
		MachinePlaced,
		MachineUpgraded,
		MachineProductionStarted,
		MachineProductionFinished,
		AchiewedAchewement,
		PlantPlaced,
		PlantCompleted,
		HarvestingFinished,
	}

	/// <summary>
	/// Each event starts with a do-nothing handler, so raising it needs no null check even when
	/// nothing has subscribed; the extended handlers also log the id and parameter type.
	/// </summary>
	public static event Action<NotificationId> NotificationEvent = id => { };
	public static event Action<NotificationId, Type, object> ExtNotificationEvent = (id, paramType, param) => { _SysNs._LOG.Info("Got extended notification " + id.ToString() + " type " + paramType.ToString()); };

	public static event Action<DataChangedNotificationId> DataChangedEvent = id => { };
	public static event Action<DataChangedNotificationId, Type, object> ExtDataChangedEvent = (id, paramType, param) => { _SysNs._LOG.Info("Got extended notification " + id.ToString() + " type " + paramType.ToString()); };

	public static event Action<GameplayNotificationId> GameplayEvent = id => { };
	public static event Action<GameplayNotificationId, Type, object> ExtGameplayEvent = (id, paramType, param) => { _SysNs._LOG.Info("Got extended notification " + id.ToString() + " type " + paramType.ToString()); };
	
	public static void Notify(NotificationId id)
	{
		NotificationEvent(id);
	}

	/// <summary>
	/// Raises the plain event first, then the extended one with typeof(T), so both fire even when
	/// param is null.
	/// </summary>
	public static void Notify<T>(NotificationId id, T param)
	{
		Notify(id);
		ExtNotificationEvent(id, typeof(T), param);
	}

	/// <summary>
	/// Unlike the generic overload, this raises only one event: the plain one when both type and
	/// value are null, otherwise just the extended one.
	/// </summary>
	public static void Notify(NotificationId id, Type paramType, object param)
	{
		if (paramType == null && param == null)
		{
			Notify(id);
		}
		else
		{
			ExtNotificationEvent(id, paramType, param);
		}
	}

	public static void Notify(DataChangedNotificationId id)
	{
		DataChangedEvent(id);
	}

	/// <summary>
	/// typeof(T) is never null, so both events fire; e.g.
	/// Notify(DataChangedNotificationId.CashChanged, 100) raises DataChangedEvent(CashChanged),
	/// then ExtDataChangedEvent(CashChanged, typeof(int), 100).
	/// </summary>
	public static void Notify<T>(DataChangedNotificationId id, T param)
	{
		Notify(id, typeof(T), param);
	}

	/// <summary>
	/// Always raises the plain event; the extended one follows only when paramType is non-null,
	/// whatever param holds.
	/// </summary>
	public static void Notify(DataChangedNotificationId id, Type paramType, object param)
	{
		DataChangedEvent(id);
		if (paramType != null) ExtDataChangedEvent(id, paramType, param);
	}

	public static void Notify(GameplayNotificationId id)
	{
		GameplayEvent(id);
	}

	public static void Notify<T>(GameplayNotificationId id, T param)
	{
		Notify(id, typeof(T), param);
	}

	/// <summary>
	/// Same order as the data-changed overload: the plain event always fires, and the extended one
	/// only with a non-null paramType.
	/// </summary>
	public static void Notify(GameplayNotificationId id, Type paramType, object param)
	{
		GameplayEvent(id);
		if (paramType != null) ExtGameplayEvent(id, paramType, param);
	}
}
