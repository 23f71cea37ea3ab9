using UnityEngine;

///
/// Defines the on screen lable button class. Shows the message on touch.
///
[AddComponentMenu("Example Dev/OnScreenLableButton")]
public class OnScreenLableButton : MonoBehaviour
{
	
	public string message;
	public Vector2 margin;

	///
	/// Handles the ON_CLICK event and displays the on-screen lable at the defined position.
	///
	void OnClick()
	{
		// Margin offsets the message from the button's world position.
		GameController.DisplayOnScreenMessage(message, 
		                                      this.gameObject.transform.position.x + margin.x, 
		                                      this.gameObject.transform.position.y + margin.y);
	}
	
}
