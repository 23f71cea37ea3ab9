using UnityEngine;

/// <summary>
/// This script handles on-click events on specified button GameObject.
/// It invokes corresponding method in parent GameObject that holds StorageUpgradeScreenController.cs script.
/// If you want to refactor methods from StorageUpgradeScreenController.cs script change them before assigning function name to button here.
/// </summary>
[AddComponentMenu("Sample Author/StorageUpgradeMachineButton")]
public class StorageUpgradeMachineButton : MonoBehaviour 
{
	
	
	/// <summary>
	/// Overwritten in Start by a scene lookup, so any value assigned in the Inspector is replaced.
	/// </summary>
	public StorageUpgradeScreenController upgradeScreenController; // reference to StorageUpgradeScreenController.cs script

	
	
	void Start () {
		// Requires an object named exactly "UI - UpgradeScreen" carrying the controller. Otherwise
		// Start throws.
		upgradeScreenController = GameObject.Find("UI - UpgradeScreen").GetComponent<StorageUpgradeScreenController>();
	}
	
	void OnClick () 
	{
		upgradeScreenController.DoUpgrade();
	}
}
