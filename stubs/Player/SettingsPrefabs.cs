// Player stand-in (the Unity editor's prefabs under Resources/Prefabs): the quit dialog and the
// confirmation dialog that GFUtil opens (the farm name popup is in RSSPrefabs).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// Registers factories for the quit and confirmation dialogs under GFUtil's keys, wiring Yes
	/// and No buttons to view methods; the quit counter label starts disabled.
	/// </summary>
	public static class SettingsPrefabs
	{
		public static void Register()
		{
			Prefab(GFUtil.QUIT_GAME_PREFAB, () =>
			{
				GameObject root = Dialog("QuitGamePrefab");
				var view = root.AddComponent<QuitGameView>();
				view.closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				view.buttons = Go("Buttons", root);
				Button("Button Yes", view.buttons, view, "YesButtonOnClick");
				Button("Button No", view.buttons, view, "NoButtonOnClick");
				Set(view, "savingLabel", Go("Label Saving", root, null, typeof(UILabel)).GetComponent<UILabel>());
				var counter = Go("Label Counter", root, null, typeof(UILabel)).GetComponent<UILabel>();
				counter.enabled = false;
				Set(view, "counterLabel", counter);
				return root;
			});
			Prefab(GFUtil.CONFIRMATION_DIALOG_PREFAB, () =>
			{
				GameObject root = Dialog("ConfirmationDialogPrefab");
				var view = root.AddComponent<ConfirmationDialog>();
				view.closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				view.header = Go("Label Header", root, null, typeof(UILabel)).GetComponent<UILabel>();
				view.message = Go("Label Message", root, null, typeof(UILabel)).GetComponent<UILabel>();
				Button("Button Yes", root, view, "OnYesButtonClicked");
				Button("Button No", root, view, "OnNoButtonClicked");
				return root;
			});
		}
	}
}
