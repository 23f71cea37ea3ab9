// Player stand-in (the Unity editor's scenes Inventory and StoragePopup, and the barn on the farm):
// the barn's items against its limit, its upgrade button, and the popup of a full barn.
// Unset serialized fields are filled by Kit.
using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class BarnScenes
	{
		/// <summary>The parts that a harvest may bring, listed in the third row.</summary>
		static readonly StashItemIds.ItemId[] parts = { StashItemIds.ItemId.bolts, StashItemIds.ItemId.nails, StashItemIds.ItemId.planks, StashItemIds.ItemId.tapes, StashItemIds.ItemId.deeds };

		public static void Register()
		{
			Scene("Inventory", Inventory);
			Scene("StoragePopup", StoragePopup);
		}

		/// <summary>The barn on the farm (GameScreen): the button that opens the inventory.</summary>
		public static void Barn(GameObject farm)
		{
			Solid("Barn", farm, 600f, 200f, typeof(UISprite), typeof(ButtonOpenInventory)).tag = "Inventory";
		}

		/// <summary>The inventory: a row of crops, one of products and one of parts, each item with its count; the limit bar and the upgrade button.</summary>
		static void Inventory()
		{
			GameObject root = Dialog("UI - Inventory");
			var close = root.GetComponentInChildren<CloseAndScaleButton>();
			close.deactivate = new CloseAndScaleButton.Deactivate { inventory = true };
			GameObject container = Go("InventoryContainer", root);
			root.AddComponent<InventoryController>().inventoryContainer = container;
			var view = root.AddComponent<RefreshInventroyView>();
			Transform[] rows = { Go("row1", container, null, typeof(UIGrid)).transform, Go("row2", container, null, typeof(UIGrid)).transform, Go("row3", container, null, typeof(UIGrid)).transform };
			view.row1 = rows[0];
			view.row2 = rows[1];
			view.row3 = rows[2];
			var labelRef = root.AddComponent<InventoryItemLabelRef>();
			labelRef.closebutton = close;
			labelRef.gridArray = rows.Select(r => r.GetComponent<UIGrid>()).ToArray();
			GameObject description = Go("ItemDescription", null, null, typeof(UISprite));
			Go("Label", description, null, typeof(UILabel), typeof(UILocalize));
			description.SetActive(false);
			labelRef.InventoryItemLabelPrefab = description;
			foreach (StashItemIds.ItemId id in Enum.GetValues(typeof(StashItemIds.ItemId)))
			{
				if (id <= StashItemIds.ItemId.currExpAndGoalExp || id == StashItemIds.ItemId.diamondsPriceToComplete || id == StashItemIds.ItemId.Count) continue;
				Transform row = parts.Contains(id) ? rows[2] : Enum.TryParse(id.ToString(), out GameController.Inventory.ItemList product) && product >= GameController.Inventory.ItemList.spacecake ? rows[1] : rows[0];
				GameObject item = Go("Item " + id, row.gameObject);
				Go("Button", item, null, typeof(UISprite), typeof(BoxCollider), typeof(InventoryItemButton)).GetComponent<UISprite>().spriteName = "icon_" + id;
				var count = Go("Count", item, null, typeof(UILabel), typeof(InterfaceDataLabel)).GetComponent<InterfaceDataLabel>();
				count.display = id;
				count.isInventoryItem = true;
			}
			var storage = Go("StorageBar", root, null, typeof(BarnStorageUpdateView)).GetComponent<BarnStorageUpdateView>();
			Set(storage, "closeAndScaleButton", close);
			GameObject upgrade = Solid("Button Upgrade Storage", root, 500f, 100f, typeof(UISprite), typeof(ButtonUpgradeStorage));
			Set(upgrade.GetComponent<ButtonUpgradeStorage>(), "barnStorageUpgradeView", storage);
			Set(storage, "upgradeButton", upgrade);
		}

		/// <summary>The popup of a full barn: the button that opens the inventory, and the parts a bigger barn needs.</summary>
		static void StoragePopup()
		{
			GameObject root = Dialog("UI - StorageUpgrade");
			Solid("Button Open Stash", root, 400f, 200f, typeof(UISprite), typeof(StoragePopupButton));
			GameObject screen = Go("UI - UpgradeScreen", root, null, typeof(StorageUpgradeScreenController));
			screen.GetComponent<StorageUpgradeScreenController>().upgradeButton = Solid("Button Upgrade Storage Machine", screen, 400f, 100f, typeof(UISprite), typeof(StorageUpgradeMachineButton));
		}
	}
}
