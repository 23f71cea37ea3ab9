// Player stand-in (the Unity editor's gift objects): the farm's support-us gift box, free
// experience ticket and invite button (GameScreen), scene SupportUs, whose reward button gives the one-time diamonds,
// the event board's popup of the double-coins events (LevelUp/EventBoardPrefab), and the mystery
// box's locked popup and reward animation (Prefabs/MysteryBoxPopup, Prefabs/RewardAnim).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class GiftPrefabs
	{
		public static void Register()
		{
			Prefab("Prefabs/MysteryBoxPopup", () => Dialog("MysteryBoxPopup"));
			Prefab("Prefabs/RewardAnim", () => Go("RewardAnim", null, null, typeof(UISprite), typeof(Animation)));
			Prefab("LevelUp/EventBoardPrefab", () =>
			{
				GameObject root = Dialog("EventBoardPrefab");
				root.AddComponent<EventBoardPrefabView>();
				return root;
			});
			Scene("SupportUs", () =>
			{
				GameObject root = Dialog("SupportUs");
				var view = root.AddComponent<SupportUsView>();
				view.closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				Set(view, "rewardButton", Button("Button Reward", root, view, "AssignReward"));
				Set(view, "okButton", Button("Button Ok", root, view.closeAndScaleButton, "Close"));
			});
		}

		/// <summary>The gift box on the farm (OnGridBox); GameScreen calls it.</summary>
		public static void Farm(GameObject farm)
		{
			GameObject gift = Solid("OnGridBox", farm, 100f, 400f, typeof(Animation), typeof(OnGridBox));
			GameObject box = Go("Box", gift, null, typeof(UITexture));
			box.SetActive(false);
			Set(gift.GetComponent<OnGridBox>(), "box", box);
			Set(gift.GetComponent<OnGridBox>(), "anim", gift.GetComponent<Animation>());
			// The ticket shows when its time is up; a click on it gives the experience (xp as set in the scene).
			var tickets = Go("TicketController", farm, null, typeof(TicketController)).GetComponent<TicketController>();
			tickets.xp = 10;
			tickets.ticket = Solid("Ticket", tickets.gameObject, 150f, 450f, typeof(UISprite), typeof(Animation), typeof(ScriptTicketTest));
			Set(tickets.ticket.GetComponent<ScriptTicketTest>(), "anim", tickets.ticket.GetComponent<Animation>());
			var invite = Solid("InviteSocial", farm, 150f, 500f, typeof(UISprite), typeof(InviteSocial)).GetComponent<InviteSocial>();
			invite.texture = new Texture2D(1, 1);
			Set(invite.gameObject.AddComponent<ButtonMessage>(), "target", invite.gameObject);
			invite.GetComponent<ButtonMessage>().functionName = "ApplyClickAction";
		}
	}
}
