/*
 * Button that buys the missing amount of one upgrade material for diamonds, at 5 diamonds per
 * item. Start computes the shortfall as the amount required on the upgrade screen minus the amount
 * held in the stash. The button shows the diamond price, or hides its parent when nothing is
 * missing. On click, if the player has enough diamonds, it grants the items, deducts the diamonds,
 * refreshes the upgrade screen and hides its parent; otherwise it opens the purchase screen.
 */
using UnityEngine;

[AddComponentMenu("Robin Hale/CompleteUpgradeItemButton")]

public class CompleteUpgradeItemButton : MonoBehaviour 
{
	public UILabel diamondsField;
	public int price;
	public UpgradeScreenController upgradeScreenController;
	public UpgradeItem upgradeItem; 

	public enum UpgradeItem
	{
		bolts , nails , planks, tapes
	}

	public void Start()
	{
		BabySitter.SetTargetParent (gameObject);
		// The price label is the child named "field_Upgrade".
		diamondsField = BabySitter.FindChild ("field_Upgrade").GetComponent<UILabel> ();
		upgradeScreenController = GameObject.Find ("UI - UpgradeScreen").GetComponent<UpgradeScreenController>();
		switch (upgradeItem) {
		case UpgradeItem.bolts:
				// Example: 8 bolts required and 3 held give price 5 and a label of 25.
				price = GameController.UpgradeScreenGlobals.bolts - StashManager.getInstance().getItemCount("bolt");
				break;

		case UpgradeItem.nails:
				price = GameController.UpgradeScreenGlobals.nails - StashManager.getInstance().getItemCount("nail");
				break;

		case UpgradeItem.planks:
				price = GameController.UpgradeScreenGlobals.planks - StashManager.getInstance().getItemCount("plank");
				break;

		case UpgradeItem.tapes:
				price = GameController.UpgradeScreenGlobals.tapes - StashManager.getInstance().getItemCount("tape");
				break;
		}
		// A price of zero or less means nothing is missing, so the parent row is hidden.
		if (price > 0) 
		{
			diamondsField.text = (price * 5).ToString ();
		}
		else
		{
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		// The price is fixed in Start and is not recomputed at click time.
		if (price * 5 <= GameStateManager.Instance().User.Diamonds)
		{
			switch (upgradeItem)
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
			// The screen is refreshed before the row is hidden so the new stash counts show.
			upgradeScreenController.RefreshValues();
			gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			GameController.OpenPurchasementScreen();
		}
	}

}
