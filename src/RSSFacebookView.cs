/*
 * Prompt offering a Facebook connection. Each of the three buttons closes the dialog; "Not now"
 * and "Don't show again" also run the onCloseView callback.
 */
using UnityEngine;

public class RSSFacebookView : MonoBehaviour
{
	[SerializeField] private CloseAndScaleButton closeButton;

	/// <summary>
	/// Invoked without a null check, so a caller must assign it before either of the dismiss
	/// buttons can be clicked.
	/// </summary>
	public OnCloseView onCloseView;
	public delegate void OnCloseView();

	public void ConnectFacebookOnClick ()
	{
		// The Facebook connection flow is started only if an object tagged "FacebookSceneOpen"
		// exists; otherwise the dialog just closes.
		GameObject initManager = GameObject.FindGameObjectWithTag ("FacebookSceneOpen");
		if (initManager != null)
		{
			initManager.GetComponent<FacebookInitManager> ().FriendButtonClicked ();
		}
		closeButton.Close ();
	}
	
	public void NotNowOnClick ()
	{
		onCloseView ();
		closeButton.Close ();
	}

	public void DonotAgainOnClick ()
	{
		onCloseView ();
		// Saves the opt-out under the "DonotShowRSSFacebook" key.
		PlayerPrefs.SetInt ("DonotShowRSSFacebook", 1);
		closeButton.Close ();
	}
}
