// Levelling up and achievements: the level-up popup with its rewards, and a finished stage claimed.
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class AchievementTests
	{
		[Fact]
		public void LevelUpFromExperience()
		{
			using (TestGame game = TestGame.Start())
			{
				long coins = game.User.Coins, diamonds = game.User.Diamonds;
				// Adds exactly the XP still missing for the next level plus 3, so a single
				// level-up should leave Xp at 3 against level 2's goal.
				GameController.AddData("exp", game.User.GoalXp - game.User.Xp + 3);
				string shown = game.Run("wait 1", "show \"LevelUpPrefab(Clone)\"");
				Assert.Equal(2, game.User.Level);
				Assert.Equal(3, game.User.Xp);
				Assert.Equal(LevelForExpManager.GetExp(2), game.User.GoalXp);
				// Level 2's rewards: 300 coins and 5 diamonds, and its unlocked items shown.
				Assert.Equal(coins + 300, game.User.Coins);
				Assert.Equal(diamonds + 5, game.User.Diamonds);
				Assert.Contains("LevelUpItem(Clone) [icon_skunk]", shown);
				Assert.Contains("currentLevel = \"2\"", shown);
				game.Run("click \"LevelUpPrefab(Clone)/Button Close\"", "wait 1");
				Assert.Null(GameObject.Find("LevelUpPrefab(Clone)"));
				// Any exception recorded during the run fails the test even when every state check
				// above passed.
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void AchievementClaimed()
		{
			using (TestGame game = TestGame.Start())
			{
				GlobalNotifier.Notify(GlobalNotifier.NotificationId.TutorialComplete);
				// What harvesting 50 weed reports (TileController.TryHarvTile).
				AchievementsManager.getInstance().performAchievementAction(achievementId.greenThumbs, 50);
				Assert.Contains("_name = \"GreenThumbs\"", game.Run("wait 1", "show \"UI - AchievementCompleted\""));
				Assert.Contains("ACHIEVEMENT_ID_04", PlayGameServices.UnlockedAchievements);
				long xp = game.User.Xp, diamonds = game.User.Diamonds;

				// Opens the achievements screen from GanjaMan, claims the reward, closes the
				// screen, then waits before the balances and ServerState are read.
				game.Run("click GanjaMan", "wait 1", "click \"Button Claim\"", "wait 4", "click \"UI - Achievements/Button Close\"", "wait 16");
				Assert.Equal(diamonds + 1, game.User.Diamonds);
				Assert.Equal(xp + 10, game.User.Xp);
				// Claiming moves achievement 3 on to its next stage instead of closing it:
				// currentStage becomes 2 and isCompleted stays 0.
				var saved = game.ServerState["achievements"].AsArray().Single(a => (int)a["metaModelId"] == 3);
				Assert.Equal(2, (int)saved["currentStage"]);
				Assert.Equal(0, (int)saved["isCompleted"]);
				Assert.Null(GameObject.Find("UI - Achievements"));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
