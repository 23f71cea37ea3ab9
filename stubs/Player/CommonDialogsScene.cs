// Player stand-in (the Unity editor's GameScreen part CommonDialogsRoot under the dialog camera, and
// its MachineMissingItemsDialog prefab): the listener of CommonDialogs.Open with the dialog of the
// items missing, paid in diamonds with "Button Diamonds"; the other two dialogs' prefabs are unset.
using CommonDialogsNs;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class CommonDialogsScene
	{
		/// <summary>An editor prefab only the inspector refers to (no Resources.Load path in the game).</summary>
		const string MissingItems = "CommonDialogs/MachineMissingItemsDialog";

		public static void Register()
		{
			Prefab(MissingItems, () =>
			{
				GameObject root = Go("MachineMissingItemsDialog", null, null, typeof(MachineMissingItemsDialog), typeof(CloseAndScaleButton));
				var dialog = root.GetComponent<MachineMissingItemsDialog>();
				Set(root.GetComponent<CloseAndScaleButton>(), "scaleTarget", root);
				Set(root.GetComponent<CloseAndScaleButton>(), "destroyTarget", root);
				dialog.itemsPanel = Go("ItemsPanel", root);
				dialog.itemPrefab = Go("Item", dialog.itemsPanel, null, typeof(MachineMissingItemsView));
				dialog.upgradeButton = Button("Button Diamonds", root, dialog, "OnDiamondsButtonClicked");
				Button("Button Close", root, dialog, "OnCloseButtonClicked");
				return root;
			});
		}

		public static void Build(GameObject dialogCamera)
		{
			var root = Go("CommonDialogsRoot", dialogCamera, null, typeof(CommonDialogsRoot)).GetComponent<CommonDialogsRoot>();
			root.MachineMissingItemsDialogPrefab = Resources.Load(MissingItems) as GameObject;
		}
	}
}
