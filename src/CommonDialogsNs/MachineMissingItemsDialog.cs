/*
 * Fills a dialog with one cloned row per required item and lets the player pay a diamond total
 * instead. UpdateItems must run first: it lays out the rows from a name-to-amount table, notes
 * whether coins are among them, and shows the cost from GameController.CompleteForDiamonds. The
 * diamonds button then checks that cost against the user's diamonds and either pays or opens the
 * purchase screen, and in both cases closes the dialog.
 */
using CommonDialogsNs;
using System;
using System.Collections;
using UnityEngine;

namespace CommonDialogsNs
{
	public class MachineMissingItemsDialog : CommonDialogController
	{
		public UILabel headerLabel;

		public UILabel descriptionLabel;

		public UILabel totalDiamondCostLabel;

		public GameObject itemsPanel;

		public GameObject itemPrefab;

		public GameObject upgradeButton;

		private Hashtable dialogParameters;

	    public CloseAndScaleButton closeAndScaleButton;

		/// <summary>
		/// Set by UpdateItems when a "coin" entry is present, and read by the diamonds button,
		/// which then zeroes the coin balance after paying.
		/// </summary>
		private bool isDeductCoin;

		private ArrayList upgradingViewObjects = new ArrayList();

		public void OnCloseButtonClicked()
		{
			GameController.Machine.open = false;
			CommonDialogs.Close<MachineMissingItemsDialog>();
	        closeAndScaleButton.Close();
		}

		public void OnDiamondsButtonClicked()
		{
			// The collider goes off first so a second tap cannot pay twice; UpdateItems turns it
			// back on.
			upgradeButton.GetComponent<BoxCollider>().enabled = false;
			if (GameController.CompleteForDiamonds.cost <= GameStateManager.Instance().User.Diamonds)
			{
				// When both flags are set, no diamonds are taken here; only
				// IsDeductCoinAndDiamondsForMachine is raised.
				if (GameController.IsMachineUnlockOrUpgrade && GameController.IsComingForMachine)
				{
					GameController.IsDeductCoinAndDiamondsForMachine = true;
				}
				else
				{
					GameController.AddData("diamonds", -GameController.CompleteForDiamonds.cost);
					if (isDeductCoin)
					{
						GameStateManager.Instance().User.Coins = 0L;
					}
				}
				AudioBox.PlayAudio("speedup");
				CommonDialogs.onDiamondsButtonClicked();
			}
			else
			{
				GameController.OpenPurchasementScreen();
			}
			// Runs on both the paid and the purchase-screen paths, so the flag is cleared whenever
			// the dialog closes this way.
			GameController.IsComingForMachine = false;
			OnCloseButtonClicked();
		}

		private void SetLabelAndDescriptionForCoins()
		{
			isDeductCoin = true;
			headerLabel.text = "Not enough cash";
			descriptionLabel.text = "You need more cash to buy this item.      Complete with diamonds. ";
		}

		public void UpdateItems(object parameters)
		{
			Hashtable hashtable = (Hashtable)parameters;
			dialogParameters = hashtable;
			isDeductCoin = false;
			upgradeButton.GetComponent<BoxCollider>().enabled = true;
			// Shifts the panel by entry count; for example, three entries put it at x = -150.
			// Counts outside 1 to 6 keep the current position.
			if (hashtable.Count == 1)
			{
				itemsPanel.transform.localPosition = new Vector2(-50f, -100f);
			}
			else if (hashtable.Count == 2)
			{
				itemsPanel.transform.localPosition = new Vector2(-100f, -100f);
			}
			else if (hashtable.Count == 3)
			{
				itemsPanel.transform.localPosition = new Vector2(-150f, -100f);
			}
			else if (hashtable.Count == 4)
			{
				itemsPanel.transform.localPosition = new Vector2(-105f, -100f);
			}
			else if (hashtable.Count == 5)
			{
				itemsPanel.transform.localPosition = new Vector2(-60f, -100f);
			}
			else if (hashtable.Count == 6)
			{
				itemsPanel.transform.localPosition = new Vector2(-80f, -100f);
			}
			foreach (DictionaryEntry item in hashtable)
			{
				string itemName = (string)item.Key;
				// Values must be strings here, or the cast throws.
				string amountText = (string)item.Value;
				if (itemPrefab != null)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
					if (gameObject != null)
					{
						gameObject.name = itemName;
						gameObject.transform.parent = itemPrefab.transform.parent;
						gameObject.transform.position = Vector3.zero;
						gameObject.transform.localScale = Vector3.one;
						MachineMissingItemsView component = gameObject.GetComponent<MachineMissingItemsView>();
						component.imageSprite.spriteName = GFUtil.GetIconName(gameObject.name);
						if (gameObject.name.Equals("coin"))
						{
							SetLabelAndDescriptionForCoins();
						}
						component.amountRequired.text = amountText;
						component.itemName.text = GFUtil.GetPresentableName(gameObject.name);
						upgradingViewObjects.Add(component);
					}
				}
				// Set on every pass with the same cost, so an empty table leaves this label as it
				// was.
				totalDiamondCostLabel.text = GameController.CompleteForDiamonds.cost + string.Empty;
			}
			// The template is destroyed once cloned, so only the clones stay under its parent.
			UnityEngine.Object.Destroy(itemPrefab);
		}

		private void ShowUpgradeButton(bool val)
		{
			upgradeButton.SetActive(true);
		}
	}
}
