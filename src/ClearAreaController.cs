/*
 * Confirm button of the clear-area popup that unlocks a field, plane, boat or machine. ClearScreen
 * flags pick the target, checked in that order, with the machine as the fallback. When coins cover
 * the price it unlocks directly. Otherwise it stores the diamond price of the coin shortfall in
 * CompleteForDiamonds.cost, registers a matching callback in
 * CommonDialogs.onDiamondsButtonClicked, and opens the missing-items dialog. Every path closes
 * this popup through closeAndScale.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Robin Hale/ClearAreaController")]

public class ClearAreaController : MonoBehaviour 
{
	/// <summary>
	/// Close animation and teardown used for this popup on every path.
	/// </summary>
	public CloseAndScaleButton closeAndScale;

	public void OnClick()
	{
		// Only the first ClearScreen flag that is set is handled, so isField wins over isPlane and
		// isBoat.
		if (GameController.ClearScreen.isField)
		{
			if (GameStateManager.Instance ().User.Coins >=  GameController.ClearScreen.fieldUnlockingController.FieldModel.UnlockingPrice)
			{				
				AudioBox.PlayAudio("unlockupgrade");
				GameController.ClearScreen.fieldUnlockingController.ChangeThingState(true, true);			
				closeAndScale.Close();
			}
			else
			{
				// Shortfall example: price 500 and 320 coins give coinsDiff 180. The diamond price
				// for 180 coins goes to CompleteForDiamonds.cost, which CloseAndScaleButton.Close
				// charges when its completeForDiamonds flag is set. "coin" is passed to the dialog
				// as the string "180".
				Hashtable Data = new Hashtable();
				int CoinsInBank = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int machineCost = GameController.ClearScreen.fieldUnlockingController.FieldModel.UnlockingPrice;
				int coinsDiff = machineCost - CoinsInBank;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(coinsDiff);
				Data.Add("coin",coinsDiff + "");
				// The callback is static and shared, so the last registration decides what the
				// diamonds button unlocks.
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = FieldUnlockingFromDiamonds;
				GameController.OpenMachineMissingItemsDialog(Data);
				closeAndScale.Close();
			}
		}
		else if (GameController.ClearScreen.isPlane)
		{
			// Planes and boats are unlocked with state 2, and their price is deducted here with a
			// negative "cash" AddData.
			if (GameStateManager.Instance().User.Coins >= GameController.Machine.Current.targetPlaneControllerForBuying.GetUnlockingCashCost())
			{
				GameController.Machine.Current.targetPlaneControllerForBuying.ChangePlaneState(2);
				GameController.AddData("cash", -GameController.Machine.Current.targetPlaneControllerForBuying.GetUnlockingCashCost());
				closeAndScale.Close();
			}
			else
			{
				Hashtable Data = new Hashtable();
				int CoinsInBank = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int machineCost = GameController.Machine.Current.targetPlaneControllerForBuying.GetUnlockingCashCost();
				int coinsDiff = machineCost - CoinsInBank;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(coinsDiff);
				Data.Add("coin",coinsDiff + "");
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = PlaneUnlockingFromDiamonds;
				GameController.OpenMachineMissingItemsDialog(Data);
				closeAndScale.Close();
			}
		}
		else if (GameController.ClearScreen.isBoat)
		{
			if (GameStateManager.Instance().User.Coins >= GameController.Machine.Current.targetBoatControllerForBuying.UnlockingCashCost)
			{
				GameController.Machine.Current.targetBoatControllerForBuying.ChangeBoatState( 2 );
				GameController.AddData("cash", -GameController.Machine.Current.targetBoatControllerForBuying.UnlockingCashCost );
				closeAndScale.Close();
			}
			else
			{
				Hashtable Data = new Hashtable();
				int CoinsInBank = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int machineCost = GameController.Machine.Current.targetBoatControllerForBuying.UnlockingCashCost;
				int coinsDiff = machineCost - CoinsInBank;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(coinsDiff);
				Data.Add("coin",coinsDiff + "");
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = BoatUnlockingFromDiamonds;
				GameController.OpenMachineMissingItemsDialog(Data);
				closeAndScale.Close();
			}
		} 
		else
		{
			// A machine unlock also requires that no other machine repair or upgrade is in
			// progress; otherwise the popup closes and a repair-failed message is shown.
			if (GameStateManager.Instance().User.Coins >= GameController.Machine.Current.targetMachineControllerForBuying.machineLocal.CashCost) 
			{
				if(! GameController.IsMachineUnlockOrUpgrade)
				{
					AudioBox.PlayAudio("speedup");
					GameController.Machine.Current.targetMachineControllerForBuying.ChangeThingState(2);
					closeAndScale.Close();
				}
				else
				{
					closeAndScale.Close();
					GameController.PopupMessage("Repair Failed","You can repair/upgrade only one machine at a time. Complete the previous machine now?", "repair");
				}
			}
			else
			{
				Hashtable Data = new Hashtable();
				int CoinsInBank = System.Convert.ToInt32(GameStateManager.Instance().User.Coins);
				int machineCost = GameController.Machine.Current.targetMachineControllerForBuying.machineLocal.CashCost;
				int coinsDiff = machineCost - CoinsInBank;
				GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(coinsDiff);
				Data.Add("coin",coinsDiff + "");
				// Marks the pending diamond purchase as being for a machine before the dialog
				// opens.
				GameController.IsComingForMachine = true;
				CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked =MachineUnlockingFromDiamonds;
				GameController.OpenMachineMissingItemsDialog(Data);
				closeAndScale.Close();
			}
		}
	}
	/// <summary>
	/// Diamond callbacks run after the missing-items dialog, so they call Close again and do not
	/// deduct coins here.
	/// </summary>
	void FieldUnlockingFromDiamonds()
	{

		AudioBox.PlayAudio("speedup");		

		GameController.ClearScreen.fieldUnlockingController.ChangeThingState(true, true);	
		closeAndScale.Close();

	}

	void BoatUnlockingFromDiamonds()
	{
		AudioBox.PlayAudio("speedup");
		GameController.Machine.Current.targetBoatControllerForBuying.ChangeBoatState( 2 );
		closeAndScale.Close();
	}

	/// <summary>
	/// The busy check is repeated because a machine repair or upgrade may have started while the
	/// dialog was open; this path uses ChangeThingStateFromDiamonds rather than ChangeThingState.
	/// </summary>
	void MachineUnlockingFromDiamonds()
	{
		if(! GameController.IsMachineUnlockOrUpgrade)
		{
			AudioBox.PlayAudio("speedup");
			GameController.Machine.Current.targetMachineControllerForBuying.ChangeThingStateFromDiamonds(2);
			closeAndScale.Close();
		}
		else
		{
			closeAndScale.Close();
			GameController.PopupMessage("Repair Failed","You can repair/upgrade only one machine at a time. Complete the previous machine now?", "repair");
		}
	}

	void PlaneUnlockingFromDiamonds()
    {
        AudioBox.PlayAudio("speedup");
		GameController.Machine.Current.targetPlaneControllerForBuying.ChangePlaneState(2);
		closeAndScale.Close();
	}
}
