// The debug console's actions and the debug panel's server buttons (save to and load from the server).
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class DebugConsoleTests
	{
		[Fact]
		public void SaveAndLoadButtonsSaveToAndLoadFromTheServer()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				// Manual autosave, chosen in the console, shows the debug panel with the server buttons.
				game.Run("key BackQuote", "gui \"select mode\"", "gui VisitFarm", "gui \"Automatic Save/Load  is  Automatic \\n Turn it to Manual \"");
				GameController.AddData("cash", 250);
				game.Run("click \"Button Save\"", "wait 1");
				Assert.Equal(1750, (long)game.ServerState["gameUser"]["cash"]);

				// Load replaces the farm with the server's: an unsaved harvest is dropped, also by the next autosave.
				string weed = game.ServerState["inventories"]?["weed"]?.ToString();
				game.User.Coins = 5;
				game.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest Tiles_1/TileHolder_1", "click \"Button Load\"", "wait 1");
				Assert.Equal(1750, game.User.Coins);
				Assert.Contains("Label Cash = \"1,750\"", game.Run("show \"UI - HUD\""));
				game.Run("wait 16");
				Assert.Equal(weed, game.ServerState["inventories"]?["weed"]?.ToString());
				Assert.True(GameObject.Find("Tiles_1/TileHolder_1").GetComponent<TileController>().readyToHarv);
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void ConsoleRichAddsCoinsAndDiamondsAndResetStartsAgain()
		{
			using (TestGame game = TestGame.Start())
			{
				game.Run("key BackQuote", "gui \"select mode\"", "gui HackGame", "gui \"Rich $$$\"");
				Assert.Equal(1500 + 2000000, game.User.Coins);
				Assert.Equal(30 + 1000, game.User.Diamonds);

				game.Run("gui \"RESET \\n GameData\"");
				Assert.Equal("ResetGameData", Application.loadedLevelName);
				Assert.True(game.Host.RunUntil(() => game.Host.GameReady, 120f));
				Assert.Equal("GameScreen", Application.loadedLevelName);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
