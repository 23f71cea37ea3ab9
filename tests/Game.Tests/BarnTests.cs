// The barn: its inventory, and a storage upgrade paid with the parts in the barn; a harvest past its limit is refused.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class BarnTests
	{
		[Fact]
		public void UpgradeWithTheParts()
		{
			// Not in a using block: first must outlive its disposed host so TestGame.Restart can
			// be built from it, and the finally disposes it.
			TestGame first = TestGame.Start();
			try
			{
				// A new farm's stash is built: level 1 of Storage.xml.
				foreach (string part in new[] { "bolt", "plank", "tape" }) GameController.AddData(part, 2);
				GameController.AddData("weed", 20);

				string shown = first.Run("click Barn", "wait 1", "show \"UI - Inventory\"");
				Assert.Contains("Item weed/Count = \"20\"", shown);
				// 26 is 2 each of the three parts plus 20 weed, counted against the level-1 limit
				// of 250.
				Assert.Contains("barnLimitText = \"My Stash : 26/250\"", shown);

				first.Run("click \"Button Upgrade Storage\"", "click \"Button Upgrade\"", "wait 16");
				Assert.Equal(400, BarnData.storageLimit);
				// The upgrade consumes every bolt, plank and tape that was added, so their sum
				// drops to 0.
				Assert.Equal(0, StashManager.getInstance().getItemCount("bolt") + StashManager.getInstance().getItemCount("plank") + StashManager.getInstance().getItemCount("tape"));
				Assert.Equal(2, (int)first.ServerState["gameUser"]["stashState"]);
				Assert.Empty(TestGame.Exceptions);
				// Quitting and disposing the host before Restart lets the second check show that
				// the limit of 400 survives a restart.
				first.Run("quit");
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					Assert.Equal(400, BarnData.storageLimit);
				}
			}
			finally
			{
				first.Dispose();
			}
		}

		[Fact]
		public void HarvestPastTheLimitShowsTheStoragePopup()
		{
			using (TestGame game = TestGame.Start())
			{
				// 245 weed leaves only 5 free under the 250 limit, so the harvest below overflows
				// and is refused, and the count stays at 245.
				GameController.AddData("weed", 245);
				game.Run("click \"TutorialStep1(Clone)/Button Close\"", "wait 15", "click \"HarvestingTutorial/Button Close\"");
				string shown = game.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest Tiles_1/TileHolder_1", "wait 1", "show \"UI - HUD\"");
				Assert.Contains("Label OnScreenMessage = \"Your stash is full!\"", shown);
				Assert.NotNull(GameObject.Find("UI - StorageUpgrade"));
				Assert.Equal(245, StashManager.getInstance().getItemCount("weed"));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
