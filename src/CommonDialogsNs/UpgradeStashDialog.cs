/*
 * Lists the bolts, planks, nails and tapes a stash upgrade needs against current stock, shows
 * GameController.newInventoryAmount in a label, and spends the items when confirmed. UpdateItems
 * clones a row per entry, links each row's button back to this dialog and ends with
 * RefreshDialogValues. That method sets canUpgrade and swaps to the active upgrade button once
 * every item is covered. OnUpgradeButtonClicked relies on that flag, deducts each amount, signals
 * CommonDialogs.onUpgradeDone and closes.
 */
using CommonDialogsNs;
using System;
using System.Collections;
using UnityEngine;

namespace CommonDialogsNs
{
	public class UpgradeStashDialog : CommonDialogController
	{
		public CloseAndScaleButton closeAndScaleButton;

		public GameObject itemPrefab;

		public GameObject upgradeButton;

	    /// <summary>
	    /// Shown in place of upgradeButton once the requirement is met; ShowUpgradeButton keeps
	    /// exactly one of the two active.
	    /// </summary>
	    public GameObject upgradeButtonActive;

	    public UILabel inventoryNewAmount;

		private Hashtable dialogParameters;

		/// <summary>
		/// Outcome of the last RefreshDialogValues call; OnUpgradeButtonClicked does nothing while
		/// it is false.
		/// </summary>
		private bool canUpgrade;

		private ArrayList upgradingViewObjects = new ArrayList();

		/// <summary>
		/// These counts are fetched from StashManager on each read, so refreshes see current stock.
		/// </summary>
		private int boltsHave
	    {
	        get
	        {
	            return StashManager.getInstance().getItemCount("bolt");
	        }
	    }

		private int planksHave
	    {
	        get
	        {
	            return StashManager.getInstance().getItemCount("plank");
	        }
	    }

		private int tapesHave
	    {
	        get
	        {
	            return StashManager.getInstance().getItemCount("tape");
	        }
	    }

		private int nailsHave
	    {
	        get
	        {
	            return StashManager.getInstance().getItemCount("nail");
	        }
	    }

		public void AnimateOpen()
		{
		}

		public void AnimateClose()
		{
		}

		public void OnBuyItemClicked(string id)
		{
			Debug.Log("OnBuyItemClicked");
		}

		public void OnCloseButtonClicked()
		{
			CommonDialogs.Close<UpgradeStashDialog>();
			AnimateClose();
		    closeAndScaleButton.Close();
		}

		public void OnUpgradeButtonClicked()
		{
			if (!canUpgrade)
			{
				return;
			}
			foreach (UpgradingView upgradingViewObject in upgradingViewObjects)
			{
				switch (upgradingViewObject.itemType)
				{
				case CompleteUpgradeItemButton.UpgradeItem.bolts:
	                // Each amount is negated, so a row requiring 4 bolts calls AddData("bolt",
	                // -4).
	                GameController.AddData("bolt", -upgradingViewObject.amountRequired);
					break;
				case CompleteUpgradeItemButton.UpgradeItem.nails:
	                GameController.AddData("nail", -upgradingViewObject.amountRequired);
					break;
				case CompleteUpgradeItemButton.UpgradeItem.planks:
					GameController.AddData("plank", -upgradingViewObject.amountRequired);
					break;
				case CompleteUpgradeItemButton.UpgradeItem.tapes:
					GameController.AddData("tape", -upgradingViewObject.amountRequired);
					break;
				}
			}
			// onUpgradeDone fires before the dialog closes itself.
			CommonDialogs.onUpgradeDone();
			OnCloseButtonClicked();
		}

		public void UpdateItems(object parameters)
		{
			Hashtable hashtable = (Hashtable)parameters;
			dialogParameters = hashtable;
			foreach (DictionaryEntry item in hashtable)
			{
				string itemName = (string)item.Key;
				// Entry values must be boxed ints; any other type makes the cast throw.
				int amountRequired = (int)item.Value;
				// Each clone goes under the template's own parent with a zero position and unit
				// scale, named after its item key.
				GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
				if (gameObject != null)
				{
					gameObject.name = itemName;
					gameObject.transform.parent = itemPrefab.transform.parent;
					gameObject.transform.position = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
					UpgradingView component = gameObject.GetComponent<UpgradingView>();
					// The sprite name follows the key; for example, "tape" becomes
					// icon_upgradeitem_tape.
					component.imageSprite.spriteName = "icon_upgradeitem_" + itemName;
					component.amountRequired = amountRequired;
					upgradingViewObjects.Add(component);
					// Bolt, plank, nail and tape entries get their counts and types here.
					if (itemName.Equals("bolt"))
					{
	                    component.availableAmount = boltsHave;
	                    component.itemType = CompleteUpgradeItemButton.UpgradeItem.bolts;
					    component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.bolts;
					}
					else if (itemName.Equals("plank"))
					{
	                    component.availableAmount = planksHave;
	                    component.itemType = CompleteUpgradeItemButton.UpgradeItem.planks;
	                    component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.planks;
					}
					else if (itemName.Equals("nail"))
					{
	                    component.availableAmount = nailsHave;
	                    component.itemType = CompleteUpgradeItemButton.UpgradeItem.nails;
	                    component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.nails;
					}
					if (itemName.Equals("tape"))
					{
						component.availableAmount = tapesHave;
						component.itemType = CompleteUpgradeItemButton.UpgradeItem.tapes;
					    component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.tapes;
					}
					// The row's button gets this dialog and the required and available counts. A
					// key other than the four names keeps itemType and availableAmount from the
					// prefab.
					component.completeUpgradeItemButton.upgradeStashDialog = this;
					component.completeUpgradeItemButton.UpdateDiamondsCount(amountRequired, component.availableAmount);
				}
			}
			RefreshDialogValues();
			// The template goes once all clones exist, leaving only the clones under its parent.
			UnityEngine.Object.Destroy(itemPrefab);
		}

		public void RefreshDialogValues()
		{
			canUpgrade = true;
	        // The label is rewritten on every refresh, before any item is checked.
	        inventoryNewAmount.text = GameController.newInventoryAmount + string.Empty;
			foreach (UpgradingView upgradingViewObject in upgradingViewObjects)
			{
				switch (upgradingViewObject.itemType)
				{
				case CompleteUpgradeItemButton.UpgradeItem.bolts:
					// Shows have/required. With 2 bolts against 5 needed it gives "2/5" in red and
					// clears canUpgrade; 5 or more gives black text and hides the row's button.
					upgradingViewObject.countLabel.text = boltsHave + "/" + upgradingViewObject.amountRequired;
					if (boltsHave < upgradingViewObject.amountRequired)
					{
						upgradingViewObject.countLabel.color = Color.red;
						canUpgrade = false;
					}
					else
					{
						upgradingViewObject.countLabel.color = Color.black;
						upgradingViewObject.completeUpgradeItemButton.transform.gameObject.SetActive(false);
					}
					break;
				case CompleteUpgradeItemButton.UpgradeItem.nails:
					upgradingViewObject.countLabel.text = nailsHave + "/" + upgradingViewObject.amountRequired;
					if (nailsHave < upgradingViewObject.amountRequired)
					{
						upgradingViewObject.countLabel.color = Color.red;
						canUpgrade = false;
					}
					else
					{
						upgradingViewObject.countLabel.color = Color.black;
						upgradingViewObject.completeUpgradeItemButton.transform.gameObject.SetActive(false);
					}
					break;
				case CompleteUpgradeItemButton.UpgradeItem.planks:
					upgradingViewObject.countLabel.text = planksHave + "/" + upgradingViewObject.amountRequired;
					if (planksHave < upgradingViewObject.amountRequired)
					{
						upgradingViewObject.countLabel.color = Color.red;
						canUpgrade = false;
					}
					else
					{
						upgradingViewObject.countLabel.color = Color.black;
						upgradingViewObject.completeUpgradeItemButton.transform.gameObject.SetActive(false);
					}
					break;
				case CompleteUpgradeItemButton.UpgradeItem.tapes:
					upgradingViewObject.countLabel.text = tapesHave + "/" + upgradingViewObject.amountRequired;
					if (tapesHave < upgradingViewObject.amountRequired)
					{
						upgradingViewObject.countLabel.color = Color.red;
						canUpgrade = false;
					}
					else
					{
						upgradingViewObject.countLabel.color = Color.black;
						upgradingViewObject.completeUpgradeItemButton.transform.gameObject.SetActive(false);
					}
					break;
				}
			}
			// Only the true case is handled, so a refresh that finds a shortage leaves the buttons
			// as they were.
			if (canUpgrade)
			{
				ShowUpgradeButton(true);
			}
		}

		private void ShowUpgradeButton(bool val)
		{
	        // Exactly one of the two buttons is left active either way.
	        if (val)
	        {
	            upgradeButtonActive.SetActive(true);
	            upgradeButton.SetActive(false);
	        }
	        else
	        {
	            upgradeButtonActive.SetActive(false);
	            upgradeButton.SetActive(true);
	        }
		}
	}
}
