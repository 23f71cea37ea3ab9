// Player stand-in (the Unity editor's gift objects): the farm's support-us gift box (GameScreen)
// and scene SupportUs, whose reward button gives the one-time diamonds.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class GiftPrefabs
	{
		public static void Register()
		{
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
		}
	}
}
