// Player stand-in (the Unity editor's prefabs LevelUp/LevelUpPrefab, LevelUp/UserStatsPrefab and the
// reward cell LevelUp/LevelUpItem): the level-up popup with the level's rewards, its name bubble
// (tag LevelUpDescription) and share button, and the statistics popup with the next level's rewards.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class LevelUpPrefabs
	{
		public static void Register()
		{
			Prefab("LevelUp/LevelUpItem", () =>
			{
				GameObject root = Go("LevelUpItem", null, null, typeof(BoxCollider), typeof(LevelUpItem), typeof(PressMessage));
				root.GetComponent<LevelUpItem>().itemImage = root.AddComponent<UISprite>();
				return root;
			});
			Prefab(GFUtil.LEVEL_UP_PREFAB, () => Popup("LevelUpPrefab", false));
			Prefab(GFUtil.USER_STATS_PREFAB, () =>
			{
				GameObject root = Popup("UserStatsPrefab", true);
				var view = root.AddComponent<UserStatsView>();
				// The level tab lists the next level's items; the statistics tab has the counts.
				view.levelTab = Go("LevelTab", root);
				root.transform.Find("Items").parent = view.levelTab.transform;
				view.statsTab = Go("StatsTab", root);
				foreach (string label in new[] { "planeCount", "visitCount", "rssCount", "followerCount" })
					Set(view, label, Go(label, view.statsTab, null, typeof(UILabel)).GetComponent<UILabel>());
				view.levelSprite = Button("Button Level", root, view, "LevelItemOnClick").GetComponent<UISprite>();
				view.statsSprite = Button("Button Stats", root, view, "UserStatsOnClick").GetComponent<UISprite>();
				return root;
			});
		}

		static GameObject Popup(string name, bool isUserStats)
		{
			GameObject root = Dialog(name);
			var view = root.AddComponent<LevelUpView>();
			Set(view, "levelUpItemPrefab", Resources.Load("LevelUp/LevelUpItem") as GameObject);
			Set(view, "levelUpItemParent", Go("Items", root).transform);
			Set(view, "isUserStats", isUserStats);
			GameObject description = Go("LevelUpDescription", root, "LevelUpDescription", typeof(LevelUpDescription));
			description.GetComponent<LevelUpDescription>().descriptionLabel = Go("Label Description", description, null, typeof(UILabel)).GetComponent<UILabel>();
			if (!isUserStats) Button("Button Share", root, root.AddComponent<FacebookShareLevelUp>(), "ShareButtonClicked");
			return root;
		}
	}

	/// <summary>Stand-in for NGUI's UIEventTrigger on a level-up item: a press shows its name bubble (MouseDown), the release hides it (MouseUp).</summary>
	public class PressMessage : MonoBehaviour
	{
		void OnPress(bool pressed)
		{
			SendMessage(pressed ? "MouseDown" : "MouseUp");
		}
	}
}
