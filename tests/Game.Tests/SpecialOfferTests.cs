// The special offer: counted over sessions, it shows on the farm's banner on the third session
// of a non-paying user (SpecialOfferMeta), and its popup buys through the billing stand-in.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class SpecialOfferTests
	{
		[Fact]
		public void OfferShowsOnTheThirdSession()
		{
			TestGame first = TestGame.Start();
			try
			{
				first.Run("quit");
				first.Host.Dispose();
				using (TestGame second = TestGame.Restart(first))
				{
					Assert.Null(GameObject.Find("SpecialOfferBanner/container"));
					second.Run("quit");
				}
				using (TestGame game = TestGame.Restart(first))
				{
					Assert.Contains("container/discount = \"40%\"", game.Run("show SpecialOfferBanner"));
					Assert.Contains("SpecialOffer/discountPercent = \"-40%\"", game.Run("click \"Button SpecialOffer\"", "wait 2", "show SpecialOfferPopup"));
					game.Run("click \"Button Buy\"", "wait 1");
					Assert.Contains("discount0" + SpecialOfferManager.getInstance().getUserModel().BundleId + "_40", IAP.Purchases);
					Assert.Equal(30, game.User.Diamonds);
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
