// Player stand-in (the Unity editor's scene "ClearConfirm"): the confirm dialog that repairs or
// unlocks what GameController.OpenBuy* chose (ClearAreaController pays and starts the repair).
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
				var clear = Go("Button Buy", root, null, typeof(UISprite), typeof(BoxCollider), typeof(ClearAreaController)).GetComponent<ClearAreaController>();
				clear.closeAndScale = root.GetComponentInChildren<CloseAndScaleButton>();
			});
		}
	}
}
