// Player stand-in (the Unity editor's scenes Purchasements, SpecialOfferPopup and SupportUs): the
// diamond packs' buy buttons, the special offer popup and the support-us gift.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class PurchaseScenes
	{
		public static void Register()
		{
			Scene("Purchasements", () =>
			{
				GameObject root = Dialog("Purchasements");
				for (int i = 1; i <= 6; i++)
				{
					GameObject pack = Go("Button diamond00" + i, root, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonBuyDiamonds));
					pack.GetComponent<ButtonBuyDiamonds>().productId = "diamond00" + i;
				}
			});
		}
	}
}
