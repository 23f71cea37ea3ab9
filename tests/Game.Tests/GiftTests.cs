// The timed gifts: the support-us box gives its diamonds once.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class GiftTests
	{
		[Fact]
		public void SupportUsGiftLandsOnce()
		{
			using (TestGame game = TestGame.Start())
			{
				game.Run("click OnGridBox", "click \"Button Reward\"", "wait 5");
				Assert.Equal(30 + 10, game.User.Diamonds);
				// The box is gone from the farm, and the reward cannot be taken again.
				Assert.Null(GameObject.Find("OnGridBox"));
				Application.LoadLevelAdditive("SupportUs");
				game.Run("wait 1");
				Assert.Null(GameObject.Find("Button Reward"));
				Object.FindObjectOfType<SupportUsView>().AssignReward();
				Assert.Equal(40, game.User.Diamonds);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
