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
			Scene("SpecialOfferPopup", () =>
			{
				// CrossClick destroys the controller's great-grandparent: the popup's root.
				GameObject root = Go("SpecialOfferPopup");
				GameObject panel = Go("Panel", Go("Anchor", root));
				GameObject popup = Go("SpecialOffer", panel, null, typeof(SpecialOfferPopupController));
				var controller = popup.GetComponent<SpecialOfferPopupController>();
				Button("Button Buy", popup, controller, "Purchaseitem");
				Button("Button Cross", popup, controller, "CrossClick");
			});
		}

		/// <summary>The special offer's banner on the farm, hidden until an offer shows; GameScreen calls it.</summary>
		public static void Banner(GameObject hud)
		{
			GameObject banner = Go("SpecialOfferBanner", hud, null, typeof(SpecialOfferBanner));
			GameObject container = Go("container", banner);
			Set(banner.GetComponent<SpecialOfferBanner>(), "container", container);
			Set(banner.GetComponent<SpecialOfferBanner>(), "discount", Go("discount", container, null, typeof(UILabel)).GetComponent<UILabel>());
			Set(banner.GetComponent<SpecialOfferBanner>(), "timer", Go("timer", container, null, typeof(UILabel)).GetComponent<UILabel>());
			Button("Button SpecialOffer", container, banner.GetComponent<SpecialOfferBanner>(), "openPopup");
			container.SetActive(false);
		}
	}
}
