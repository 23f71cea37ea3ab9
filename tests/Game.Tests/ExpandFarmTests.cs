// Expand the farm: a locked field unlocked for its price through ClearConfirm, planted, and still
// unlocked after a restart; a field above the player's level refused.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class ExpandFarmTests
	{
		static bool Unlocked(string field)
		{
			return ServerGameManager.getInstance().getRelevantField("GanjaFarm_FieldUnlocked_" + field)?.Unlocked == 1;
		}

		[Fact]
		public void UnlockAField()
		{
			// A level 3 user past the tutorial, which locks the other fields' tiles until it ends.
			using (TestGame first = TestGame.SavedAt(3))
			{
				// Tiles_3 opens at level 7 (fields.xml): only a message, nothing paid.
				string shown = first.Run("click \"Lock Tiles_3\"", "show \"UI - HUD\"");
				Assert.Contains("7.", shown);
				Assert.Equal(1500, first.User.Coins);
				Assert.False(Unlocked("Tiles_3"));

				// Tiles_2 (level 3, 300 coins): ClearConfirm, then its buy button.
				shown = first.Run("click \"Lock Tiles_2\"", "wait 0.1", "show \"UI - ClearConfirm\"");
				Assert.Contains("300", shown);
				first.Run("click \"Button Confirm\"", "wait 1");
				Assert.Equal(1200, first.User.Coins);
				Assert.True(Unlocked("Tiles_2"));

				// Its tiles take a seed from the store.
				first.Run("click Tiles_2/TileHolder_1", "wait 1", "drag \"Store Weed\" Tiles_2/TileHolder_1", "wait 16", "quit");
				Assert.Equal(1190, first.User.Coins);
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					Assert.True(Unlocked("Tiles_2"));
					Assert.True(GameObject.Find("Farm/Tiles/Tiles_2").activeInHierarchy);
					Assert.Equal("tile_plant_weed", ServerGameManager.getInstance().getRelevantTile("GanjaFarm_TileData_Tiles_2_TileHolder_1_").spriteName);
					Assert.Empty(TestGame.Exceptions);
				}
			}
		}

		[Fact]
		public void GrassPatchClearedWithADeedBoughtForDiamonds()
		{
			using (TestGame game = TestGame.Start())
			{
				// Clear_Grass1 (level 1, 50 coins) opens without the patch, which covers Clear_Grass2.
				game.Run("click \"Lock Clear_Grass1\"", "click \"ExpandFarmPrefab(Clone)/Button Tick\"", "wait 1");
				Assert.True(Unlocked("Clear_Grass1"));
				Assert.NotNull(GameObject.Find("GrassPatch"));
				// Clear_Grass2: level 5, 800 coins and 1 deed (fields.xml); the patch refuses below it.
				string shown = game.Run("click GrassPatch", "show \"UI - HUD\"");
				Assert.Contains("level 5!", shown);
				game.User.Level = 5;
				game.Run("click GrassPatch", "click \"Deeds/Button Buy\"", "click \"Button Tick\"", "wait 1");
				Assert.Equal(650, game.User.Coins);
				Assert.Equal(30 - DiamondsManager.GetDiamondsAgainstDeeds(1), game.User.Diamonds);
				Assert.Equal(0, StashManager.getInstance().getItemCount("deeds"));
				Assert.True(Unlocked("Clear_Grass2"));
				Assert.Null(GameObject.Find("GrassPatch"));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
