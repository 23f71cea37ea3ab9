// Buying diamonds through the billing stand-in: unpaid by default, so nothing is given; a
// purchase that the test has set paid grants the pack's diamonds and posts the state.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class PurchaseTests
	{
		[Fact]
		public void UnpaidPurchaseGivesNoDiamonds()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				game.Run("click \"Button BuyDiamonds\"", "wait 0.1");
				Assert.Contains("Button diamond001/quantity = \"50\"", game.Run("show Purchasements"));
				game.Run("click \"Button diamond001\"", "wait 1");
				Assert.Contains("diamond001", IAP.Purchases);
				Assert.Equal(30, game.User.Diamonds);
				Assert.False(GameController.IsPurchasementInProgress);
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void PaidPurchaseGrantsThePacksDiamonds()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				try
				{
					IAP.TestPurchasesSucceed = true;
					game.Run("click \"Button BuyDiamonds\"", "click \"Button diamond002\"", "wait 2");
				}
				finally
				{
					IAP.TestPurchasesSucceed = false;
				}
				Assert.Equal(30 + 130, game.User.Diamonds);
				Assert.Equal("paying", PlayerPrefs.GetString("spendingBehaviour"));
				Assert.Equal(160, (int)game.ServerState["gameUser"]["diamonds"]);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
