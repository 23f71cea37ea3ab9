// Player stand-in (the Unity editor's scenes "Achievements" and "AchievementCompleted", the prefab
// Prefabs/AchievementsCell, and the farm's GanjaMan and the HUD's level star that open them): the
// achievements list with a Claim button on each finished stage, and the stage-finished popup.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class AchievementScenes
	{
		public static void Register()
		{
			Scene("AchievementCompleted", () =>
			{
				GameObject root = Go("UI - AchievementCompleted");
				Go("Popup", Go("Panel", root), null, typeof(AchievementsCompleted));
			});
			Scene("Achievements", () =>
			{
				GameObject root = Dialog("UI - Achievements");
				var controller = root.AddComponent<AchievementsController>();
				GameObject claimed = Go("ClaimedReward", root);
				Go("claimedgems", claimed, null, typeof(ClaimedRewards));
				Go("claimedxps", claimed, null, typeof(ClaimedRewards));
				Set(controller, "claimedReward", claimed);
				Set(controller, "grid", Go("Grid", root, null, typeof(UIGrid)).GetComponent<UIGrid>());
			});
			Prefab("Prefabs/AchievementsCell", () =>
			{
				GameObject root = Go("AchievementsCell", null, null, typeof(UIDragScrollView), typeof(AchievementsCell));
				var cell = root.GetComponent<AchievementsCell>();
				// The bar sits in its own panel, which a finished stage hides for the Claim button.
				Set(cell, "progressBar", Go("Progress", Go("ProgressPanel", root), null, typeof(UIProgressBar)).GetComponent<UIProgressBar>());
				GameObject claim = Button("Button Claim", root, cell, "claimRewards");
				claim.SetActive(false);
				Set(cell, "claimBtn", claim);
				return root;
			});
		}

		/// <summary>The farm's GanjaMan (opens Achievements) and the HUD's level star (the next level's rewards).</summary>
		public static void Farm(GameObject farm, GameObject hud)
		{
			GameObject ganjaMan = Solid("GanjaMan", farm, 200f, 400f, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(GanjaManAnimation));
			ganjaMan.GetComponent<GanjaManAnimation>().spriteAnimation = ganjaMan.GetComponent<UISpriteAnimationWithFinish>();
			Solid("Button Star", hud, 40f, 440f, typeof(UISprite), typeof(StarButtonClick));
		}
	}
}
