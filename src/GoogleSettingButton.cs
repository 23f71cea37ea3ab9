/*
 * Settings button for Google Play Game Services sign-in. The label reads "Connected" with a green
 * background and the user-id row when signed in, "Connect" otherwise. A click on "Connected"
 * confirms, then DisconnectAction clears the stored Google id, signs out, ports the game to the
 * device id and closes the panel. A click on "Connect" authenticates, asking first when a Facebook
 * session is valid; success with a usable id shows the Google game UI and stores a PlayerPrefs
 * flag.
 */
using UnityEngine;

public class GoogleSettingButton : MonoBehaviour {
	
	/// <summary>
	/// These are the label texts, and the label text alone selects the OnClick branch.
	/// </summary>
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
		
		if (Prime31.PlayGameServices.isSignedIn ()) {
			label.text = DISCONNECTED;
			udid.SetActive(true);
			bgSprite.color = new Color(0.4f, 0.8f, 0.25f);
			udidLabel.text = GameController.GetUserId (null);
		} else {
			label.text = CONNECTED;
			bgSprite.color = Color.white;
			udidLabel.text = GameController.GetUserId (null);
		}
	}

	public void OnGoogleAuthenticateSuccess(string googleId)
	{
		// An id of null or at most one character is ignored, but the handler still unsubscribes
		// below.
		if (googleId != null && googleId.Length>1) {
			GameManager.Instance.ShowGoogleGameUI (googleId);
			PlayerPrefs.SetInt("gf_googleConnect_key",1);
		}

		// Unsubscribes after the first success so later authentications from elsewhere do not
		// reach this button.
		Prime31.GPGManager.authenticationSucceededEvent -= OnGoogleAuthenticateSuccess;
	}

	// Login to Google
	public void OnAuthenticateButtonClick()
	{
		Prime31.PlayGameServices.authenticate();
		// Removing before adding keeps a single subscription even after repeated taps.
		Prime31.GPGManager.authenticationSucceededEvent -= OnGoogleAuthenticateSuccess;
		Prime31.GPGManager.authenticationSucceededEvent += OnGoogleAuthenticateSuccess;
	}

	void OnDestroy()
	{
		// The event is static, so the handler is removed when this object goes away.
		Prime31.GPGManager.authenticationSucceededEvent -= OnGoogleAuthenticateSuccess;
	}

	void OnClick() {
		if (label.text.Equals (DISCONNECTED)) {
			GFUtil.ShowConfirmationDialog("Warning","Are you sure to disconnect","DisconnectAction",this);
		}else if(label.text.Equals(CONNECTED)){
			// Authenticating with Google while a Facebook session is valid first asks the player
			// to accept losing the Facebook connection.
			if(FacebookCombo.isSessionValid())
			{
				GFUtil.ShowConfirmationDialog("Warning","You will be disconnected from Facebook. ","OnAuthenticateButtonClick",this);
			}else{
				OnAuthenticateButtonClick();
			}
		}
	}

	public void DisconnectAction()
	{
		// Clears the flag that OnGoogleAuthenticateSuccess set to 1.
		PlayerPrefs.SetInt("gf_googleConnect_key",0);
		GameController.MY_GOOGLE_ID=string.Empty;
		Prime31.PlayGameServices.signOut();
		GameManager.Instance.PortCurrentGameToDeviceId();
		closeButton.Close();
	}
}
