// Plant two crops from the store, wait, harvest them into the barn; a seed refused for too few
// coins; a growing crop finished with diamonds; a crop waited for is ripe after a restart.
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class CropTests
	{
		static TileController Tile(int n) { return UnityEngine.GameObject.Find("Tiles_1/TileHolder_" + n).GetComponent<TileController>(); }

		[Fact]
		public void PlantTwoCropsWaitAndHarvestIntoTheBarn()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				// The tutorial's ripe crops are cleared first: an empty field opens the store.
				for (int t = 1; t <= 3; t++) game.Run("click Tiles_1/TileHolder_" + t, "drag AxeHarvest Tiles_1/TileHolder_" + t);
				Assert.Equal("tile_akker_empty", Tile(3).tileModel.spriteName);
				long coins = game.User.Coins;
				int weed = StashManager.getInstance().getItemCount("weed");

				game.Run("click Tiles_1/TileHolder_1", "wait 1", "drag \"Store Weed\" Tiles_1/TileHolder_1", "wait 1");
				game.Run("click Tiles_1/TileHolder_2", "wait 1", "drag \"Store Grain\" Tiles_1/TileHolder_2", "wait 1");
				Assert.Equal(coins - 10 - 15, game.User.Coins);
				Assert.Equal("tile_plant_grain", Tile(2).tileModel.spriteName);

				// 14 coins do not buy grain (15): the tile stays empty, the coins stay.
				GameController.AddData("cash", -(int)(game.User.Coins - 14));
				game.Run("click Tiles_1/TileHolder_3", "wait 1", "drag \"Store Grain\" Tiles_1/TileHolder_3", "wait 1");
				Assert.Equal(14, game.User.Coins);
				Assert.Equal("tile_akker_empty", Tile(3).tileModel.spriteName);

				// A growing crop clicked offers the speed-up, which costs a diamond per 5 minutes left.
				GameController.AddData("cash", 100);
				game.Run("click Tiles_1/TileHolder_3", "wait 1", "drag \"Store Grain\" Tiles_1/TileHolder_3", "wait 1");
				long diamonds = game.User.Diamonds;
				game.Run("click Tiles_1/TileHolder_3", "click SkipContainer");
				Assert.Equal(diamonds - 1, game.User.Diamonds);
				Assert.True(Tile(3).readyToHarv);
				Assert.Contains("TileHolder_3 [tile_plant_grain_5]", game.Run("show Tiles_1"));

				// After the wait the crops are ripe (weed 1 minute, grain 2).
				game.Run("wait 125");
				for (int t = 1; t <= 3; t++) game.Run("click Tiles_1/TileHolder_" + t, "drag AxeHarvest Tiles_1/TileHolder_" + t);
				Assert.Equal(weed + 10, StashManager.getInstance().getItemCount("weed"));
				Assert.Equal(20, StashManager.getInstance().getItemCount("grain"));
				game.Run("wait 16");
				Assert.Equal("20", game.ServerState["inventories"]["grain"].ToString());
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void GrainWaitedForIsRipeAfterARestart()
		{
			TestGame first = TestGame.SavedAt(1);
			try
			{
				first.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest Tiles_1/TileHolder_1", "click Tiles_1/TileHolder_1", "wait 1");
				first.Run("drag \"Store Grain\" Tiles_1/TileHolder_1", "wait 125", "quit");
				first.Host.Dispose();
				using (TestGame second = TestGame.Restart(first))
				{
					Assert.Contains("TileHolder_1 [tile_plant_grain_5]", second.Run("show Tiles_1"));
					second.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest Tiles_1/TileHolder_1");
					Assert.Equal(10, StashManager.getInstance().getItemCount("grain"));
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
