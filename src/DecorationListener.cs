/*
 * Drives drag-and-drop of a decoration. Each frame while DecorationPlacing.Current.dragging is
 * set, it raycasts under the pointer and tints the sprite green or red. On mouse release it stops
 * the drag, removes itself and ScreenMovement, and tries to place the decoration. Placement
 * charges coins and diamonds unless the decoration comes from the inventory. A coin shortfall goes
 * through the missing-items dialog, with DecorationPlacedFromDiamonds as the callback.
 */
using UnityEngine;
using System.Collections;

public class DecorationListener : MonoBehaviour {

	/// <summary>
	/// Set only by ChangeColor. With no UISprite it stays false and every placement is rejected.
	/// </summary>
	bool isValidPosition = false;
	/// <summary>
	/// Drop position in screen coordinates, kept for the diamond-purchase callback.
	/// </summary>
	private Vector3 decoPosition = Vector3.zero;

	
	// Update is called once per frame
	void Update () {
		if(DecorationPlacing.Current.dragging){
			
			Vector3 mouseScreen = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay (mouseScreen);
			RaycastHit [] hits;
			bool validSpot = true;
			bool machinearea = false;
			hits = Physics.RaycastAll(ray);
			foreach(RaycastHit hit in hits)
			{
				// Colliders are matched by name; a collider with this object's own name is never
				// treated as blocking.
				if(!hit.collider.name.Equals(gameObject.name))
				{
					if(hit.collider.name.Contains("Machine") ||
					   hit.collider.name.Contains("Decoration")||
					   hit.collider.name.Contains("TreePrefab")){
						// Breaking here can skip a later "machinearea" hit, but the result is red
						// either way.
						validSpot = false;
						break;
					}
				}
				
				if(hit.collider.name.Equals("machinearea"))
				{
					machinearea = true;
				}
				
			}
			
			// A spot is valid only if nothing blocks it and the ray also hits "machinearea".
			if( validSpot && machinearea)
			{
				ChangeColor("green");
			}else{
				ChangeColor("red");
			}
			
			
			if(Input.GetMouseButtonUp(0)){
				DecorationPlacing.Current.dragging = false;
				// Destroy takes effect at the end of the frame, so TryPlaceDecoration still runs
				// on this component.
				Destroy (gameObject.GetComponent<DecorationListener>());
				Destroy (gameObject.GetComponent<ScreenMovement>());
				TryPlaceDecoration(Input.mousePosition, DecorationPlacing.Current.isFromInventory);
				GameController.RevertDraggableSprite();
			}
			
		}
	}

	/// <summary>
	/// Besides tinting, this records the validity that TryPlaceDecoration reads; "default" also
	/// counts as valid, and an unknown name changes nothing.
	/// </summary>
	void ChangeColor(string colorName)
	{
		UISprite decoSprite = GetComponent<UISprite>();
		
		if (decoSprite != null)
		{
			if (colorName.Equals("default"))
			{
				isValidPosition = true;
				decoSprite.color = Color.white;
			}
			else if (colorName.Equals("green"))
			{
				isValidPosition = true;
				decoSprite.color = Color.green;
			}
			else if (colorName.Equals("red"))
			{
				isValidPosition = false;
				decoSprite.color = Color.red;
			}
		}
		
	}
	
	void TryPlaceDecoration(Vector3 pos, bool isFromInventory)
	{
		GameController .GridMovement .EnableTouches ();
		decoPosition = pos;
	    if(isValidPosition)
		{
			
			// An inventory decoration skips both price checks. The diamond check is reached only
			// after the coin check passes.
			if(GameStateManager.Instance().User.Coins >= DecorationPlacing.Current.cashCost || isFromInventory)
			{
				if(GameStateManager.Instance().User.Diamonds >= DecorationPlacing.Current.diamondCost || isFromInventory)
				{
					DeltaManager.sharedDeltaManager().AddDecoration(pos, isFromInventory);
					AudioBox.PlayAudio("seed_1");
					// Only purchased decorations deduct coins and diamonds, play the deduction
					// animation and grant expOnPlace experience.
					if (! isFromInventory)
					{
						
						GameStateManager.Instance().User.setCoins(DecorationPlacing.Current.cashCost , arithMatic.subtract);
						GameStateManager.Instance().User.setDiamonds (DecorationPlacing.Current.diamondCost , arithMatic.subtract);
						// The animation starts 50 screen pixels above the drop point, falls 1.3
						// world units, and shows the coin cost if it is above 0, otherwise the
						// diamond cost.
						Vector3 newPosToShow = Camera.main.ScreenToWorldPoint(new Vector3 (pos.x, pos.y + 50, pos.z));
						
						if(DecorationPlacing.Current.cashCost > 0)
						{
							DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation ( 0.3f ,newPosToShow, newPosToShow.y-1.3f , 0.5f, 0, "icon_gold","-"+ DecorationPlacing.Current.cashCost, null));
						}
						else
						{
							DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation ( 0.3f ,newPosToShow, newPosToShow.y-1.3f , 0.5f, 0, "icon_diamonds","-"+ DecorationPlacing.Current.diamondCost, null));
						}

						GameController.AddData("exp", DecorationPlacing.Current.expOnPlace );
					}
				}
				else
				{
					GameController.PopupMessage(Localization.Get("NotEnoughDiamonds") , Localization.Get("NEDMessage"), Localization.Get("Okay"));
					Debug.Log("<b>DECORATION CONTROLLER</b>: Stopped placing: Aborted not enough diamonds\n");
				}
			}
			else
			{
				// Coin shortfall, for example 200 cost and 150 coins, gives coinsDiff 50. Its
				// diamond price is stored for the dialog, and placement resumes through
				// DecorationPlacedFromDiamonds.
				Hashtable Data = new Hashtable();
				int CoinsInBank = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int decoCost = DecorationPlacing.Current.cashCost;
				int coinsDiff = decoCost - CoinsInBank;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(coinsDiff);
				Data.Add("coin",coinsDiff + "");
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = DecorationPlacedFromDiamonds;		
				GameController.OpenMachineMissingItemsDialog(Data);
			}
		}
		
		else
		{
			// Invalid spots show a "Cannot Place Here" message at the pointer's world position.
			Vector3 newPosToShow = Camera.main.ScreenToWorldPoint(pos);
			GameController.DisplayOnScreenMessage(Localization.Get("Cannot Place Here"), newPosToShow.x, newPosToShow.y);
		}
		
	}

	/// <summary>
	/// Repeats the purchased-placement steps at the saved decoPosition, since the dialog callback
	/// takes no arguments.
	/// </summary>
	void DecorationPlacedFromDiamonds()
	{
		DeltaManager.sharedDeltaManager().AddDecoration(decoPosition, false);
		AudioBox.PlayAudio("seed_1");
		GameStateManager.Instance().User.setCoins(DecorationPlacing.Current.cashCost , arithMatic.subtract);
		GameStateManager.Instance().User.setDiamonds (DecorationPlacing.Current.diamondCost , arithMatic.subtract);
		Vector3 newPosToShow = Camera.main.ScreenToWorldPoint(new Vector3 (decoPosition.x, decoPosition.y + 50, decoPosition.z));
		
		if(DecorationPlacing.Current.cashCost > 0)
		{
			DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation ( 0.3f ,newPosToShow, newPosToShow.y-1.3f , 0.5f, 0, "icon_gold","-"+ DecorationPlacing.Current.cashCost, null));
		}
		else
		{
			DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation ( 0.3f ,newPosToShow, newPosToShow.y-1.3f , 0.5f, 0, "icon_diamonds","-"+ DecorationPlacing.Current.diamondCost, null));
		}
		
		GameController.AddData("exp", DecorationPlacing.Current.expOnPlace );
	}
}
