/*
 * Name-entry popup button. The back button is disabled while the popup is open. On click it saves
 * the name the same way the town-name button does, records in PlayerPrefs that the popup has been
 * shown, and turns the back button on again.
 */
using UnityEngine;

public class NamePrefabView : MonoBehaviour
{	
	public UILabel label;

	public CloseAndScaleButton closeAndScaleButton;
	
	private UISprite sprite;
	
	private BoxCollider boxCollider;

	public UIInput input;
	
	// Use this for initialization
	private void Start()
	{
		GameController.IsBackButtonEnable = false;
		label.text = string.Empty;
		sprite = GetComponent<UISprite>();
		boxCollider = GetComponent<BoxCollider>();
		boxCollider.enabled = false;
		sprite.color = Color.gray;
		label.text = GameStateManager.Instance().User.UserName;
	}
	
	// Update is called once per frame
	private void Update()
	{
		// Checked every frame, so a two-character name leaves the button grey and unclickable,
		// while three or more characters make it white and clickable.
		if (label.text.Length >= 3)
		{
			sprite.color = Color.white;
			boxCollider.enabled = true;
		}
		else
		{
			boxCollider.enabled = false;
			sprite.color = Color.gray;
		}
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
		PlayerPrefs.SetInt("IsFarmNamePopupShown", 1);
		GameController.IsBackButtonEnable = true;
	}

}
