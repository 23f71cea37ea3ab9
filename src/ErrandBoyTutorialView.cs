/*
 * Tutorial dialog whose button, once the controller has been found by tag, closes the dialog,
 * saves the tutorial as complete and then triggers the controller's OnClick. If no controller was
 * found, the button does nothing and the dialog stays open.
 */
using UnityEngine;

public class ErrandBoyTutorialView : MonoBehaviour
{

	private ErrandBoyController errandBoyController;

	[SerializeField]
	private CloseAndScaleButton closeButton;

	// Use this for initialization
	void Start ()
	{

		GameObject objController = GameObject.FindGameObjectWithTag("ErrandBoyController");

		if (objController != null)
		{
			errandBoyController = objController.GetComponent<ErrandBoyController>();
		}

	}

	public void GiveMeTryButtonClicked()
	{

		if (errandBoyController != null) 
		{
			closeButton.Close();

			PlayerPrefs.SetInt ("ErrandBoyTutorialComplete", 1);

			errandBoyController.OnClick();
		}

	}
}
