/*
 * Dialog variant of the diamond buy button for one upgrade material. Its price is not computed in
 * Start: the owning dialog must call UpdateDiamondsCount with the required and available amounts.
 * On click it grants the shortfall for 5 diamonds per item and refreshes whichever of the two
 * dialogs is set. Unlike CompleteUpgradeItemButton, it hides itself rather than its parent.
 */
using UnityEngine;

[AddComponentMenu("Robin Hale/CompleteUpgradeItemButton")]

public class CompleteUpgradeItemButtonCommon : MonoBehaviour 
{
	public UILabel diamondsField;
	[HideInInspector]
    public int price;
	[HideInInspector]
    public UpgradeItem itemType; 
	[HideInInspector]
	public CommonDialogsNs.UpgradeDialog upgradeDialog; 
	[HideInInspector]
	public CommonDialogsNs.UpgradeStashDialog upgradeStashDialog; 

	public enum UpgradeItem
	{
		bolts , nails , planks, tapes
	}
	
	/// <summary>
	/// Example: required 6 and available 4 give price 2 and a label of 10; available 6 or more
	/// hides the button.
	/// </summary>
	public void UpdateDiamondsCount(int requiredAmount, int availableAmount)
	{
		price = requiredAmount - availableAmount;
        if (price > 0)
        {
            diamondsField.text = (price * 5).ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

	public void OnClick()
	{
		// price stays 0 until UpdateDiamondsCount is called.
		if (price * 5 <= GameStateManager.Instance().User.Diamonds)
		{
			switch (itemType)
			{
			case UpgradeItem.bolts: 
				GameController.AddData("bolt",price);
				GameController.AddData("diamonds", - (price * 5));
				break;
				
			case UpgradeItem.nails: 
				GameController.AddData("nail",price);
				GameController.AddData("diamonds", - (price * 5));
				break;
				
			case UpgradeItem.planks: 
				GameController.AddData("plank",price);
				GameController.AddData("diamonds", - (price * 5));
				break;
				
			case UpgradeItem.tapes: 
				GameController.AddData("tape",price);
				GameController.AddData("diamonds", - (price * 5));
				break;
			}

			// upgradeDialog takes priority; upgradeStashDialog is refreshed only when
			// upgradeDialog is null, so one of the two must be assigned.
			if(upgradeDialog != null)
			{
				upgradeDialog.RefreshDialogValues();
			}
			else
			{
				upgradeStashDialog.RefreshDialogValues();
			}
			
			gameObject.SetActive(false);
		}
		else
		{
			GameController.OpenPurchasementScreen();
		}
	}
	
}
