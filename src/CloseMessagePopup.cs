/*
 * Closes its popup through the linked CloseAndScaleButton's Close.
 */
using UnityEngine;

public class CloseMessagePopup : MonoBehaviour {

	public CloseAndScaleButton closeAndScale;

	public void OnClick()
	{
		closeAndScale.Close();
	}

}
