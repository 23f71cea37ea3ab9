/*
 * Starts a machine upgrade on click unless an unlock or upgrade is already in progress; in that
 * case it shows a failure popup and passes its screen controller to ButtonMachineSpeedup.
 */
using UnityEngine;

[AddComponentMenu("Jordan Vale/UpgradeMachineButton")]
public class UpgradeMachineButton : MonoBehaviour
{
	public UpgradeScreenController upgradeScreenController;

    void OnClick()
	{
		if (GameController.IsMachineUnlockOrUpgrade)
        {
            GameController.PopupMessage(Localization.Get ("Upgrade failed"), Localization.Get("OnemachineAtAtime"), "upgrade");
            ButtonMachineSpeedup.upgradeScreenController = upgradeScreenController;
            return;
        }


        GameController.GridMovement.EnableTouches();
         upgradeScreenController.DoUpgrade();

	}
}
