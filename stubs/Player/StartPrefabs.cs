// Player stand-in (the Unity editor's prefabs under Resources): the dialogs and objects that the
// start loads with Resources.Load: the tutorial's first popups, the GFUtil popups that the start
// can open (no connection, rate the game) and the mystery box.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class StartPrefabs
	{
		public static void Register()
		{
			Prefab("Tutorial/TutorialStep1", () => Dialog("TutorialStep1", typeof(TutorialCloseAndScale)));
			Prefab("Tutorial/TutorialCustomer", () => Dialog("TutorialCustomer", typeof(TutorialCloseAndScale)));
			Prefab("Tutorial/TutorialCompletePopup", () => Dialog("TutorialCompletePopup"));
			Prefab(GFUtil.INTERNET_CONNECTION_PREFAB, () =>
			{
				GameObject root = Dialog("InternetConnectionPrefab");
				var view = root.AddComponent<InternetConnectionView>();
				Set(view, "closeButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Button("Button TryAgain", root, view, "TryAgainButtonOnClick");
				return root;
			});
			Prefab(GFUtil.RATE_GAME_PREFAB, () =>
			{
				GameObject root = Dialog("RateGamePrefab");
				var view = root.AddComponent<RateGameView>();
				Set(view, "closeButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Button("Button RateNow", root, view, "RateNowButtonOnClick");
				Button("Button Later", root, view, "LaterButtonOnClick");
				return root;
			});
			Prefab("Prefabs/MysteryBox", () =>
			{
				GameObject root = Go("MysteryBox", null, null, typeof(Animation));
				Go("Sprite", root, null, typeof(UISprite), typeof(UISpriteAnimation));
				return root;
			});
		}
	}
}
