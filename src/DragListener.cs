/*
 * Marks a placed object as selected as soon as this component starts: it lifts the object, tints
 * it green, and shows a flip icon above it, plus a move-to-store icon unless isFromMachine is set.
 * When the 0.05 s lift tween finishes, canDrag turns on. From then on, drag events move the object
 * under the pointer through the field camera, and raycasts tint it green or red to show whether
 * the spot is free ground. Destroying the component runs ResetStateFromDrag, which hides the
 * icons, restores the normal look, re-enables grid touches and invokes onDraggingComplete.
 */
using System.Collections;
using UnityEngine;

public class DragListener : MonoBehaviour
{
	private Camera uiCamera;
	private UISprite flipMachineSprite;
	private UISprite storeMachineSprite;

	private bool enableTouch;
	public bool canDrag = false;
	public bool isFromDragging = false;
	/// <summary>
	/// Local position captured before the 27-unit lift, so it holds the object's resting spot at
	/// selection time.
	/// </summary>
	public Vector3 positionAtSelection;
	public bool isFromMachine;

	/// <summary>
	/// Written only by ChangeColor: true for "default" and "green", false for "red". It is public
	/// so other code can read the verdict of the last drag step.
	/// </summary>
	public bool isValidPosition = true;

	/// <summary>
	/// Set only by MoveActionDone; it tells ResetStateFromDrag to skip the drop-back tween.
	/// </summary>
	private bool isFromMoveAction;

	public OnDraggingComplete onDraggingComplete;

	public delegate void OnDraggingComplete();

	void Awake()
	{
		flipMachineSprite = GameObject.Find("FlipIcon").GetComponent<UISprite> ();
		storeMachineSprite = GameObject.Find ("StoreIcon").GetComponent<UISprite> ();

		uiCamera = GameObject.Find("Camera GameField").GetComponent<Camera>();
	}

	void Start()
	{
		LongPressAction();
	}

	private void LongPressAction()
	{
		// On a friend's farm nothing is selected and canDrag stays false, so later drags are
		// ignored.
		if (GameController.GetGameDataController ().IsOnFriend) {
			return;
		}

		positionAtSelection = transform.localPosition;

		if (!canDrag) {
			// Topmost depth so the lifted object draws over its neighbours.
			GetComponent<UISprite>().depth = GameController.GetMaximumDepth();

			this.ChangePositionAndColor();
			this.ShowFlipIcon();
			if(isFromMachine)
			{
				//Do Nothing Do not miss plz!!!
			}
			else
			{
				this.ShowMoveIcon();
			}
		}
	}

	private void ChangePositionAndColor()
	{
		ChangePosition(true);
		ChangeColor("green");
	}

	private void ChangePosition(bool isSelect)
	{
		Hashtable positionParams = new Hashtable();

		// Selecting lifts by 27 units and deselecting lowers by 27, so a select followed by a
		// reset returns to the start, e.g. y 100 → 127 → 100.
		if(isSelect)
		{
			positionParams.Add("y", (transform.localPosition.y + 27f));
		}
		else
		{
			positionParams.Add("y", (transform.localPosition.y - 27f));
		}
		positionParams.Add("easetype", "linear");
		positionParams.Add("time", 0.05f);
		positionParams.Add("islocal", true);
		positionParams.Add("oncomplete", "MachineSelectedAnimDone");
		positionParams.Add("oncompletetarget", this.gameObject);

		if (this.gameObject != null)
		{
			if(isSelect)
			{
				// canDrag becomes true only when this 0.05 s tween completes, so pointer drags
				// during the lift do nothing.
				LeanTween.moveLocalY(this.gameObject, transform.localPosition.y+27f, 0.05f).setOnComplete(MachineSelectedAnimDone);
			}
			else
			{
				LeanTween.moveLocalY(this.gameObject, transform.localPosition.y-27f, 0.05f).setOnComplete(MachineSelectedAnimDone);
			}
		}
	
	}

	private void MachineSelectedAnimDone()
	{
		canDrag = true;
	}

	/// <summary>
	/// Maps "default", "green" and "red" to a white, green or red tint and sets isValidPosition.
	/// The UIButton stays enabled only in "default", so the object can't be clicked while selected.
	/// Any other string changes nothing.
	/// </summary>
	private void ChangeColor(string colorName)
	{
		UIButton btn = GetComponent< UIButton >();

		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			if(colorName.Equals("default"))
			{
				isValidPosition = true;
				if(btn!=null)
				{ 
					btn.enabled = true;
				}
				sprite.color = Color.white;
			}
			else if(colorName.Equals("green"))
			{
				isValidPosition = true;
				if(btn!=null)
				{
					btn.enabled = false;
				}

				sprite.color = Color.green;
			}
			else if(colorName.Equals("red"))
			{
				isValidPosition = false;
				if(btn!=null)
				{
					btn.enabled = false;
				}
				sprite.color = Color.red;
			}
		}
	}

	private void OnDestroy()
	{
		ResetStateFromDrag();
	}

	private void ResetStateFromDrag()
	{
			ShowFlipIcon(false);
			ShowMoveIcon(false);
			ChangeColor("default");
			canDrag = false;
			if(!isFromMoveAction)
			{
				// A stored object has left the field, so it is not dropped back.
				ChangePosition(false);
			}
		GameController.GridMovement.EnableTouches ();

		// Invoked without a null check, so it must be assigned before this component is destroyed.
		onDraggingComplete ();
	}

	private void ShowFlipIcon(bool isShown = true)
	{
		if (isShown) {
			FlipController flipController = flipMachineSprite.GetComponent<FlipController>();

			flipController.SetSpriteFlip(GetComponent<UISprite>());
			// Assigning rather than adding the callback means the shared icon reports only to the
			// latest selected object.
			flipController.onFlipDone = new FlipController.OnFlipDone(FlipActionDone);

			// Placed 35 units left of and 245 units above the object; the move icon sits at +325,
			// 80 units higher.
			flipMachineSprite.transform.localPosition = new Vector3(transform.localPosition.x - 35, transform.localPosition.y + 245, transform.localPosition.z);
			flipMachineSprite.depth = GameController.GetMaximumDepth();

			flipMachineSprite.enabled = true;
			flipMachineSprite.GetComponent<BoxCollider> ().enabled = true;
		}
		else
		{
			flipMachineSprite.enabled = false;
			flipMachineSprite.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	private void ShowMoveIcon(bool isShown = true)
	{
		if (isShown) {
			MoveToStore moveStoreController = storeMachineSprite.GetComponent<MoveToStore> ();

			moveStoreController.SetLongPressTransform (transform);
			moveStoreController.onMoveDone = new MoveToStore.OnMoveDone (MoveActionDone);

			storeMachineSprite.transform.localPosition = new Vector3 (transform.localPosition.x - 35, transform.localPosition.y + 325, transform.localPosition.z);
			storeMachineSprite.depth = GameController.GetMaximumDepth();

			storeMachineSprite.enabled = true;
			storeMachineSprite.GetComponent<BoxCollider> ().enabled = true;
		} else {
			storeMachineSprite.enabled = false;
			storeMachineSprite.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	void MoveActionDone ()
	{
		isFromMoveAction = true;
		// Destroying this component triggers OnDestroy, which performs the full reset.
		Destroy (GetComponent<DragListener> ());
	}

	void FlipActionDone ()
	{
		Destroy (GetComponent<DragListener> ());
	}

	private void OnPress(bool val)
	{
		if (val) {
			// Grid panning is blocked while the object is pressed, so dragging it does not scroll
			// the field.
			GameController.GridMovement.DisableTouches();
		} else {
			GameController.GridMovement.EnableTouches();
		}
	}

	private void OnDrag()
	{
		if (!canDrag) {
			return;	
		}
		if(!enableTouch)
		{
			enableTouch = true;
		}
	
		if (canDrag)
		{
			isFromDragging = true;
			// The icons are hidden for the rest of the drag once the object moves.
			ShowFlipIcon(false);
			ShowMoveIcon(false);
			DragMachine();
		}
	}

	private void DragMachine()
	{

		Vector3 dragTouchPosition = Input.mousePosition;
		if(uiCamera!=null)
		{
			// Convert to viewport coordinates, then to UI world coordinates
			dragTouchPosition.x = Mathf.Clamp01(dragTouchPosition.x / Screen.width);
			// Example: a pointer at (540, 960) on a 1080×1920 screen gives viewport (0.5, 0.5).
			// Clamp01 keeps a pointer outside the screen on its edge.
			dragTouchPosition.y = Mathf.Clamp01(dragTouchPosition.y / Screen.height);
			transform.position = uiCamera.ViewportToWorldPoint(dragTouchPosition);
			// Shifts the object 70 local units below the touch point so the finger does not cover
			// it.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y-70, transform.localPosition.z);
		}



		// DO NOT ALLOW DRAG ON OTHER MACHINES
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits;
		bool isClickOnOther = true;
		bool isClickOnGround = false;
		// Any hit other than this object whose collider name contains Machine, Decoration or
		// TreePrefab makes the spot invalid and ends the scan. A hit named machinearea counts as
		// ground; both conditions must hold for green.
		hits = Physics.RaycastAll (ray);
		foreach (RaycastHit hit in hits) {
			if(!hit.collider.name.Equals(name))
			{
				if(hit.collider.name.Contains("Machine") || hit.collider.name.Contains("Decoration") || hit.collider.name.Contains("TreePrefab"))
				{
					isClickOnOther = false;
					break;
				}
			}

			if(hit.collider.name.Equals("machinearea"))
			{
				isClickOnGround = true;
			}
		}



		if (isClickOnOther && isClickOnGround) {
			ChangeColor ("green");
		} else {
			ChangeColor ("red");
		}

	}

	/// <summary>
	/// Resets the selection when the pointer ray hits neither this object nor either icon.
	/// </summary>
	private void DisableDragIfClickOutside()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits;
		bool isClickOnSame = false;
		hits = Physics.RaycastAll (ray);
		foreach (RaycastHit hit in hits) {
			if(hit.collider.name.Equals(name) || hit.collider.name.Equals("FlipIcon") || hit.collider.name.Equals("StoreIcon"))
			{
				isClickOnSame = true;
				break;
			}
		}
		if (!isClickOnSame) {
			ResetStateFromDrag();
		}
	}
}
