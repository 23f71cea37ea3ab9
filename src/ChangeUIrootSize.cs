/*
 * Button click handler: adds val pixels, which may be negative, to the shared
 * GameController.screenHeight and logs it beside the device's Screen.height.
 */
using UnityEngine;


[AddComponentMenu ("Sample Author/ChangeUIrootSize")]
public class ChangeUIrootSize : MonoBehaviour
{
		public int val;

		public void OnClick ()
		{
				GameController.screenHeight += val;
				Debug.Log ("Screen Height Max is now: " + GameController.screenHeight + " px.\nMobile height is: " + Screen.height);
		}

}
