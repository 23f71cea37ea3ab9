/*
 * Logs the click and opens the Helpshift conversation screen through a static script instance.
 */
using UnityEngine;

public class ContactUsButtonClickListener : MonoBehaviour {

	void OnClick () {

		Debug.Log("contact us button clicked");
		
		HelpshiftExampleScript.helpShiftScript.onShowConversationClick();
		
	}
}
