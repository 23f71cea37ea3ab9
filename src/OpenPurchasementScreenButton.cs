using UnityEngine;

///
/// Defines the open purchasement screen button class. Opens the purchasement screen on touch.
///
[AddComponentMenu("Example Dev/OpenPurchasementScreenButton")]
public class OpenPurchasementScreenButton : MonoBehaviour
{
	///
	/// Handles the ON_CLICK event and opens the purchasement screen.
	///
	void OnClick()
	{
		// Plays the tap sound and opens the purchase screen.
		AudioBox.PlayAudio("tap");
		GameController.OpenPurchasementScreen();
	}
}
