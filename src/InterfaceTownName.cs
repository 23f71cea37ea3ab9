/*
 * Shows the user's name and, on click, saves the label text as the name, reports the change,
 * stores it in PlayerPrefs and closes the popup; in debug builds one exact name turns on debug
 * mode.
 */
using UnityEngine;

public class InterfaceTownName : MonoBehaviour
{
	public UILabel label;

	public CloseAndScaleButton closeAndScaleButton;

	public UIInput input;

	private void Start()
	{
		label.text = GameStateManager.Instance().User.UserName;
	}

	private void OnClick()
	{
		GameStateManager.Instance().User.UserName = label.text;
		DeltaManager.sharedDeltaManager().UserChanged();
		PlayerPrefs.SetString("name", GameStateManager.Instance().User.UserName);
		if (Debug.isDebugBuild && label.text == "qatest1234")
		{
			GameController.debugMode = true;
		}
		closeAndScaleButton.Close();
	}
}
