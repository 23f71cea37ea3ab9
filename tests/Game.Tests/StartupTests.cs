// The start: splash, intro or loading screen, GameScreen for a new user; the autosave; a second start.
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class StartupTests
	{
		[Fact]
		public void NewUserFarmIsLoadedFromAppstart()
		{
			using (TestGame game = TestGame.Start())
			{
				Assert.Equal("GameScreen", Application.loadedLevelName);
				Assert.Empty(TestGame.Exceptions);
				// A new user came through the intro, which records that the next start skips it.
				Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialSkip"));
				// A new user gets UserModel's defaults for the empty state that appstart answers.
				Assert.Equal(1, game.User.Level);
				Assert.Equal(1500, game.User.Coins);
				Assert.Equal(30, game.User.Diamonds);
				Assert.NotNull(game.ServerState);

				string shown = game.Run("show");
				Assert.Contains("Label Cash = \"" + MathUtil.GetDisplayableAmount("1500") + "\"", shown);
				Assert.Contains("Label Diamonds = \"" + MathUtil.GetDisplayableAmount("30") + "\"", shown);
				Assert.Contains("Label Level = \"1\"", shown);
				Assert.Contains("Label Experience = \"" + game.User.Xp + "/" + game.User.GoalXp + "\"", shown);
			}
		}

		[Fact]
		public void AutosavePostsToTheServerEvery15Seconds()
		{
			using (TestGame game = TestGame.Start())
			{
				GameController.AddData("cash", 250);
				game.Run("wait 16");
				JsonObject user = game.ServerState["gameUser"].AsObject();
				Assert.Equal(1750, long.Parse(user["cash"].ToString()));
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void SecondStartWithTheSameFolderLoadsTheSavedFarm()
		{
			TestGame first = TestGame.Start();
			try
			{
				string userId = first.UserId;
				GameController.AddData("cash", 250);
				GameController.AddData("diamonds", 5);
				first.Run("wait 16", "quit");
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					Assert.Equal(userId, second.UserId);
					Assert.Equal(1750, second.User.Coins);
					Assert.Equal(35, second.User.Diamonds);
					Assert.Empty(TestGame.Exceptions);
				}
			}
			finally
			{
				first.Dispose();
			}
		}
	}
}
