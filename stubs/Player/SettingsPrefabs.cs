// Player stand-in (the Unity editor's prefabs under Resources/Prefabs): the quit dialog, the
// confirmation dialog and the farm name popup that GFUtil opens.
using UnityEngine;
using static Player.Kit;

namespace Player
{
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
			Prefab(GFUtil.FARM_NAME_PREFAB, () =>
			{
				GameObject root = Dialog("FarmNamePrefab");
				GameObject input = Go("Input Name", root, null, typeof(UIInput));
				var view = Go("Button Ok", root, null, typeof(UISprite), typeof(BoxCollider), typeof(NamePrefabView)).GetComponent<NamePrefabView>();
				view.input = input.GetComponent<UIInput>();
				view.label = view.input.label = Go("Label", input, null, typeof(UILabel)).GetComponent<UILabel>();
				view.closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				return root;
			});
		}
	}
}
