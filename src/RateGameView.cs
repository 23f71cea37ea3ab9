/*
 * Rate-the-game prompt that records the player's choice under the "IsRatePopupShown" PlayerPrefs
 * key before closing.
 */
using UnityEngine;

public class RateGameView : MonoBehaviour
{
	[SerializeField] CloseAndScaleButton closeButton;

	public void RateNowButtonOnClick()
	{
		EtceteraAndroid.openReviewPageInPlayStore (false);
		// Accepting stores 5, while "Later" stores 1, so code reading the key can tell the two
		// choices apart.
		PlayerPrefs.SetInt ("IsRatePopupShown", 5);
		closeButton.Close ();
	}

	public void LaterButtonOnClick()
	{
		PlayerPrefs.SetInt ("IsRatePopupShown", 1);
		closeButton.Close ();
	}

	private void Shown()
	{
	}
}
