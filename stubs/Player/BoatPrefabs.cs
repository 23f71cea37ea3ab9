// Player stand-in (the Unity editor's boat prefabs under Resources, and the boat and plane on the
// farm): Boat/BoatOrdersPrefab with its twelve crates named "0".."11", Boat/NextBoatOrdersPrefab,
// Boat/CastOffPrefab, RSS/BoatGiftPrefab with its row prefab, and the boat's and plane's moving parts.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class BoatPrefabs
	{
		public static void Register()
		{
			Prefab("Boat/BoatOrdersPrefab", BoatOrders);
			Prefab("Boat/NextBoatOrdersPrefab", () =>
			{
				GameObject root = Dialog("NextBoatOrdersPrefab");
				var view = root.AddComponent<NextBoatOrdersView>();
				for (int i = 1; i <= 3; i++)
				{
					GameObject item = Sender("item" + i, root, view, "OnItemPress");
					Set(view, "itemSprite" + i, item.GetComponent<UISprite>());
				}
				GameObject details = Go("itemDetails", root);
				Set(view, "itemDetails", details);
				Set(view, "selectedItemName", Go("selectedItemName", details, null, typeof(UILabel)).GetComponent<UILabel>());
				details.SetActive(false);
				Button("Button Diamonds", root, view, "OnDiamondButtonClicked");
				return root;
			});
			Prefab("Boat/CastOffPrefab", () =>
			{
				GameObject root = Dialog("CastOffPrefab");
				var castOff = Go("Button CastOff", root, null, typeof(UISprite), typeof(BoxCollider), typeof(CastOffUI)).GetComponent<CastOffUI>();
				castOff.closeButton = root.GetComponentInChildren<CloseAndScaleButton>();
				return root;
			});
			Prefab("RSS/BoatGiftItemPrefab", () => Go("BoatGiftItem", null, null, typeof(BoatGiftItemView)));
			Prefab("RSS/BoatGiftPrefab", () =>
			{
				GameObject root = Dialog("BoatGiftPrefab");
				var view = root.AddComponent<BoatGiftView>();
				Set(view, "closeAndScaleButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Set(view, "boatGiftItemPrefab", Resources.Load("RSS/BoatGiftItemPrefab"));
				Set(view, "boatGiftItemParent", Go("Gifts", root, null, typeof(UIGrid)).transform);
				foreach (string reward in new[] { "rewardedCoins", "rewardedExp" })
				{
					GameObject label = Go(reward, root, null, typeof(UILabel));
					label.SetActive(false);
					Set(view, reward, label.GetComponent<UILabel>());
				}
				Button("Button Claim", root, view, "ClaimPrizes");
				return root;
			});
		}

		static GameObject BoatOrders()
		{
			GameObject root = Dialog("BoatOrdersPrefab");
			var view = root.AddComponent<BoatOrdersView>();
			GameObject crates = Go("Crates", root);
			var slots = new BoatOrdersView.BoatOrderView[12];
			for (int i = 0; i < 12; i++)
			{
				GameObject crate = Sender(i.ToString(), crates, view, "OnClickItemSelection");
				GameObject unlock = Go("unlockLevelObj", crate);
				unlock.SetActive(false);
				slots[i] = new BoatOrdersView.BoatOrderView
				{
					upperCover = Sprite("upperCover", crate), frontCover = Sprite("frontCover", crate), itemImage = Sprite("itemImage", crate),
					boxImage = Sprite("boxImage", crate), exclaiminationMark = Sprite("exclaiminationMark", crate), messageIcon = Sprite("messageIcon", crate),
					requiredQuantity = Go("requiredQuantity", crate, null, typeof(UILabel)).GetComponent<UILabel>(),
					fbImage = Go("fbImage", crate, null, typeof(UITexture)).GetComponent<UITexture>(),
					unlockLevelObj = unlock, unlockedLevel = Go("unlockedLevel", unlock, null, typeof(UILabel)).GetComponent<UILabel>(),
				};
				foreach (UISprite s in new[] { slots[i].upperCover, slots[i].frontCover, slots[i].exclaiminationMark, slots[i].messageIcon }) s.enabled = false;
				slots[i].fbImage.enabled = false;
			}
			Set(view, "boatOrderView", slots);
			GameObject details = Go("selectedItemDetails", root);
			details.SetActive(false);
			Set(view, "selectedItemDetails", details);
			Set(view, "fillOrderButton", Button("Button Fill", details, view, "CompleteOfferOnClick"));
			GameObject help = Button("Button Help", details, view, "AskForHelpButtonClicked");
			Set(view, "orderHelpBtnSprite", help.GetComponent<UISprite>());
			Set(view, "orderHelpBtnCollider", help.GetComponent<BoxCollider>());
			GameObject description = Go("ItemDescription", root);
			description.SetActive(false);
			Set(view, "itemDescriptionLabel", Go("itemDescriptionLabel", description, null, typeof(UILabel)).GetComponent<UILabel>());
			GameObject ship = Button("Button Ship", root, view, "ShipButtonOnClick");
			foreach (System.Type t in new[] { typeof(TweenScale), typeof(UIButtonColor), typeof(UIButtonScale) }) ship.AddComponent(t);
			ship.GetComponent<TweenScale>().enabled = false;
			Set(view, "shipCompleteOrderButton", ship.GetComponent<UISprite>());
			return root;
		}

		static UISprite Sprite(string name, GameObject parent) { return Go(name, parent, null, typeof(UISprite)).GetComponent<UISprite>(); }

		/// <summary>GameScreen's boat and plane: the boat's sailing sprite, the plane's flight path and its reward to collect.</summary>
		public static void Dress(GameObject boat, GameObject planeAnimation)
		{
			boat.tag = "BoatController";
			GameObject sailing = Go("BoatSailing", boat, null, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(BoatAnimation));
			var boatAnimation = sailing.GetComponent<BoatAnimation>();
			boatAnimation.spriteAnimation = sailing.GetComponent<UISpriteAnimationWithFinish>();
			boatAnimation.boatSprite = sailing.GetComponent<UISprite>();
			sailing.SetActive(false);
			Set(boat.GetComponent<BoatController>(), "boatAnimation", boatAnimation);

			var plane = planeAnimation.GetComponent<PlaneAnimationNew>();
			Set(plane, "sprite", planeAnimation.GetComponent<UISprite>());
			Set(plane, "spriteAnimation", planeAnimation.GetComponent<UISpriteAnimationWithFinish>());
			Set(plane, "landingPosition", Go("landingPosition", planeAnimation.transform.parent.gameObject).transform);
			var up = new Transform[3];
			var down = new Transform[2];
			for (int i = 0; i < 3; i++) up[i] = Go("flyUp" + i, planeAnimation.transform.parent.gameObject).transform;
			for (int i = 0; i < 2; i++) down[i] = Go("flyDown" + i, planeAnimation.transform.parent.gameObject).transform;
			Set(plane, "flyUpPositions", up);
			Set(plane, "flyDownPositions", down);
			GameObject reward = Sender("PlaneReward", planeAnimation, plane, "RewardAnimationOnClick");
			reward.SetActive(false);
			Set(plane, "rewardAnimation", reward);
		}
	}
}
