// Player stand-in (the Unity editor's scene "ClearConfirm"): the confirm dialog for unlocking a
// field or repairing a machine, plane or boat (BuyMachineController's texts, ClearAreaController's button).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class ClearConfirmScene
	{
		public static void Register()
		{
			Scene("ClearConfirm", () =>
			{
				GameObject root = Dialog("ClearConfirm");
				root.AddComponent<BuyMachineController>();
				GameObject buy = Go("Button Buy", root, null, typeof(UISprite), typeof(BoxCollider), typeof(ClearAreaController));
				buy.GetComponent<ClearAreaController>().closeAndScale = root.GetComponentInChildren<CloseAndScaleButton>();
			});
		}
	}
}
