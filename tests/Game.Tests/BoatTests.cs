// Boat orders: repair through ClearConfirm, arrival, crates filled from the barn, ship with medals
// and score, departure, the next orders.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class BoatTests
	{
		[Fact]
		public void FillACrateAndShip()
		{
			// A user saved at level 22 with the coins for the repair (the level-up popup is another job's screen).
			using (TestGame game = TestGame.SavedAt(22, 20000))
			{
				game.Run("click Boat", "click \"Button Confirm\"");
				Assert.Equal(2, PlayerPrefs.GetInt(BoatController.BOAT_UNLOCKING_STATE));
				Assert.Equal(21500 - 14000, game.User.Coins);
				// The 31 hours' repair skipped as the skip container's speed-up does it (another job's screen).
				BoatController.Instance.SetRepairingTime(GFUtil.GetServerTime(), true);
				game.Run("wait 6");
				Assert.Equal(BoatManager.BoatState.Arrived, BoatManager.getInstance().GetBoatState());
				var orders = BoatOrderManager.getInstance().GetBoatOrderList().Cast<BoatOrderModel>().ToList();
				foreach (BoatOrderModel o in orders) GameController.AddData(o.itemName, o.quantityRequired);
				long coins = game.User.Coins;
				int stash = StashManager.getInstance().getItemCount(orders[0].itemName);
				string shown = game.Run("click Boat", "click Crates/0", "show Crates/0", "click \"Button Fill\"", "wait 3");
				Assert.Contains("Crates/0/requiredQuantity = \"" + orders[0].quantityRequired + "\"", shown);
				Assert.Equal(1, orders[0].isCompleted);
				Assert.Equal(coins + orders[0].coinsEarn, game.User.Coins);
				Assert.Equal(stash - orders[0].quantityRequired, StashManager.getInstance().getItemCount(orders[0].itemName));

				// The other crates, then ship: 24 medals and one an hour left of the stay, posted as the score.
				for (int i = 1; i < 12; i++) game.Run("click Crates/" + i, "click \"Button Fill\"");
				game.Run("click \"Button Ship\"", "wait 5");
				Assert.Equal(BoatManager.BoatState.Departed, BoatManager.getInstance().GetBoatState());
				Assert.Contains("\"score\":40", File.ReadAllText(Path.Combine(game.Folder, "server", "shared.json")));
				Assert.NotSame(orders[0], BoatOrderManager.getInstance().GetBoatOrderList()[0]);

				// The next orders are shown until the boat comes back; 5 diamonds bring it now.
				string next = game.Run("click Boat", "show NextBoatOrdersPrefab(Clone)", "click \"Button Diamonds\"", "wait 16");
				Assert.Contains("arrivalTime = \"06:59:", next);
				Assert.Equal(BoatManager.BoatState.Arrived, BoatManager.getInstance().GetBoatState());
				Assert.Equal(2, (int)game.ServerState["boatModel"]["state"]);
				Assert.Equal(BoatOrderManager.getInstance().GetBoatOrderList().Count, game.ServerState["boatOrders"].AsArray().Count);
			}
		}
	}
}
