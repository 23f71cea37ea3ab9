// The start: splash, intro or loading screen, GameScreen for a new user; the autosave; a second start.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Player;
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

		[Fact]
		public void NoServerShowsTheRetryPopupAndTryAgainLoadsTheFarm()
		{
			string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			GameServer.Server server = GameServer.Server.Start(Path.Combine(folder, "server"));
			string url = server.Url;
			server.Dispose();
			using (Host host = Host.Start(folder, url, false))
			{
				host.RunUntil(() => GameObject.Find("InternetConnectionPrefab(Clone)") != null, 180f);
				Assert.NotNull(GameObject.Find("DialogCamera/InternetConnectionPrefab(Clone)"));
				Assert.Empty(TestGame.Exceptions);

				// The server is up again (here at another address): Try Again fetches the farm.
				using (server = GameServer.Server.Start(Path.Combine(folder, "server")))
				{
					ServerConstants.GAME_SERVER_URL = server.Url;
					host.Run("click \"Button TryAgain\"");
					Assert.True(host.RunUntil(() => host.GameReady, 60f));
					Assert.Empty(TestGame.Exceptions);
				}
			}
			Directory.Delete(folder, true);
		}
	}
}
