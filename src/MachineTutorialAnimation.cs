/*
 * Plays a looping machine tutorial built from chained tweens. The hand taps the machine to open
 * the ingredient popup, then taps an item to show the place button. It then taps the place button
 * twice to fill slots 0 and 1. Finally it taps each filled slot to collect it, and everything is
 * reset before the loop starts again at the machine.
 */
using UnityEngine;
using System.Collections;

public class MachineTutorialAnimation : MonoBehaviour {

	[SerializeField]
	private GameObject hand;
	[SerializeField]
	private GameObject ingrediantPopup;
	[SerializeField]
	private GameObject placeButton;
	[SerializeField]
	private GameObject[] slots;
	[SerializeField]
	private GameObject closeButton;

	/// <summary>
	/// slotIndex counts placed items during placing, then picks the slot to clear during
	/// collecting. It starts at 0 and is reset to 0 at the end of each loop.
	/// </summary>
	private int slotIndex;

	// Use this for initialization
	void Start () 
	{
		MoveHandToMachine ();
	}

	private void MoveHandToMachine()
	{
		Vector3 movePosition = new Vector3 (27f,-100f, 0f);
		LeanTween.moveLocal (hand, movePosition, 1f).setEase (LeanTweenType.linear).setOnComplete (HandMoveOnMachineDone);
	}

	void HandMoveOnMachineDone()
	{
		ShowHandClickAnim ("HandClickOnMachineDone");
	}

	/// <summary>
	/// iTween calls the completion method by its string name on this GameObject, so the target
	/// names must match exactly.
	/// </summary>
	private void ShowHandClickAnim(string onCompleteMethodName)
	{
		Hashtable ectoHash = new Hashtable ();
		ectoHash.Add ("x",0.08f);
		ectoHash.Add ("y",0.08f);
		ectoHash.Add ("z",0f);
		ectoHash.Add ("time",0.5f);
		ectoHash.Add ("easetype","linear");
		ectoHash.Add ("oncomplete",onCompleteMethodName);
		ectoHash.Add ("oncompletetarget",this.gameObject);
		iTween.PunchScale (hand, ectoHash);
	}

	void HandClickOnMachineDone()
	{
		ingrediantPopup.SetActive (true);
		MoveHandToItem ();
	}

	void MoveHandToItem()
	{
		Vector3 newPos = new Vector3 (-88,-70f, 0f);
		LeanTween.moveLocal (hand, newPos, 1f).setEase (LeanTweenType.linear).setOnComplete (HandMoveOnItemDone);
	}

	void MoveHandToPlaceButton()
	{
		Vector3 newPos = new Vector3 (-88,-124f, 0f);
		LeanTween.moveLocal (hand, newPos, 1f).setEase (LeanTweenType.linear).setOnComplete (ItemMovedOnPlaceButton);
	}

	void HandMoveOnItemDone()
	{
		ShowHandClickAnim ("ClickOnItemDone");
	}

	void ClickOnItemDone()
	{
		placeButton.SetActive (true);
		MoveHandToPlaceButton ();
	}

	/// <summary>
	/// Worked through: slotIndex 0 and 1 each get a tap that places an item. At 2, the step skips
	/// the tap and goes straight on to collecting.
	/// </summary>
	void ItemMovedOnPlaceButton()
	{
		if (slotIndex < 2) 
		{
			ShowHandClickAnim("PlaceItemAtSlot");
		}
		else
		{
			PlaceItemAtSlot ();
		}
	}

	void PlaceItemAtSlot()
	{
		if (slotIndex < 2) 
		{
			// slots[slotIndex] is shown, then the hand is sent back to the place button. The
			// increment below lands before that one-second tween calls back.
			slots [slotIndex].SetActive (true);
			ClickOnItemDone ();
			slotIndex += 1;
		}
		else
		{
			CollectItems();
		}
	}

	void CollectItems()
	{
		MoveHandToFirstSlot ();
	}

	void MoveHandToFirstSlot()
	{
		Vector3 movePosition = new Vector3 (-70,-187f, 0f);
		LeanTween.moveLocal (hand, movePosition, 1f).setEase (LeanTweenType.linear).setOnComplete (HandMoveOnFirstSlot);
	}

	void MoveHandToSecondSlot()
	{
		Vector3 movePosition = new Vector3 (0,-187f, 0f);
		LeanTween.moveLocal (hand, movePosition, 1f).setEase (LeanTweenType.linear).setOnComplete (HandMoveOnSecondSlot);
	}

	void HandMoveOnFirstSlot()
	{
		// Collection always begins at slot 0, whatever slotIndex held after placing.
		slotIndex = 0;
		ShowHandClickAnim ("CollectItem");
	}

	void CollectItem()
	{
		slots [slotIndex].SetActive (false);
		MoveHandToSecondSlot ();
	}

	void HandMoveOnSecondSlot()
	{
		slotIndex += 1;
		ShowHandClickAnim ("CollectSecondItem");
	}

	void CollectSecondItem()
	{
		slots [slotIndex].SetActive (false);

		slotIndex = 0;
		placeButton.SetActive (false);
		// These lines index slot 2, so slots needs at least three entries, even though placing
		// only ever fills 0 and 1.
		slots [0].SetActive (false);
		slots [1].SetActive (false);
		slots [2].SetActive (false);

		ingrediantPopup.SetActive (false);
		// The close button appears by restoring its scale once the first full cycle is done.
		closeButton.transform.localScale = Vector3.one;
		MoveHandToMachine ();
	}
}
