/*
 * A single requirement row in the expand-farm dialog, either coins or deeds according to the
 * serialized itemType. UpdateView reads the owned amount and remembers the full amount needed.
 * CheckForDiamonds then either shows the shortfall in red with its diamond price, or marks the row
 * as available with a tick. Buying with diamonds adds exactly the shortfall. When the dialog is
 * confirmed, DeductAmount removes the full amount needed.
 */
using System;
using UnityEngine;

public class ExpandFarmItemView : MonoBehaviour 
{
	[SerializeField]
	private UILabel amount;

	[SerializeField]
	private UILabel diamondsAmount;

	[SerializeField]
	private GameObject tickMark;
	
	[SerializeField]
	private GameObject buyButton;

	[SerializeField]
	private GameController.ExpandFarmItem itemType;

	/// <summary>
	/// Polled every frame by the parent dialog to decide when its confirm tick becomes active.
	/// </summary>
	private bool isItemAvailable;

	/// <summary>
	/// Diamond price and amount of the current shortfall, set only when the player has too little.
	/// </summary>
	private int diamondsRequired;
	private int itemAmountRequired;
	/// <summary>
	/// The whole requirement, which DeductAmount removes on confirmation.
	/// </summary>
	private int fullItemAmountRequired;
	
	public bool IsItemAvailable ()
	{
		return isItemAvailable;
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void UpdateView(int amountNeeded)
	{
		int amountHave = 0;
		
		switch (itemType)
		{
		case GameController.ExpandFarmItem.coins:
			amountHave = Convert.ToInt32(GameStateManager.Instance().User.Coins);
			break;
		case GameController.ExpandFarmItem.deeds:
			amountHave = StashManager.getInstance().getItemCount("deeds");
			break;
		}

		fullItemAmountRequired = amountNeeded;
		CheckForDiamonds(amountNeeded, amountHave);
	}

	private void CheckForDiamonds (int amountNeeded, int amountHave)
	{
        switch (itemType)
		{
		case GameController.ExpandFarmItem.coins:
			if (amountHave < amountNeeded) 
			{
				// For example, needing 1000 coins with 600 owned gives a shortfall of 400, which
				// is priced in diamonds.
				int neededCoins = amountNeeded - amountHave;
				
				var diamondsAgainstCoins = DiamondsManager.GetDiamondsAgainstCoins(neededCoins);
				diamondsAmount.text = diamondsAgainstCoins + "" ;
				
				diamondsRequired = diamondsAgainstCoins;
				itemAmountRequired = neededCoins;
				
				// The owned amount is tinted red and the rest shown in white, using the label's
				// inline color codes.
				amount.text = "[ff4444]" + amountHave + "[ffffff]/" + amountNeeded + "";
			} 
			else 
			{
				amount.text = MathUtil.GetDisplayableAmount(amountHave+"")+"/"+MathUtil.GetDisplayableAmount(amountNeeded+"");
				buyButton.SetActive(false);
				tickMark.SetActive(true);
				isItemAvailable = true;
			}
			break;
		case GameController.ExpandFarmItem.deeds:
			if (amountHave < amountNeeded) 
			{
				// Despite its name, this variable holds the deed shortfall in this branch.
				int neededCoins = amountNeeded - amountHave;
				
				var diamondsAgainstDeeds = DiamondsManager.GetDiamondsAgainstDeeds(neededCoins);
				
				diamondsAmount.text = diamondsAgainstDeeds + "";
				
				diamondsRequired = diamondsAgainstDeeds;
				itemAmountRequired = neededCoins;
				
				amount.text = "[ff4444]" + amountHave + "[ffffff]/" + amountNeeded + "";
			} 
			else 
			{

				amount.text = amountHave + "/" + amountNeeded + "";
				buyButton.SetActive(false);
				tickMark.SetActive(true);
				isItemAvailable = true;
			}
			break;
		}
	}
	
	
	public void CompleteForDiamondsButtonOnClick()
	{
		// With too few diamonds, the purchase screen opens and the row stays unavailable.
		if (GameStateManager.Instance().User.Diamonds < diamondsRequired)
		{
			GameController.OpenPurchasementScreen();
		}
		else
		{
			// Diamonds are spent by adding a negative amount.
			GameController.AddData("diamonds", -diamondsRequired);
			
			switch (itemType)
			{
                case GameController.ExpandFarmItem.coins:
                GameStateManager.Instance().User.setCoins(itemAmountRequired, arithMatic.add);
                // After topping up, the label shows the current balance on both sides, for example
                // 1000/1000.
                amount.text = GameStateManager.Instance().User.Coins + "/" + GameStateManager.Instance().User.Coins + "";
                break;
            case GameController.ExpandFarmItem.deeds:
                GameController.AddData("deeds", itemAmountRequired);
                amount.text = StashManager.getInstance().getItemCount("deeds") + "/" + StashManager.getInstance().getItemCount("deeds") + "";
                break;
			}
			
			isItemAvailable = true;
			
			buyButton.SetActive(false);
			tickMark.SetActive(true);
		}
	}
	
	/// <summary>
	/// Removes the full requirement. Continuing the example, 600 coins plus the 400 bought makes
	/// 1000, and deducting 1000 leaves 0.
	/// </summary>
	public void DeductAmount()
	{
        switch (itemType)
        {
            case GameController.ExpandFarmItem.coins:
		    	GameStateManager.Instance().User.setCoins(fullItemAmountRequired, arithMatic.subtract);
			    break;
            case GameController.ExpandFarmItem.deeds:
			    GameController.AddData("deeds", -fullItemAmountRequired);
			    break;
        }
	}
}
