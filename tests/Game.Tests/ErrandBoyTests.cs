// The errand boy: he arrives, searches for a chosen item, one offer is bought, and the item he
// brings is collected into the barn; then he sleeps until his rest is over.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class ErrandBoyTests
	{
		[Fact]
		public void SearchChooseAndCollectIntoTheBarn()
		{
			// He works from level 11 (ErrandBoyController.OnClick): a farm saved at that level.
			using (TestGame game = TestGame.SavedAt(11))
			{
				game.Run("click ErrandBoy", "click \"Button GiveMeTry\"", "wait 2", "click \"Items/ErrandBoyItem(Clone)\"", "click \"Button Search\"");
				Assert.Equal(ErrandBoyManager.ErrandBoyState.searchItem, ErrandBoyManager.getInstance().GetErrandBoyState());
				// He leaves, comes back with three offers; the first is bought for its price in coins.
				game.Run("wait 30", "click ErrandBoy", "wait 2");
				int price = int.Parse(GameObject.Find("itemPrice1").GetComponent<UILabel>().text);
				long coins = game.User.Coins;
				game.Run("click \"Button Item1\"");
				Assert.Equal(coins - price, game.User.Coins);
				var board = GameObject.Find("ErrandBoyBuyItem").GetComponent<ErrandBoyBuyItem>();
				string item = board.selectedItemName;
				int had = StashManager.getInstance().getItemCount(item);
				// After his trip the item waits on the board until it is collected into the barn.
				game.Run("wait 30", "click ErrandBoyBuyItem");
				Assert.Equal(had + board.selectedItemQuantity, StashManager.getInstance().getItemCount(item));
				Assert.Equal(ErrandBoyManager.ErrandBoyState.sleeping, ErrandBoyManager.getInstance().GetErrandBoyState());
				// He rests two hours: a click shows him sleeping, with the time left.
				Assert.Contains("remainingTime = \"", game.Run("click ErrandBoy", "show \"ErrandBoySleepingPrefab(Clone)\""));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
