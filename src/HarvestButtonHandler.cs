/*
 * Shows the harvest axe icon at a given world position with a 145-unit easeOutBack rise, and hides
 * it as soon as the field camera moves from where it was when the axe appeared. The first drag on
 * the axe after each showing hides it, marks the current tile placing as harvesting and dragging,
 * and swaps in a draggable axe sprite. Releasing swaps the sprite back and re-enables grid
 * touches. During the tutorial, pressing or dragging hides the pointing arrow, and HideHarvestAxe
 * brings it back only if the axe was visible.
 */
using System.Collections;
using UnityEngine;

public class HarvestButtonHandler : MonoBehaviour
{
	private GameObject draggablePanel;
	/// <summary>
	/// Cleared on each show, so the drag setup in OnDrag runs once per showing.
	/// </summary>
	private bool performanceCheckWhileDragging = false;
	/// <summary>
	/// Field-camera position snapshot taken on show; Update compares against it.
	/// </summary>
	private Vector3 draggablePanelPositionOnHarvestAxeOpen;
	private bool isHarvestAxeShown = false;

	private GameObject harvAxe;

	void Start()
	{
		harvAxe = GameObject.Find ("AxeHarvest");
		draggablePanel = GameObject.Find("Camera GameField");
	}

	private void SetIsAxeShown(bool val)
	{
		isHarvestAxeShown = val;
	}

	private void SetDraggablePanelPositionOnHarvestAxeOpen()
	{
		draggablePanelPositionOnHarvestAxeOpen = draggablePanel.transform.localPosition;
	}
	
	void Update()
	{
		if (isHarvestAxeShown) {
			if (draggablePanel) {
				// Exact Vector3 comparison, so any pan of the field, however small, closes the
				// axe.
				if (draggablePanel.transform.localPosition != draggablePanelPositionOnHarvestAxeOpen) {
					HideHarvestAxe();
				}

			}
		}
	}

	private void ShowAxeAnimation() {

		performanceCheckWhileDragging = false;
		
		Hashtable positionParams = new Hashtable();
		// Target is 145 units above the axe's current local y; ShowHarvestAxe sets the position
		// first, so the rise starts from the requested spot.
		Vector3 finalPosition = new Vector3 (harvAxe.transform.localPosition.x, harvAxe.transform.localPosition.y + 145, harvAxe.transform.localPosition.z);
		
		positionParams.Add("position", finalPosition);
		positionParams.Add("islocal", true);
		positionParams.Add("time", 0.35f);
		positionParams.Add("easetype", iTween.EaseType.easeOutBack);
		LeanTween.moveLocal (harvAxe, finalPosition, 0.35f).setEase (LeanTweenType.easeOutBack);
	}
	
	public void HideHarvestAxe()
	{
		if (harvAxe != null) {
			// The arrow is restored only if the axe was actually visible, so hiding an already
			// hidden axe does not show it.
			if(TutorialController.isTutorialActive && harvAxe.GetComponent<UISprite>().enabled)
			{
				TutorialController.GetTutorialController().ShowPointingArrow(true);
			}
			harvAxe.GetComponent<UISprite>().enabled = false;
			harvAxe.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void ShowHarvestAxe(Vector3 pos) {

		if (harvAxe != null) {
			SetIsAxeShown(true);
			SetDraggablePanelPositionOnHarvestAxeOpen();
			harvAxe.transform.position = pos;
			ShowAxeAnimation();
			UISprite sprite = harvAxe.GetComponent< UISprite >();
			sprite.enabled = true;
			harvAxe.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	private void OnPress(bool val)
	{
		if (val) {
			if(TutorialController.isTutorialActive)
			{
				TutorialController.GetTutorialController().ShowPointingArrow(false);
			}
			// Grid panning is blocked while the axe is held so dragging it does not scroll the
			// field.
			GameController.GridMovement.DisableTouches();
		} else {
			GameController.SetDraggableAxeSprite(false);
			GameController.GridMovement.EnableTouches();

		}
	}
	
	private void OnDrag()
	{
		if (TutorialController.isTutorialActive) {
			TutorialController.GetTutorialController ().ShowPointingArrow (false);
		}

		if(!performanceCheckWhileDragging)
		{
			performanceCheckWhileDragging = true;
			
			HideHarvestAxe();
			// These flags hand the harvest drag over to the tile placing logic.
			GameController.TilePlacing.Current.isHarvesting = true;
			GameController.TilePlacing.Current.dragging = true;
			GameController.SetDraggableAxeSprite(true);
		}
	}

}
