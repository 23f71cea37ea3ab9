/*
 * Shows Facebook session state on the child label "Field" and drives a two-step Facebook login.
 * Login first requests the email read permission. Once pre-login succeeds, it requests
 * user_friends through reauthorization. Reauthorization success sets showServerGameUI, which
 * Update consumes once to read the user's Facebook data.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/GoogleConnect")]
public class GoogleConnect : MonoBehaviour {
	public UILabel label;
	
	public bool showServerGameUI, shouldSelectGame, resultArrived, failedReturnParse;
	static System.Action cachedAction;
	// Use this for initialization
	void Start () {
		label = BabySitter.FindChild (gameObject,"Field").GetComponent<UILabel>();

		if (FacebookCombo.isSessionValid ()) {
			label.text = "Connected";
		} else {
			label.text = "Disconnected";
		}
	}
	
	void OnClick() {
	
	}

	void Login(){
		string[] fbReadPersmissions = new string[] { "email" };
		FacebookCombo.loginWithReadPermissions(fbReadPersmissions);
		// Handlers are added after the login call, and each Login call subscribes another pair.
		FacebookManager.preLoginSucceededEvent += () => {
			string[] readPerm = new string[] { "user_friends" };
			FacebookCombo.reauthorizeWithPublishPermissions(readPerm, FacebookSessionDefaultAudience.OneToFriends);
		};

		FacebookManager.reauthorizationSucceededEvent += () => {
			showServerGameUI = true;
		};
	}
	
	// Update is called once per frame
	void Update () {
		// The label is only ever switched to "Connected" here, never back.
		if (FacebookCombo.isSessionValid ()) {
			label.text = "Connected";
		}
		if (showServerGameUI) {
			// The flag is cleared before the read, so each reauthorization starts a single read.
			showServerGameUI = false;
			FacebookExt.ReadFacebookData (ReadFacebookData);
		}
	}

	private void ReadFacebookData(FacebookMeResult mResult)
	{
		if (mResult != null) {

		}
	}
}
