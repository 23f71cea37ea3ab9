// A tree from the store grows and is harvested into the barn until it dies, is put on help,
// helped by a friend, and removed for shovels (one paid in diamonds); its state comes back after a restart.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class TreeTests
	{
		static TreeController Tree() { return StoreObjectTests.Only("StoreTrees").GetComponent<TreeController>(); }

		[Fact]
		public void HarvestATree()
		{
			using (TestGame game = TestGame.SavedAt(2))
			{
				game.Run(StoreObjectTests.Buy("Trees", "Apple Tree", "Spot 3").Split('|'));
				string tree = Tree().name;
				// An apple tree ripens every 3 minutes and gives 3, 3 and 3 apples; then it dies.
				for (int harvest = 1; harvest <= 3; harvest++)
				{
					game.Run("wait 181", "click " + tree, "wait 1", "drag TreeHarvest " + tree, "wait 1");
					Assert.Equal(3 * harvest, StashManager.getInstance().getItemCount("apple"));
					// The save holds the next stage (Second is 1), so a restart cannot harvest this one again.
					game.Run("wait 16");
					Assert.Equal(harvest, (int)game.ServerState["trees"][0]["treeState"]);
				}
				Assert.Contains("[tree_apple_dead]", game.Run("show StoreTrees"));
				game.Run("click " + tree, "wait 1", "click \"Button TreeHelp\"", "wait 16", "quit");
				game.Host.Dispose();
				Assert.Empty(TestGame.Exceptions);

				using (TestGame again = TestGame.Restart(game))
				{
					Assert.True(Tree().IsPutOnHelp());
					Assert.Equal(tree, Tree().name);
					// A friend helps the tree; the next save's reply names it, and a click revives it for one more crop of 2.
					TreeCloudController.Instance.CompleteFriendOrder("friend-1", again.UserId, "Friend", int.Parse(tree.Substring("TreePrefab".Length)));
					// (The clock of a new start is the server's again, behind the first run's waits: the wait catches up.)
					again.Run("wait 600", "click " + tree, "wait 181", "click " + tree, "wait 1", "drag TreeHarvest " + tree, "wait 1");
					Assert.Equal(11, StashManager.getInstance().getItemCount("apple"));

					// The tree is dead for good: removing it takes 2 shovels (deeds), here the one held and one paid in diamonds.
					GameController.AddData("deeds", 1);
					long diamonds = again.User.Diamonds;
					again.Run("click " + tree, "wait 1", "click \"Button TreeRemove\"", "wait 1", "click \"MachineMissingItemsDialog(Clone)/Button Diamonds\"", "wait 5");
					Assert.Equal(0, GameObject.Find("StoreTrees").transform.childCount);
					Assert.Equal(0, StashManager.getInstance().getItemCount("deeds"));
					Assert.Equal(diamonds - DiamondsManager.GetDiamondsAgainstDeeds(1), again.User.Diamonds);
					again.Run("wait 16");
					Assert.Empty(again.ServerState["trees"].AsArray());
					Assert.Empty(TestGame.Exceptions);
				}
			}
		}
	}
}
