/*
 * Shares an invite through the Android native share intent and pays a cash reward capped per day.
 * Start writes the invite image once and resets the daily counter. Each click shares, spends one
 * invite, and shows the reward popup or the no-bonus popup 0.8 seconds later.
 */
using UnityEngine;
using System.IO;
using System;

public class InviteSocial: MonoBehaviour {

	private const string REMAINING_INVITES = "remainingInvites";
	public static InviteSocial instance;
	
	int dailyMaxInvites = 10;
	public Texture2D texture;
	
	string inviteImageName = "inviteimage.png";
	
	void Start()
	{  
        instance = this;

		//Creating invite image on first call
		if(PlayerPrefs.GetInt("inviteDay", -1) == -1)
		{
			byte[] bytes = texture.EncodeToPNG();
			string filePath =  Application.persistentDataPath+"/"+inviteImageName;
			
			File.WriteAllBytes(filePath, bytes);
		}
		
		System.DateTime todayDate = System.DateTime.Today;
		
		// Compares only the day of the month. A stored 14 with today's date the 15th restores the
		// counter to dailyMaxInvites.
		if(PlayerPrefs.GetInt("inviteDay", -1) != todayDate.Date.Day)
		{
			PlayerPrefs.SetInt("inviteDay", todayDate.Date.Day);
			PlayerPrefs.SetInt(REMAINING_INVITES, dailyMaxInvites);
		}
	}
	public void ApplyClickAction()
	{
		string filePath = Application.persistentDataPath+"/"+inviteImageName;
		EtceteraAndroid.shareWithNativeShareIntent("Ganja Farmer - Play this cool WEED game! https://play.google.com/store/apps/details?id=com.ganja.ganjafarm&hl=nl", "Invite Friends", "Invite Friends Now!", filePath);
		
		if(IsSharingAvialable())
		{
			Invoke ("ShowCoinsPopup", 0.8f);
		}
		else
		{
			Invoke ("ShowNoBonusPopup", 0.8f);
		}
		
	}	
	
	private void ShowCoinsPopup()
	{
		GameController.AddData("cash", 100);
		GameController.PopupMessage(Localization.Get("Thank you!"), Localization.Get("Got100Cash"), Localization.Get("Okay"));
	}
	
	private void ShowNoBonusPopup()
	{
		GameController.PopupMessage(Localization.Get("Thank you!"), Localization.Get("Only10Shares"), Localization.Get("Okay"));
	}
	/// <summary>
	/// Decrements and saves the counter as a side effect. With 0 left it returns false and no cash
	/// is added.
	/// </summary>
	private bool IsSharingAvialable()
	{
		int remainingInvites = PlayerPrefs.GetInt(REMAINING_INVITES);
		
		if(remainingInvites > 0)
		{
			remainingInvites--;
			PlayerPrefs.SetInt(REMAINING_INVITES, remainingInvites);
			return true;
		}
		
		return false;
	}
}
