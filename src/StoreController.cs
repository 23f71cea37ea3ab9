/*
 * Slides the store panel up into view when created and removes the whole store object when it is
 * closed. Closing by button, or by the field camera moving away from where it was when the store
 * opened, slides the panel down and destroys the object 0.1 seconds later. CloseStore only slides
 * the panel down and marks it hidden; the object is then destroyed, and touches re-enabled, on the
 * next mouse-button release seen by Update.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Store")]
public class StoreController : MonoBehaviour
{
	public GameObject storeContainer;

	private bool storeIsHidden;

	private GameObject draggablePanel;

	private Vector3 draggablePanelPositionOnStoreOpen;

	public GameObject touchEmulator;

	private void Start()
	{
		// Starts 500 below its rest point, then slides to local zero over 0.2 seconds after a
		// 0.1-second delay.
		this.storeContainer.transform.localPosition = new Vector3(0f, -500f, 0f);
		Hashtable args = new Hashtable();
		args.Add("x", 0f);
		args.Add("y", 0f);
		args.Add("z", 0f);
		args.Add("time", 0.2f);
		args.Add("delay", 0.1f);
		args.Add("easetype", "easeOutSine");
		args.Add("islocal", true);
		LeanTween.moveLocal(this.storeContainer, Vector3.zero, 0.2f).setDelay(0.1f).setEase(LeanTweenType.easeOutSine);
		this.draggablePanel = GameObject.Find("Camera GameField");
		// Reference position for Update: any drift of the field camera after this point closes the
		// store.
		this.draggablePanelPositionOnStoreOpen = this.draggablePanel.transform.localPosition;
	}

	private void Update()
	{
        // Second half of CloseStore: the next release of the primary button finishes the close.
        if (Input.GetMouseButtonUp(0) && this.storeIsHidden)
        {
            GameController.SetDraggableSprite(false);
            UnityEngine.Object.Destroy(base.gameObject);
            GameController.GridMovement.EnableTouches();
            GameController.TilePlacing.Store.open = false;
        }
		if (this.draggablePanel && this.draggablePanel.transform.localPosition != this.draggablePanelPositionOnStoreOpen)
		{
			this.CloseStoreFromButton();
		}
		// During the tutorial, any touch or held mouse button while no tile is being dragged shows
		// the pointing arrow.
		if ((Input.touchCount > 0 || Input.GetMouseButton(0)) && !GameController.TilePlacing.Current.dragging && TutorialController.isTutorialActive)
		{
			TutorialController.GetTutorialController().ShowPointingArrow(true);
		}
	}

	public void CloseStore()
	{
		Hashtable args = new Hashtable();
		args.Add("x", 0f);
		args.Add("y", -500f);
		args.Add("z", 0f);
		args.Add("time", 0.2f);
		args.Add("easetype", "easeOutSine");
		args.Add("islocal", true);
		LeanTween.moveLocal(this.storeContainer, new Vector3(0f, -500f, 0f), 0.2f).setEase(LeanTweenType.easeOutSine);
		this.storeIsHidden = true;
	}

	public void CloseStoreFromButton()
	{
		GameController.TilePlacing.Store.open = false;
		Hashtable args = new Hashtable();
		args.Add("x", 0f);
		args.Add("y", -500f);
		args.Add("z", 0f);
		args.Add("time", 0.2f);
		args.Add("easetype", "easeOutSine");
		args.Add("islocal", true);
		LeanTween.moveLocal(this.storeContainer, new Vector3(0f, -500f, 0f), 0.2f).setEase(LeanTweenType.easeOutSine);
		// Destroys the object 0.1 seconds in, before the 0.2-second slide has ended.
		UnityEngine.Object.Destroy(base.gameObject, 0.1f);
	}
}
