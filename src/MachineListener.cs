/*
 * While MachinePlacing.Current.dragging is set, each frame raycasts under the pointer and tints
 * the machine green or red by the same rules used for moving placed objects. On mouse-button
 * release it ends the drag, removes itself and ScreenMovement, tries to place the machine and
 * reverts the draggable sprite. Placing needs a valid spot and enough coins and diamonds. A coin
 * shortfall opens a dialog whose diamond option calls MachinePlacedFromDiamonds at the saved
 * release point.
 */
using UnityEngine;
using System.Collections;

public class MachineListener : MonoBehaviour
{
	private bool isValidPosition = false;
	/// <summary>
	/// Release point kept for MachinePlacedFromDiamonds, which runs later from the dialog.
	/// </summary>
	private Vector3 mousePos = Vector3.zero;

	void Update()
	{

		if (MachinePlacing.Current.dragging)
		{
			Vector3 dragTouchPosition = Input.mousePosition;

			// DO NOT ALLOW DRAG ON OTHER MACHINES
			Ray ray = Camera.main.ScreenPointToRay (dragTouchPosition);
			RaycastHit[] hits;
			bool isClickOnOther = true;
			bool isClickOnGround = false;
			hits = Physics.RaycastAll (ray);
			foreach (RaycastHit hit in hits) {
				// A hit on this object itself never counts as an obstacle.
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

			// True only in the frame the primary button is released.
			if (Input.GetMouseButtonUp(0))
			{
				MachinePlacing.Current.dragging = false;
				// Destroy takes effect at the end of the frame, so TryPlaceMachine below still
				// runs.
				Destroy(this.gameObject.GetComponent< MachineListener >());
				Destroy(this.gameObject.GetComponent< ScreenMovement >());
				TryPlaceMachine(Input.mousePosition);
				GameController.RevertDraggableSprite();
			}
		}

	}

	private void ChangeColor(string colorName)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			if(colorName.Equals("default"))
			{
				isValidPosition = true;
				sprite.color = Color.white;
			}
			else if(colorName.Equals("green"))
			{
				isValidPosition = true;
				sprite.color = Color.green;
			}
			else if(colorName.Equals("red"))
			{
				isValidPosition = false;
				sprite.color = Color.red;
			}
		}
	}

	private void TryPlaceMachine(Vector3 pos)
	{
		mousePos = pos;
		GameController.GridMovement.EnableTouches();
		// Uses the verdict from the ChangeColor call made earlier in this same frame.
		if (isValidPosition)
		{
			// Coins are checked before diamonds, so a player short on both sees the coin dialog.
			if(GameStateManager.Instance().User.Coins>=MachinePlacing.Current.cashCost)
			{
				if(GameStateManager.Instance().User.Diamonds>=MachinePlacing.Current.diamondCost)
				{
					DeltaManager.sharedDeltaManager().AddMachine(pos);
					AudioBox.PlayAudio("seed_1");
					GameController.AddData("exp",MachinePlacing.Current.expOnPlace);
				}else{
					GameController.PopupMessage(Localization.Get("NotEnoughDiamonds"),Localization.Get("NEDMessage"),Localization.Get("Okay"));
					Debug.Log("<b>MACHINE CONTROLLER</b>: Stopped placing: Aborted not enough diamonds\n");
				}
			}else{
				Hashtable paramsTable = new Hashtable();
				int userCurrentCoin = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int machineCost = MachinePlacing.Current.cashCost;
				// Shortfall example: cost 500 with 320 coins gives 180, which is converted to a
				// diamond price.
				int coin = machineCost - userCurrentCoin;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins (coin);
				paramsTable.Add("coin",coin+ "");
				GameController.IsComingForMachine = true;
				// The diamond button calls back here to place the machine at mousePos.
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = MachinePlacedFromDiamonds;
				GameController.OpenMachineMissingItemsDialog(paramsTable);
			}
		}else{
			// Converts the screen point through the main camera so the message appears where the
			// player released.
			Vector3 temppos = Camera.main.ScreenToWorldPoint(pos);
			GameController.DisplayOnScreenMessage(Localization.Get("Cannot Place Here"), temppos.x ,temppos.y);
		}
	}

	void MachinePlacedFromDiamonds()
	{
		DeltaManager.sharedDeltaManager().AddMachine(mousePos);
		AudioBox.PlayAudio("seed_1");
		GameController.AddData("exp",MachinePlacing.Current.expOnPlace);
	}
}
