/*
 * Settings button that reflects the Facebook session state. At start, a valid session sets the
 * label to "Connected" with a green background and shows the user-id row; otherwise the label
 * reads "Connect" on white. A click then branches on that label text: "Connected" asks for
 * confirmation before DisconnectAction logs out and ports the game to the device id, while
 * "Connect" forwards to the tagged FacebookInitManager and closes the panel.
 */
using UnityEngine;

public class FacebookSettingButton : MonoBehaviour {

	private const string CONNECTED="Connect";
	private const string DISCONNECTED="Connected";
	
	[SerializeField]
	private UILabel label;

	[SerializeField]
	private UISprite bgSprite;

	[SerializeField]
	private CloseAndScaleButton closeButton;

	[SerializeField]
	private GameObject udid;
	[SerializeField]
	private UILabel udidLabel;
	
	// Use this for initialization
	void Start () {

		if (FacebookCombo.isSessionValid ()) {
			label.text = DISCONNECTED;
			udid.SetActive(true);
			bgSprite.color = new Color(0.4f, 0.8f, 0.25f);
			// The user id is filled in both states; only the row's visibility differs.
			udidLabel.text = GameController.GetUserId (null);
		} else {
			label.text = CONNECTED;
			bgSprite.color = Color.white;
			udidLabel.text = GameController.GetUserId (null);
		}
	}
	
	void OnClick() {
		
		// The branch follows the label text set in Start, not a fresh session check.
		if (label.text.Equals (DISCONNECTED)) {
			GFUtil.ShowConfirmationDialog("Warning","If you disconnect facebook features will not work. All data get saved after restart, so please make sure to restart first before disconnecting", "DisconnectAction",this);
		}else if(label.text.Equals(CONNECTED)){
			GameObject temp1 = GameObject.FindGameObjectWithTag("FacebookSceneOpen");
			if(temp1 != null)
			{
				temp1.GetComponent<FacebookInitManager>().FriendButtonClicked();
			}

			closeButton.Close();
		}
	}

	public void DisconnectAction()
	{
		// The permission flag is cleared before logout so a later login requests permissions
		// again.
		FriendsController.isLoginPermissionAssigned = false;
		FacebookCombo.logout ();
		GameManager.Instance.PortCurrentGameToDeviceId ();
		closeButton.Close ();
	}
	
}
