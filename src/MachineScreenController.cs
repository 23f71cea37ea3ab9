/*
 * Fills the machine info screen from the machine currently selected in GameController. The display
 * name passes through the machine controller's name check, and the rank decides how many of three
 * stars are lit. The resolved controller is kept in a public field that the slot controllers read
 * every frame.
 */
using System;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Machine Screen")]
public class MachineScreenController : MonoBehaviour
{
	[Serializable]
	public class MachineItemContainers
	{
		public GameObject spaceCake;

		public GameObject popcorn;
	}

	public UILabel machineNameLabel;

	public GameObject machineScreenContainer;

	public UISprite spriteStarA;

	public UISprite spriteStarB;

	public UISprite spriteStarC;

	public MachineController targetMachineController;

	public MachineItemContainers machineItemContainers;

	private bool oncePlaySound = true;

	private void Start()
	{
		this.targetMachineController = GameController.Machine.Current.targetMachineController;
		this.machineNameLabel.text = this.targetMachineController.CheckIfDisplayNameChange(this.targetMachineController.spriteData.machineName);
		// Unlit stars stay visible at quarter alpha. Rank 4 lights all three and tints them
		// yellow, and any rank outside 1 to 4 leaves the sprites as the scene set them.
		if (this.targetMachineController.spriteData.currentRank == 1)
		{
			this.spriteStarA.alpha = 1f;
			this.spriteStarB.alpha = 0.25f;
			this.spriteStarC.alpha = 0.25f;
		}
		else if (this.targetMachineController.spriteData.currentRank == 2)
		{
			this.spriteStarA.alpha = 1f;
			this.spriteStarB.alpha = 1f;
			this.spriteStarC.alpha = 0.25f;
		}
		else if (this.targetMachineController.spriteData.currentRank == 3)
		{
			this.spriteStarA.alpha = 1f;
			this.spriteStarB.alpha = 1f;
			this.spriteStarC.alpha = 1f;
		}
		else if (this.targetMachineController.spriteData.currentRank == 4)
		{
			this.spriteStarA.alpha = 1f;
			this.spriteStarB.alpha = 1f;
			this.spriteStarC.alpha = 1f;
			this.spriteStarA.color = Color.yellow;
			this.spriteStarB.color = Color.yellow;
			this.spriteStarC.color = Color.yellow;
		}
	}

	private void Update()
	{
	}
}
