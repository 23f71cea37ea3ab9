/*
 * Opens the Helpshift FAQ screen when clicked, after logging the click.
 */
using UnityEngine;

public class FAQButtonClickListener : MonoBehaviour {

	void OnClick() {
		Debug.Log ("faq button clicked");
		HelpshiftExampleScript.helpShiftScript.onShowFAQsClick ();
	}
}
