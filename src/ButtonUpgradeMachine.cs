/*
 * Opens the upgrade screen for the machine shown in the machine screen, passing that machine's
 * bolt, nail, plank and tape costs, or shows a max-rank popup when no higher rank exists.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Open Machine")]
public class ButtonUpgradeMachine : MonoBehaviour 
{
	public MachineScreenController machineScreenController;
	
	void Start () 
	{
		// The machine screen controller is found by the scene object name "UI - Machine", so that
		// object must exist when Start runs.
		machineScreenController = GameObject.Find ("UI - Machine").GetComponent<MachineScreenController >();
		
	}
	
	void OnClick()
	{
		// Ranks are 1-based while aSpriteRank is 0-based. With 3 entries and currentRank 2, the
		// costs come from aSpriteRank[1] and the upgrade opens; at currentRank 3 the popup is
		// shown instead.
		if (machineScreenController.targetMachineController.spriteData.currentRank < machineScreenController.targetMachineController.spriteData.aSpriteRank.Length)
		{
			GameController.OpenUpgradescreen(machineScreenController,machineScreenController.targetMachineController.spriteData.aSpriteRank[machineScreenController.targetMachineController.spriteData.currentRank-1].upgradeBoltsCost,
			                                 machineScreenController.targetMachineController.spriteData.aSpriteRank[machineScreenController.targetMachineController.spriteData.currentRank-1].upgradeNailsCost, machineScreenController.targetMachineController.spriteData.aSpriteRank[machineScreenController.targetMachineController.spriteData.currentRank-1].upgradePlanksCost,
			                                 machineScreenController.targetMachineController.spriteData.aSpriteRank[machineScreenController.targetMachineController.spriteData.currentRank-1].upgradeTapesCost);
		}
		else
		{
			GameController.PopupMessage (Localization.Get("Upgrade failed"),Localization.Get("MaxRankMachine"), Localization.Get("Okay"));
		}
	}
}
