using UnityEngine;

///
/// Defines the open URL button class. Opens the device browser with the defined URL.
///
[AddComponentMenu("Example Dev/OpenUrlButton")]
public class OpenUrlButton : MonoBehaviour 
{
	/// <summary>
	/// The default is placeholder text and must be replaced in the inspector.
	/// </summary>
	public string url = "Url Here";

	public void OnClick ()
	{
		Application.OpenURL (url);
	}
	
}
