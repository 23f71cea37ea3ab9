/*
 * Shows how many bolts, planks and tapes the player holds against the amounts an upgrade needs.
 * Start fills the screen once through RefreshValues, which writes have/need labels, sets
 * canAffortUpgrade and places the upgrade button. While the component is enabled, grid touches are
 * disabled every frame; OnDisable turns them back on.
 */
using UnityEngine;
using System;
using System.Xml;


[AddComponentMenu("Briberia Ixsazo/StorageUpgradeScreenController")]
public class StorageUpgradeScreenController : UpgradeScreenController {


	
	XmlNode levelNode;
	public int levelID;
	public int storageLimit;
	public string spriteName;
	public Vector2 spriteSize;
	public Vector3 collCenter;
	public Vector3 collSize;
	public UILabel headerLabel;
	
	
	

	public void OnEnable () 
	{
		
		
	}

	
	private void OnDisable()
	{
		GameController.GridMovement.EnableTouches();
	}
	
	public override void Start()
	{
		RefreshValues();
	}
	
	/// <summary>
	/// Needs come from GameController.UpgradeScreenGlobals and holdings from StashManager. Example:
	/// holding 3 bolts when 5 are needed shows 3/5 in red and makes the upgrade unaffordable.
	/// </summary>
	public override void RefreshValues()
	{
		boltsNeed 				= GameController.UpgradeScreenGlobals.bolts;
		
		boltsNeed 				= GameController.UpgradeScreenGlobals.bolts;
		boltsHave 				= StashManager.getInstance().getItemCount ("bolt");
		
		planksNeed 				= GameController.UpgradeScreenGlobals.planks;
		planksHave 				= StashManager.getInstance().getItemCount ("plank");
		
		tapesNeed 				= GameController.UpgradeScreenGlobals.tapes;
		tapesHave = StashManager.getInstance().getItemCount ("tape");
		
		boltsLabel.text = boltsHave.ToString() + "/" + boltsNeed.ToString();
		planksLabel.text = planksHave.ToString() + "/" + planksNeed.ToString();
		tapesLabel.text = tapesHave.ToString() + "/" + tapesNeed.ToString();
		
		if(boltsHave < boltsNeed)
		{
			boltsLabel.color = Color.red;
		}
		else
		{
			boltsLabel.color = Color.black;
		}
		
		if(planksHave < planksNeed)
		{
			planksLabel.color = Color.red;
		}
		else
		{
			planksLabel.color = Color.black;
		}
		
		if(tapesHave < tapesNeed)
		{
			tapesLabel.color = Color.red;
		}
		else
		{
			tapesLabel.color = Color.black;
		}
		
		// All three needs must be met. The button gets a local position when the upgrade is
		// affordable and the world position (100, 0, 0) when it is not.
		if (boltsHave >= boltsNeed && planksHave >= planksNeed && tapesHave >= tapesNeed)
		{
			canAffortUpgrade = true;
			upgradeButton.transform.localPosition = new Vector3(0, -96.86768f, -50);
			
		}
		else
		{
			canAffortUpgrade = false;
			upgradeButton.transform.position = new Vector3(100, 0, 0);
		}
		
	}
	

	
	public void Update()
	{
		
		// This runs every frame while the component is enabled; only OnDisable turns touches back
		// on.
		GameController.GridMovement.DisableTouches();
	}
	

	public override void DoUpgrade()
	{
		
	}
	


	
	public void DestroyControl()
	{
		
		// Finds the screen by its object name, so that name must match exactly; it also closes the
		// inventory item label.
		UnityEngine.Object.Destroy(GameObject.Find("UI - UpgradeScreen"));
	    InventoryItemLabelRef.Close();
		
		
	}
	

}
