/*
 * Schedules local Android notifications when the app goes to the background and cancels them when
 * it comes back. It covers three events: all plant tiles ready, all machine slots ready, and the
 * boat about to leave. Each scheduled notification's id is stored in PlayerPrefs under its own key
 * so a later cancel can find it, even after a restart, with -1 meaning none stored.
 * SetPushNotifications schedules an event only when that event's setting, on by default, allows
 * it. Start and the resume branch of OnApplicationPause both clear every pending notification
 * first.
 */
using UnityEngine;

public class ScriptPushNotification : MonoBehaviour 
{
	/// <summary>
	/// Set in Start, so it is null until this component's Start has run.
	/// </summary>
	public static ScriptPushNotification instance;
	long boatNotificationTime;
	long waitTime = 43200L;
	/// <summary>
	/// Seconds per hour, used to move the boat reminder one hour ahead of departure.
	/// </summary>
	long secondInOneHours = 3600L;
	// Use this for initialization
	void Start () {
	
		instance = this;
		ClearAllNotifications ();
	}

	void ClearAllNotifications()
	{
		Debug.Log ("clear all notification");
		CancelPlantNotification ();

		CancelMachineNotification ();

		CancelBoatNotification ();

		// Runs after the per-event cancels, so it also removes notifications whose ids were never
		// stored.
		EtceteraAndroid.cancelAllNotifications ();
	}

	void CancelPlantNotification()
	{
		int previouslyDisplayedNotification = PlayerPrefs.GetInt ("PlantNotificationId", -1);
		
			if(previouslyDisplayedNotification != -1){
				
				EtceteraAndroid.cancelNotification (previouslyDisplayedNotification);
			}
	}

	void DisplayNotificationOfPlant ()
	{
		long remainingTime = ServerGameManager.getInstance ().getMaxRemainingTimeOfTiles ();

		// Nothing is scheduled when the remaining time is zero or negative, so crops that are
		// already ready raise no notification.
		if (remainingTime > 0) {
		
			int scheduleId = EtceteraAndroid.scheduleNotification ((long)remainingTime, "Ganja Farm", "All weed plants are ready to collect!", "All Plants are ready to collect!", "my-special-data", -1);

			PlayerPrefs.SetInt("PlantNotificationId",scheduleId);
      	}
}

	void CancelMachineNotification()
	{
		int previouslyDisplayedNotification = PlayerPrefs.GetInt ("MachineNotificationId", -1);
		
		if(previouslyDisplayedNotification != -1){
			
			EtceteraAndroid.cancelNotification (previouslyDisplayedNotification);
		}
	}

	void DisplayNotificationOfMachine ()
	{
		long remainingTime = ServerGameManager.getInstance ().getMaxRemainingTimeOfSlots ();

		if (remainingTime > 0) {
		
			int scheduleId = EtceteraAndroid.scheduleNotification ((long)remainingTime, "Ganja Farm", "All Products are ready to collect!", "All Machine Products are ready to collect!", "my-special-data", -1);
			
			PlayerPrefs.SetInt("MachineNotificationId",scheduleId);
		}
    }


	void CancelBoatNotification()
	{
		int previouslyDisplayedNotification = PlayerPrefs.GetInt ("BoatNotificationId", -1);
		
		if(previouslyDisplayedNotification != -1){
			
			EtceteraAndroid.cancelNotification (previouslyDisplayedNotification);
		}
	}

	void DisplayNotificationOfBoat ()
	{
		// Boat reminders are only for users at level 22 or above, and only while the boat is in
		// the Arrived state.
		if (GameStateManager.Instance ().User.Level < 22)
						return;

		if (BoatManager.getInstance ().GetBoatState () != BoatManager.BoatState.Arrived)
						return;

		long arrivalTime = System.Convert.ToInt64 (BoatManager.getInstance ().boatModel.arrivalTime);
		long departureTime=System.Convert.ToInt64 (BoatManager.getInstance ().boatModel.departureTime);
		long boatLeaveTime = GFUtil.getRemainingTime (arrivalTime, departureTime);

	// With 10800 seconds left the reminder fires after 7200, one hour before departure. At 7200 or
	// less nothing is scheduled, because the test is strictly greater than two hours.
	if (boatLeaveTime > secondInOneHours * 2) {
		boatLeaveTime -= secondInOneHours;
						int scheduleId = EtceteraAndroid.scheduleNotification ((long)boatLeaveTime, "Ganja Farm", "Boat will leave in one hour, Hurry up!", "Boat will leave in one hour, Hurry up!", "my-special-data", -1);
		
						PlayerPrefs.SetInt ("BoatNotificationId", scheduleId);
				}
	}

	public void SetPushNotifications()
	{
		// The default of 1 treats a missing setting as enabled; the same holds for the next two
		// checks.
		if (PlayerPrefs.GetInt (PushNotificationSettingsButtonHandler.PushNotificaion_Crop_Key, 1) == 1) {
			DisplayNotificationOfPlant ();
		}		

		if (PlayerPrefs.GetInt (PushNotificationSettingsButtonHandler.PushNotificaion_Machine_Key, 1) == 1) {
			DisplayNotificationOfMachine ();			
		}

		if (PlayerPrefs.GetInt (PushNotificationSettingsButtonHandler.PushNotificaion_Boat_Key, 1) == 1) {
			DisplayNotificationOfBoat ();
		}		
	}

	void OnApplicationPause(bool pauseStatus)
    {
		// pauseStatus is false when the app resumes, which clears reminders; going to the
		// background schedules them.
		if (!pauseStatus)
						ClearAllNotifications ();
				else
						SetPushNotifications ();
    }
}
