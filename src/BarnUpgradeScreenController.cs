/*
 * Loads the costs for the level after BarnData.storageLevel, compares them with the stash counts
 * and, when all three are covered, deducts them through GameController. The data is loaded in the
 * constructor, so IsEnoughResources and DoUpgrade can be called right away. Refresh also needs the
 * labels assigned before it runs.
 */
using UnityEngine;
using System.Collections;
using ExtensionsNs;

public class BarnUpgradeScreenController
{
	//double sceen lables
	public UILabel boltsLabel, nailsLabel, planksLabel, tapesLabel,headerLabel;
	public BarnUpgradeLevelData upgradeData = new BarnUpgradeLevelData();

	public BarnUpgradeScreenController()
	{
		//set lables and navigation buttons data to display proper data
		LoadData();
	}
	
	/// <summary>
	/// Each access reads the count from the stash and keeps no copy, so Refresh and
	/// IsEnoughResources always see the current amounts.
	/// </summary>
	public int boltsHave
	{
		get
		{
			return StashManager.getInstance().getItemCount("bolt");
		}
	}
	public int planksHave
	{
		get
		{
			return StashManager.getInstance().getItemCount("plank");
		}
	}
	public int tapesHave
	{
		get
		{
			return StashManager.getInstance().getItemCount("tape");
		}
	}
	
	public Hashtable GetDialogParamters()
	{
		return upgradeData.parameterForDialog;
	}
	
	public void LoadData()
	{
		// The screen offers the next level, so storage level 3 loads level 4 from the file.
		upgradeData.RefillFromFile(BarnData.storageLevel + 1);
	}
	
	//refreshing colors of the items
	public void Refresh()
	{
		headerLabel.text = "Upgrade storage to " + upgradeData.levelID;
		boltsLabel.text = boltsHave + "/" + upgradeData.bolts;
		planksLabel.text = planksHave + "/" + upgradeData.planks;
		tapesLabel.text = tapesHave + "/" + upgradeData.tapes;


		// Red marks a cost the stash cannot cover yet. An equal count is enough and shows black,
		// which matches the >= test in IsEnoughResources.
		if(boltsHave < upgradeData.bolts)
			boltsLabel.color = Color.red;
		else
			boltsLabel.color = Color.black;
		
		if(planksHave < upgradeData.planks)
			planksLabel.color = Color.red;
		else
			planksLabel.color = Color.black;

		if(tapesHave < upgradeData.tapes)
			tapesLabel.color = Color.red;
		else
			tapesLabel.color = Color.black;
	}
	
	public bool IsEnoughResources()
	{
		return (boltsHave >= upgradeData.bolts) && (planksHave >= upgradeData.planks) && (tapesHave >= upgradeData.tapes);
	}
	
	public void DoUpgrade()
	{
		if(!IsEnoughResources())
		{
			return;
		}
		
		GameController.AddData("bolt", -upgradeData.bolts);
		GameController.AddData("plank", -upgradeData.planks);
		GameController.AddData("tape", -upgradeData.tapes);
		
		InventoryItemLabelRef.UpdateStorageLimit();
	}
	
	public void DestroyControl()
	{
		InventoryItemLabelRef.Close();
	}
}
