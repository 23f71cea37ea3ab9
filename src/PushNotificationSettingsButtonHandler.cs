/*
 * Stores three push-notification switches (crop, machine, boat) in PlayerPrefs as 1 or 0 and binds
 * them to UI toggles. Start loads the saved values into the toggles and fires their onChange
 * handlers. The static getters let other code read the switches without this component. A shared
 * doOnce flag makes the handlers skip their first call after Start.
 */
using UnityEngine;

public class PushNotificationSettingsButtonHandler : MonoBehaviour
{
    /// <summary>
    /// Saved settings live under these key strings; changing them drops previously saved choices.
    /// </summary>
    public static string PushNotificaion_Crop_Key = "GF_PN_Crop";
    public static string PushNotificaion_Machine_Key = "GF_PN_Machine";
    public static string PushNotificaion_Boat_Key = "GF_PN_Boat";
 
	public UIToggle toggleCrop;
    public UIToggle toggleMachine;
    public UIToggle toggleBoat;

    private bool doOnce;
    private void Start(){
        toggleCrop.value = GetCropConfirmation();
        toggleMachine.value = GetMachineConfirmation();
        toggleBoat.value = GetBoatConfirmation();

        // Reset before firing the handlers below, so the next handler call is swallowed instead of
        // writing.
        doOnce = false;
     
        if (EventDelegate.IsValid (toggleCrop.onChange)) {
            EventDelegate.Execute (toggleCrop.onChange);
        }
        if (EventDelegate.IsValid (toggleMachine.onChange)) {
            EventDelegate.Execute (toggleMachine.onChange);
        }
        if (EventDelegate.IsValid (toggleBoat.onChange)) {
            EventDelegate.Execute (toggleBoat.onChange);
        }
    }
	
    #region Get
    public static bool GetCropConfirmation(){
        // A missing key reads as 0, so every switch defaults to off; any value other than 1 also
        // counts as off.
        int returnValue = PlayerPrefs.GetInt(PushNotificaion_Crop_Key,0);
        if(returnValue == 1){
            return true;
        }
        return false;
    }
	
    public static bool GetMachineConfirmation(){
        int returnValue = PlayerPrefs.GetInt(PushNotificaion_Machine_Key,0);
        if(returnValue == 1){
            return true;
        }
        return false;
    }
	
    public static bool GetBoatConfirmation(){
        int returnValue = PlayerPrefs.GetInt(PushNotificaion_Boat_Key,0);
        if(returnValue == 1){
            return true;
        }
        return false;
    }
    #endregion

    #region Set
    public void OnEnableDisableCropConfirmation(){
        // doOnce is one flag for all three handlers: only the first handler call after Start
        // returns early, and every later call from any toggle is saved.
        if(!doOnce){
            doOnce = true;
            return;
        }
			// Reads UIToggle.current, the toggle that raised the event, while the machine and boat
			// handlers read their own toggle fields.
			if (UIToggle.current.value)
			{
				EnableCropConfirmation (true);
			}
			else
			{
				EnableCropConfirmation (false);
			}
    }
	
    public void OnEnableDisableMachineConfirmation(){
        if(!doOnce){
            doOnce = true;
            return;
        }
			if (toggleMachine.value)
			{
				EnableMachineConfirmation (true);
			} else
			{
				EnableMachineConfirmation (false);
			}
    }
	
    public void OnEnableDisableBoatConfirmation(){
        if(!doOnce){
            doOnce = true;
            return;
        }
			if (toggleBoat.value)
			{
				EnableBoatConfirmation (true);
			}
			else
			{
				EnableBoatConfirmation (false);
			}
    }
    #endregion
	
    #region Enable
    void EnableCropConfirmation(bool val){
        if(val){
            PlayerPrefs.SetInt(PushNotificaion_Crop_Key , 1);
        }else{
            PlayerPrefs.SetInt(PushNotificaion_Crop_Key , 0);
        }
    }
	
    void EnableMachineConfirmation(bool val){
        if(val){
            PlayerPrefs.SetInt(PushNotificaion_Machine_Key , 1);
        }else{
            PlayerPrefs.SetInt(PushNotificaion_Machine_Key , 0);
        }
    }
	
    void EnableBoatConfirmation(bool val){
        if(val){
            PlayerPrefs.SetInt(PushNotificaion_Boat_Key , 1);
        }else{
            PlayerPrefs.SetInt(PushNotificaion_Boat_Key , 0);
        }
    }
    #endregion

}
