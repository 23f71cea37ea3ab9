/*
 * A search button that becomes clickable once a chosen item is handed to it through
 * SetSearchItemModel. On click it records the searchItem state, asks the controller found by tag
 * to search for that item, and closes the dialog.
 */
using UnityEngine;

public class ErrandBoySearchButton : MonoBehaviour {

	private ErrandBoyController errandBoyController;

	private ErrandBoyItemModel selectedItemModel;

	[SerializeField]
	private UISprite buttonBg;
	
	[SerializeField]
	private BoxCollider buttonCollider;

	[SerializeField]
	private CloseAndScaleButton closeButton;

	// Use this for initialization
	void Start () {

		// The controller is looked up by tag. If no tagged object exists, the field stays null.
		GameObject objController = GameObject.FindGameObjectWithTag("ErrandBoyController");

		if (objController != null)
		{
			errandBoyController = objController.GetComponent<ErrandBoyController>();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void SetSearchItemModel(ErrandBoyItemModel itemModel)
	{
		selectedItemModel = itemModel;
		EnableButton();
	}


	/// <summary>
	/// Turns the background white and enables the collider so the button can receive clicks.
	/// </summary>
	private void EnableButton ()
	{
		buttonBg.color = Color.white;
		buttonCollider.enabled = true;
	}

	private void OnClick ()
	{
		Debug.Log("Search the errand boy method");
		// Without a selected item nothing is searched, but the dialog below still closes.
		if (selectedItemModel != null)
		{
            AudioBox.PlayAudio("tap");
            // The state is saved before the controller starts the search.
            ErrandBoyManager.getInstance().SetErrandBoyState(ErrandBoyManager.ErrandBoyState.searchItem);
			errandBoyController.SearchErrandBoyItem(selectedItemModel);
		}

		closeButton.Close();
	}

}
