// Player stand-in (the Unity editor's scene PopupMessage): the popup that GameController.PopupMessage
// opens, with its okay button and the buttons that some messages show (finish the busy machine with
// diamonds, upgrade the machine, earn cash). Unset serialized fields are filled by Kit.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class PopupMessageScene
	{
		public static void Register()
		{
			Scene("PopupMessage", PopupMessage);
		}

		static void PopupMessage()
		{
			GameObject root = Dialog("UI - PopupMessage");
			var close = root.GetComponentInChildren<CloseAndScaleButton>();
			close.deactivate = new CloseAndScaleButton.Deactivate { popup = true };
			var popup = root.AddComponent<MessageController>();
			popup.popupContainer = root;
			popup.okayBG = Solid("Button Okay", root, 400f, 100f, typeof(UISprite), typeof(ButtonOkay), typeof(CloseAndScaleButton));
			var okay = popup.okayBG.GetComponent<CloseAndScaleButton>();
			okay.scaleTarget = okay.destroyTarget = root;
			okay.deactivate = new CloseAndScaleButton.Deactivate { popup = true };
			popup.okay = Go("okay", popup.okayBG, null, typeof(UILabel)).GetComponent<UILabel>();
			popup.speedupButton = Solid("Button Speedup", root, 400f, 150f, typeof(UISprite), typeof(ButtonMachineSpeedup));
			popup.speedupButton.GetComponent<ButtonMachineSpeedup>().closebutton = close;
			popup.upgradeButton = Solid("Button Upgrade Machine", root, 400f, 150f, typeof(UISprite), typeof(ButtonUpgradeMachine));
			popup.earnFreeCashButton = Solid("Button Earn Cash", root, 400f, 150f, typeof(UISprite));
			foreach (GameObject b in new[] { popup.speedupButton, popup.upgradeButton, popup.earnFreeCashButton }) b.SetActive(false);
		}
	}
}
