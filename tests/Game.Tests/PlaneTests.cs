// Plane orders: repair through ClearConfirm, an order delivered from the barn, the flight, the reward collected.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class PlaneTests
	{
		[Fact]
		public void DeliverAnOrderAndCollectItsReward()
		{
			// A user saved at level 5 (the level-up popup is another job's screen).
			using (TestGame game = TestGame.SavedAt(5))
			{
				game.Run("click Plane", "click \"Button Confirm\"");
				Assert.Equal(1500 - 1000, game.User.Coins);
				// The repair's 5 minutes pass; the next click finds it done and makes the orders.
				game.Run("wait 301", "click Plane");
				Assert.Equal(3, game.User.planeState);

				PlaneOrderModel order = PlaneOrderManager.getInstance().GetPlaneOrderList()[0];
				foreach (PlaneItemModel item in order.products) GameController.AddData(item.itemName, item.quantityRequired);
				int coins = order.coinsEarn, exp = order.expEarn;
				long coinsBefore = game.User.Coins, xpBefore = game.User.Xp;
				string shown = game.Run("click Plane", "click Notes/0", "show PlaneOrdersPrefab(Clone)", "click \"Button Plane\"");
				Assert.Contains("item_earnedCoins = \"" + coins + "\"", shown);
				Assert.All(order.products, p => Assert.Equal(0, StashManager.getInstance().getItemCount(p.itemName)));
				Assert.Equal(coinsBefore, game.User.Coins);
				// The delivered note gets a new order; the reward waits for the plane to come back (22 s).
				Assert.NotEqual(coins + "/" + exp, order.coinsEarn + "/" + order.expEarn);
				game.Run("wait 23", "click PlaneReward");
				Assert.Equal(coinsBefore + coins, game.User.Coins);
				Assert.Equal(xpBefore + exp, game.User.Xp);
				Assert.False(GameObject.Find("PlaneReward") != null);
			}
		}
	}
}
