// Roadside customers: an offer sold from the barn through the CustomerBuy popup, paid twice during
// the double-coins event.
using UnityEngine;
using Xunit;
using C = GameController.GlobalCustomerData;

namespace Game.Tests
{
	[Collection("Game")]
	public class CustomerTests
	{
		[Fact]
		public void SellOneOffer()
		{
			using (TestGame game = TestGame.Start())
			{
				GlobalNotifier.Notify(GlobalNotifier.NotificationId.TutorialComplete);
				// The tutorial-complete notice goes out first; the host is then stepped until
				// customer A is waiting, and the test fails if that takes more than the 120 limit.
				Assert.True(game.Host.RunUntil(() => C.customerStateA == C.CustomerState.waiting, 120f));
				string item = OffersManager.GetItemName(C.currentOfferA);
				int quantity = C.quantityCustomerA;
				// Two more than the offer asks for, so the sale leaves exactly the 2 that the barn
				// check below expects; for a quantity of 5, 7 are added and 5 taken.
				GameController.AddData(item, quantity + 2);
				long coins = game.User.Coins, xp = game.User.Xp;

				string shown = game.Run("click \"Sprite CustomerA\"", "wait 0.1", "show \"UI - CustomerBuy\"");
				Assert.Contains("labelOfferWhat = \"" + quantity + " for\"", shown);
				// Read after the popup opens, from the label data it fills.
				int price = GameController.GlobalLabels.CustomerPopup.priceoffer;
				game.Run("click \"Button Sell\"", "wait 3");

				// When the offer's experience passes level 1's goal, level 2 adds its 300 coins.
				Assert.Equal(coins + price + 300 * (game.User.Level - 1), game.User.Coins);
				// A level-up can restart the experience count, so reaching level 2 also counts as
				// gaining experience.
				Assert.True(game.User.Xp > xp || game.User.Level == 2);
				Assert.Equal(2, StashManager.getInstance().getItemCount(item));
				Assert.Null(GameObject.Find("UI - CustomerBuy"));
				// A finished sale sends customer A on to leaving rather than back to waiting.
				Assert.Equal(C.CustomerState.leaving, C.customerStateA);
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void SaleDuringDoubleCoinsEventPaysTwice()
		{
			using (TestGame game = TestGame.Start())
			{
				// EventManager's schedule after a plane event, once the next event's time has come:
				// the offer event goes live.
				PlayerPrefs.SetString("liveEventName", EventManager.Events.PlaneDoubleCoins.ToString());
				// One second in the past, so the next event is already due when the active event
				// is asked for.
				PlayerPrefs.SetString("eventComingTime", GFUtil.GetServerTime().AddSeconds(-1).Ticks.ToString());
				PlayerPrefs.SetInt("IsEventExpiryReset", 0);
				Assert.Equal(EventManager.Events.OfferDoubleCoins.ToString(), GFUtil.GetActiveEventName());
				GlobalNotifier.Notify(GlobalNotifier.NotificationId.TutorialComplete);
				Assert.True(game.Host.RunUntil(() => C.customerStateA == C.CustomerState.waiting, 120f));
				// Exactly the asked quantity, so nothing is left over.
				GameController.AddData(OffersManager.GetItemName(C.currentOfferA), C.quantityCustomerA);
				long coins = game.User.Coins;
				game.Run("click \"Sprite CustomerA\"");
				int price = GameController.GlobalLabels.CustomerPopup.priceoffer;
				game.Run("click \"Button Sell\"", "wait 3");
				// The event doubles only the offer price: a price of 20 at level 1 gives coins +
				// 40.
				Assert.Equal(coins + 2 * price + 300 * (game.User.Level - 1), game.User.Coins);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
