/*
 * Prices and runs the diamond speed-up of a machine's unlock or repair. Update recomputes the
 * price each frame from the time left on GameController.MachineForSpeedup. OnClick pays, marks the
 * machine complete and saved, then waits briefly before running the repair or upgrade.
 */
using UnityEngine;

public class ButtonMachineSpeedup : MonoBehaviour
{
    /// <summary>
    /// Static and set from outside; the upgrade branch runs only when it is not null.
    /// </summary>
    public static UpgradeScreenController upgradeScreenController;

    public CloseAndScaleButton closebutton;
    public UILabel buttonLabel;

    /// <summary>
    /// Keeps its last value while no machine is selected, and the label keeps showing it.
    /// </summary>
    private int diamondsToComplete;

    private void Update()
    {
        if (GameController.MachineForSpeedup)
        {
            if (GameController.MachineForSpeedup.timeLeftToComplete > 3600)
            {
                // Above one hour the price is 12 plus one diamond per started 10 minutes beyond
                // the hour: 5400 s left gives 1800 / 600 = 3, so 15.
                long hourCount = GameController.MachineForSpeedup.timeLeftToComplete - 3600;
                diamondsToComplete = Mathf.CeilToInt(12);
                diamondsToComplete = diamondsToComplete + Mathf.CeilToInt(hourCount / 600f);
            }
            else
            {
                // Up to one hour it is one diamond per started 5 minutes: 900 s gives 3 and 301 s
                // gives 2.
                diamondsToComplete = Mathf.CeilToInt(GameController.MachineForSpeedup.timeLeftToComplete / 300f);
            }
        }

        buttonLabel.text = diamondsToComplete + string.Empty;
    }

    private void OnClick()
    {
        // The one-time flag adds the pending CompleteForDiamonds.cost to the speed-up price and is
        // cleared once that price is paid.
        if (GameController.IsDeductCoinAndDiamondsForMachine)
        {
            // The player must hold the speed-up price plus the pending cost, e.g. 15 + 20 means at
            // least 35 diamonds.
            if (GameStateManager.Instance().User.Diamonds >= diamondsToComplete + GameController.CompleteForDiamonds.cost)
            {
                GameController.IsDeductCoinAndDiamondsForMachine = false;
                // Clears the flag first, then takes both amounts in a single deduction.
                GameController.AddData("diamonds", -(GameController.CompleteForDiamonds.cost + diamondsToComplete));

                // This path also sets the player's coins to zero.
                GameStateManager.Instance().User.Coins = 0;
                GameController.Machine.isDragFromStore = false;

                AudioBox.PlayAudio("speedup");
                GameController.MachineForSpeedup.isMachineInUnlockingState = false;
                GameController.IsMachineUnlockOrUpgrade = false;
                GameController.MachineForSpeedup.GetMachineModel().MachineState = -99; // Complete, but wait for a tap.
                GameController.MachineForSpeedup.GetMachineModel().TimeCompleted = 0;
                GameController.MachineForSpeedup.SaveMachineData();

                Invoke("DoUnlockOrUpgrade", 0.1f);
            }
            else
            {
                GameController.OpenPurchasementScreen();
            }

        }
        else
        {
            // The same test as Diamonds >= diamondsToComplete.
            if (GameStateManager.Instance().User.Diamonds > diamondsToComplete - 1)
            {
                GameController.Machine.isDragFromStore = false;
                GameController.AddData("diamonds", -diamondsToComplete);

                AudioBox.PlayAudio("speedup");
                GameController.MachineForSpeedup.isMachineInUnlockingState = false;
                GameController.IsMachineUnlockOrUpgrade = false;
                GameController.MachineForSpeedup.GetMachineModel().MachineState = -99; // Complete, but wait for a tap.
                GameController.MachineForSpeedup.GetMachineModel().TimeCompleted = 0;
                GameController.MachineForSpeedup.SaveMachineData();

                Invoke("DoUnlockOrUpgrade", 0.1f);
            }
            else
            {
                GameController.OpenPurchasementScreen();
            }
        }
    }

    /// <summary>
    /// A pending cost that was not paid goes with the popup.
    /// </summary>
    private void OnDestroy()
    {
        GameController.IsDeductCoinAndDiamondsForMachine = false;
    }

    /// <summary>
    /// This is done only because we wait 0.1 seconds to give all the plists a
    /// chance to get de-allocated first.
    /// </summary>
    private void DoUnlockOrUpgrade()
    {
        if (GameController.GlobalLabels.Popup.okay.Contains("repair"))
        {
            GameController.Machine.Current.targetMachineControllerForBuying.ChangeThingState(2);
        }
        else if (GameController.GlobalLabels.Popup.okay.Contains("upgrade") && upgradeScreenController != null)
        {
            GameController.GridMovement.EnableTouches();
            upgradeScreenController.DoUpgrade();
        }

        closebutton.Close();
    }
}
