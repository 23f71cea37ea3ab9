// Player stand-in (the Unity editor's scenes ClearConfirm, Machine and UpgradeScreen, and the
// common dialogs' prefabs): repairing a machine, its production screen and its upgrade screen.
// Unset serialized fields are filled by Kit.
using System.Collections.Generic;
using CommonDialogsNs;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class MachineScenes
	{
		/// <summary>The products on the machine screen, by the machine's key (spriteData.mainSpriteName) that their ItemChoiceController reads from its name.</summary>
		static readonly Dictionary<string, GameController.Inventory.ItemList[]> products = new Dictionary<string, GameController.Inventory.ItemList[]>
		{
			{ "oven", new[] { GameController.Inventory.ItemList.spacecake, GameController.Inventory.ItemList.brownie } },
			{ "moonshine", new[] { GameController.Inventory.ItemList.beer, GameController.Inventory.ItemList.vodka } },
			{ "pieoven", new[] { GameController.Inventory.ItemList.pie, GameController.Inventory.ItemList.pizza } },
			{ "kitchen", new[] { GameController.Inventory.ItemList.soup, GameController.Inventory.ItemList.juice } },
		};

		public static void Register()
		{
			// The clip that a working machine plays (a blank placeholder).
			Engine.Assets["Working"] = () => new AnimationClip();
			Scene("ClearConfirm", ClearConfirm);
			Scene("Machine", Machine);
			Scene("UpgradeScreen", UpgradeScreen);
			Prefab("Dialogs/MachineMissingItemsDialog", MissingItemsDialog);
			Prefab("Dialogs/UpgradeStashDialog", () => UpgradeDialog<UpgradeStashDialog>("UpgradeStashDialog"));
			Prefab("Dialogs/UpgradeDialog", () => UpgradeDialog<UpgradeDialog>("UpgradeDialog"));
		}

		/// <summary>The common dialogs' root, under the dialog camera (GameScreen), with its dialog prefabs.</summary>
		public static void DialogsRoot(GameObject camera)
		{
			var root = Go("CommonDialogsRoot", camera, null, typeof(CommonDialogsRoot)).GetComponent<CommonDialogsRoot>();
			root.MachineMissingItemsDialogPrefab = Resources.Load("Dialogs/MachineMissingItemsDialog") as GameObject;
			root.UpgradeStashDialogPrefab = Resources.Load("Dialogs/UpgradeStashDialog") as GameObject;
			root.UpgradeDialogPrefab = Resources.Load("Dialogs/UpgradeDialog") as GameObject;
		}

		/// <summary>The dialog's close button; with machine set, closing it frees GameController.Machine.open.</summary>
		static CloseAndScaleButton Closer(GameObject root, bool machine = false)
		{
			var close = root.GetComponentInChildren<CloseAndScaleButton>();
			close.deactivate = new CloseAndScaleButton.Deactivate { machine = machine };
			return close;
		}

		/// <summary>Repair (or unlock) confirmation: the cost, and the button that pays it.</summary>
		static void ClearConfirm()
		{
			GameObject root = Dialog("UI - ClearConfirm");
			root.AddComponent<BuyMachineController>();
			Solid("Button Confirm", root, 400f, 200f, typeof(UISprite), typeof(ClearAreaController)).GetComponent<ClearAreaController>().closeAndScale = Closer(root, true);
		}

		/// <summary>The machine's screen: its products, its six slots, the ingredients popup and the upgrade button.</summary>
		static void Machine()
		{
			GameObject root = Dialog("UI - Machine");
			Closer(root, true);
			var screen = root.AddComponent<MachineScreenController>();
			Go("panel_machine", root);
			// Every machine's products, each set under an ItemChoiceController that hides it unless its machine is the target.
			foreach (var machine in products)
			{
				GameObject choice = Go("MachineItems" + machine.Key, root, null, typeof(ItemChoiceController));
				for (int i = 0; i < machine.Value.Length; i++)
				{
					GameObject button = Solid("Button " + machine.Value[i], choice, 100f + 60f * i, 300f, typeof(UISprite), typeof(ButtonBuyMachineItem));
					button.GetComponent<ButtonBuyMachineItem>().itemToMake = machine.Value[i];
					Go("PlaceLabel", button, null, typeof(UILabel));
					Go("PlaceButton", button, null, typeof(UISprite));
					Go("Sprite", button, null, typeof(UISprite)).GetComponent<UISprite>().spriteName = "icon_" + machine.Value[i];
					Go("ItemChoice", button, null, typeof(UISprite));
				}
			}
			for (int s = 0; s < 6; s++)
			{
				GameObject slot = Solid("Slot " + (s + 1), root, 100f + 60f * s, 200f, typeof(MachineSlotController));
				slot.GetComponent<MachineSlotController>().slotId = s;
				Go("Button Skip", slot, null, typeof(UISprite));
				// The slot's icon scales its parent while it pulses.
				var slotSprite = Go("Icon", Go("IconFrame", slot), null, typeof(UISprite)).GetComponent<UISprite>();
				slot.GetComponent<MachineSlotController>().sprite = slotSprite;
			}
			Solid("Button Upgrade", root, 500f, 100f, typeof(UISprite), typeof(ButtonUpgradeMachine));
			Go("IngredientsPopup", root, null, typeof(IngredientsScreen));
			screen.machineScreenContainer = root;
		}

		/// <summary>The machine's upgrade: the parts it needs and has, a diamonds button for each part, and the upgrade button.</summary>
		static void UpgradeScreen()
		{
			GameObject root = Dialog("UI - UpgradeScreen");
			Closer(root);
			var screen = root.AddComponent<UpgradeScreenController>();
			Go("panel_Upgrade", root);
			GameObject upgrade = Solid("Button Upgrade Machine", root, 400f, 100f, typeof(UISprite), typeof(UpgradeMachineButton));
			upgrade.GetComponent<UpgradeMachineButton>().upgradeScreenController = screen;
			screen.upgradeButton = upgrade;
			foreach (CompleteUpgradeItemButton.UpgradeItem part in System.Enum.GetValues(typeof(CompleteUpgradeItemButton.UpgradeItem)))
			{
				GameObject row = Go("Row " + part, root);
				Solid("Button Buy " + part, row, 0f, 0f, typeof(UISprite), typeof(CompleteUpgradeItemButton)).GetComponent<CompleteUpgradeItemButton>().upgradeItem = part;
				Go("field_Upgrade", row, null, typeof(UILabel));
			}
		}

		/// <summary>The dialog that lists the missing ingredients (or coins) and completes them with diamonds.</summary>
		static GameObject MissingItemsDialog()
		{
			GameObject root = Dialog("MachineMissingItemsDialog");
			var dialog = root.AddComponent<MachineMissingItemsDialog>();
			dialog.closeAndScaleButton = Closer(root);
			dialog.itemsPanel = Go("Items", root);
			dialog.itemPrefab = Go("Item", dialog.itemsPanel, null, typeof(MachineMissingItemsView));
			dialog.upgradeButton = Button("Button Diamonds", root, dialog, "OnDiamondsButtonClicked");
			Go("Label Diamonds", dialog.upgradeButton, null, typeof(UILabel));
			dialog.totalDiamondCostLabel = dialog.upgradeButton.GetComponentInChildren<UILabel>();
			return root;
		}

		/// <summary>The upgrade dialogs (stash, machine): a row for each part and the upgrade button.</summary>
		static GameObject UpgradeDialog<T>(string name) where T : CommonDialogController
		{
			GameObject root = Dialog(name);
			T dialog = root.AddComponent<T>();
			Set(dialog, "closeAndScaleButton", Closer(root));
			GameObject row = Go("Item", Go("Items", root), null, typeof(UpgradingView));
			Go("Button Buy", row, null, typeof(UISprite), typeof(BoxCollider), typeof(CompleteUpgradeItemButtonCommon));
			Set(dialog, "itemPrefab", row);
			Set(dialog, "upgradeButton", Button("Button Upgrade", root, dialog, "OnUpgradeButtonClicked"));
			if (dialog is UpgradeStashDialog stash)
			{
				stash.upgradeButton.name = "Button Upgrade Off";
				stash.upgradeButtonActive = Button("Button Upgrade", root, dialog, "OnUpgradeButtonClicked");
				stash.upgradeButtonActive.SetActive(false);
			}
			return root;
		}
	}
}
