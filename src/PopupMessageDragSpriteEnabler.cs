using UnityEngine;

// Hides the drag sprite while the message text
// is shorter than 250 characters
[AddComponentMenu("Briberia Ixsazo/PopupMessageDragSpriteEnabler")]
public class PopupMessageDragSpriteEnabler : MonoBehaviour {

	public UILabel messageLabel;
	
	public void Update () {
		
		// Texts under 250 characters collapse the drag sprite to zero scale; this check runs every
		// frame, so the sprite follows label changes immediately.
		if(messageLabel.text.Length < 250 ) {
			transform.localScale = new Vector3(0, 0, 0);;
		}
		else {
			// Restores the visible size of 380 by 250 whenever the text reaches 250 characters or
			// more.
			transform.localScale = new Vector3(380, 250, 0);;
		}
	}
}
