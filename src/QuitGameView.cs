/*
 * Quit confirmation dialog. "Yes" hides the buttons, posts the game state to the server, schedules
 * push notifications, shows a short saving countdown and then quits the application. "No" simply
 * closes the dialog.
 */
using UnityEngine;
using System.Collections;

public class QuitGameView : MonoBehaviour {
	
	public CloseAndScaleButton closeAndScaleButton;
	[SerializeField]private UILabel savingLabel;
	[SerializeField]private UILabel counterLabel;
	public GameObject buttons;

	public void YesButtonOnClick(){
		buttons.SetActive (false);

		// Saving server state data
		Singleton<SCGameStateHandler>.Instance.postGameState (false);
		// Setting Push Notifications
		ScriptPushNotification.instance.SetPushNotifications ();

		counterLabel.enabled = true;
		savingLabel.text = "Saving in progress...";
		counterLabel.text = "3";
		StartCoroutine (StartCounter ());
	}

	IEnumerator StartCounter()
	{
		// Counts down from 0, not from 3: after one second the label switches from "3" to "0", the
		// loop ends and the application quits.
		int i = 0;
		while (i>=0) {
		yield return new WaitForSeconds(1.0f);
			counterLabel.text = i+"";
			i--;
		}
		Application.Quit ();
	}
	
	public void NoButtonOnClick(){
		closeAndScaleButton.Close();
	}
}
