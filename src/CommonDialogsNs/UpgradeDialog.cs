/*
 * Shows how many bolts, planks, tapes and nails an upgrade needs against what the stash holds, and
 * spends them when the player confirms. UpdateItems clones one UpgradingView per required item,
 * ties each to its per-item button, then calls RefreshDialogValues, which paints the counts and
 * decides canUpgrade. OnUpgradeButtonClicked relies on that flag, subtracts each required amount
 * through GameController.AddData, signals CommonDialogs.onUpgradeDone and closes. Stash counts are
 * read live through the four properties, so a later RefreshDialogValues call picks up items gained
 * since the dialog opened.
 */
using CommonDialogsNs;
using System;
using System.Collections;
using UnityEngine;

namespace CommonDialogsNs
{
	public class UpgradeDialog : CommonDialogController
	{
		public CloseAndScaleButton closeAndScaleButton;

		public GameObject itemPrefab;

		public GameObject upgradeButton;

		private Hashtable dialogParameters;

		/// <summary>
		/// Result of the last RefreshDialogValues run; true only if every listed item was covered
		/// at that time.
		/// </summary>
		private bool canUpgrade;

		/// <summary>
		/// Views built by UpdateItems; both the refresh and the upgrade step walk this list.
		/// </summary>
		private ArrayList upgradingViewObjects = new ArrayList();

		/// <summary>
		/// Each of these four properties queries StashManager on every read rather than caching a
		/// count.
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
			CommonDialogs.Close<UpgradeDialog>();
			AnimateClose();
	        closeAndScaleButton.Close();
		}

		public void OnUpgradeButtonClicked()
		{
			// Uses the flag from the last refresh, not a fresh stash check.
			if (!canUpgrade)
			{
				return;
			}
			foreach (UpgradingView upgradingViewObject in upgradingViewObjects)
			{
				switch (upgradingViewObject.itemType)
				{
				case CompleteUpgradeItemButton.UpgradeItem.bolts:
	                // Amounts are passed negated, so a requirement of 5 bolts calls
	                // AddData("bolt", -5).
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
			// Completion is signalled before the dialog closes itself.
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
				// Values must be boxed ints, or the cast throws.
				int amountRequired = (int)item.Value;
				GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
				if (gameObject != null)
				{
					gameObject.name = itemName;
					gameObject.transform.parent = itemPrefab.transform.parent;
					gameObject.transform.position = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
					UpgradingView component = gameObject.GetComponent<UpgradingView>();
					// The icon sprite name is built from the item key; for example, "plank" gives
					// icon_upgradeitem_plank.
					component.imageSprite.spriteName = "icon_upgradeitem_" + itemName;
					component.amountRequired = amountRequired;
					upgradingViewObjects.Add(component);
					// Bolt, plank, tape and nail entries get their counts and types here.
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
					if (itemName.Equals("tape"))
					{
						component.availableAmount = tapesHave;
						component.itemType = CompleteUpgradeItemButton.UpgradeItem.tapes;

						component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.tapes;
					}
					else if (itemName.Equals("nail"))
					{
						component.availableAmount = nailsHave;
						component.itemType = CompleteUpgradeItemButton.UpgradeItem.nails;

						component.completeUpgradeItemButton.itemType = CompleteUpgradeItemButtonCommon.UpgradeItem.nails;
					}

					// Whatever the key, the row's button gets a link back to this dialog and the
					// required and available counts. Keys other than the four names keep itemType
					// and availableAmount as cloned from the prefab.
					component.completeUpgradeItemButton.upgradeDialog = this;
					component.completeUpgradeItemButton.UpdateDiamondsCount(amountRequired, component.availableAmount);
				}
			}
			RefreshDialogValues();
			// Destroyed after cloning so only the clones remain under the template's parent.
			UnityEngine.Object.Destroy(itemPrefab);
		}

		public void RefreshDialogValues()
		{
			// Starts true, and any short item turns it false, so an empty list leaves the upgrade
			// allowed.
			canUpgrade = true;
			foreach (UpgradingView upgradingViewObject in upgradingViewObjects)
			{
				switch (upgradingViewObject.itemType)
				{
				case CompleteUpgradeItemButton.UpgradeItem.bolts:
					// The label reads have/required. With 3 bolts and 5 needed it shows "3/5" in
					// red and blocks the upgrade; with 6 it shows "6/5" in black and hides that
					// row's button.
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
			// The button is only activated here; a false result leaves its current state
			// unchanged.
			if (canUpgrade)
			{
				ShowUpgradeButton(true);
			}
		}

		private void ShowUpgradeButton(bool val)
		{
			upgradeButton.SetActive(true);
		}
	}
}
