// The barn: its inventory, and a storage upgrade paid with the parts in the barn.
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class BarnTests
	{
		[Fact]
		public void UpgradeWithTheParts()
		{
			TestGame first = TestGame.Start();
			try
			{
				// A built stash (level 1 of Storage.xml), as a saved gameUser records it; a new user's is not built yet (0).
				first.User.stashState = 1;
				BarnData.PopulateBarnData();
				foreach (string part in new[] { "bolt", "plank", "tape" }) GameController.AddData(part, 2);
				GameController.AddData("weed", 20);

				string shown = first.Run("click Barn", "wait 1", "show \"UI - Inventory\"");
				Assert.Contains("Item weed/Count = \"20\"", shown);
				Assert.Contains("barnLimitText = \"My Stash : 26/250\"", shown);

				first.Run("click \"Button Upgrade Storage\"", "click \"Button Upgrade\"", "wait 16");
				Assert.Equal(400, BarnData.storageLimit);
				Assert.Equal(0, StashManager.getInstance().getItemCount("bolt") + StashManager.getInstance().getItemCount("plank") + StashManager.getInstance().getItemCount("tape"));
				Assert.Equal(2, (int)first.ServerState["gameUser"]["stashState"]);
				Assert.Empty(TestGame.Exceptions);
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
	}
}
