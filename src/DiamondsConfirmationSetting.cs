/*
 * Syncs a settings toggle with the "GF_Diamonds_Confirmation" preference, which is stored as 1 for
 * on and 0 for off. The static getter treats a missing key or any value other than 1 as false.
 */
using UnityEngine;

public class DiamondsConfirmationSetting : MonoBehaviour {


	public UIToggle toggle;

	bool doOnce = false;

	void Start () {
		toggle.value = GetDiamondConfirmation();
		// doOnce is reset before onChange runs manually, so the first OnEnableDisableConfirmation
		// call only sets doOnce and does not write the preference at startup.
		doOnce = false;
		//to trigger On change method
		if(EventDelegate.IsValid(toggle.onChange))
			EventDelegate.Execute(toggle.onChange);
	}
	
	public static bool GetDiamondConfirmation(){
		
		int val = PlayerPrefs.GetInt("GF_Diamonds_Confirmation",0);
		
		if(val == 1)
			return true;
		else
			return false;
	}
		

	public void OnEnableDisableConfirmation(){
		if(!doOnce)
		{
			doOnce = true;
			return;
		}

		// UIToggle.current is the toggle raising the event, so this handler must be invoked from a
		// toggle's onChange.
		if(UIToggle.current.value)
		{
			EnableConfirmation(true);
		}
		else
		{
			EnableConfirmation(false);
		}
	}
	
	void EnableConfirmation(bool val)
	{
		if(val)
		{
			PlayerPrefs.SetInt("GF_Diamonds_Confirmation",1);
		}
		else
		{
			PlayerPrefs.SetInt("GF_Diamonds_Confirmation",0);
		}
	}
}
