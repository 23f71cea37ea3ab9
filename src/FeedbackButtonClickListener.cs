/*
 * Sends feedback through GFUtil when the contact button is clicked.
 */
using UnityEngine;

public class FeedbackButtonClickListener : MonoBehaviour {

	void OnClick() {
		Debug.Log ("contact us button clicked");
		GFUtil.SendFeedbackForAndorid ();
	}
}
