// The timed gifts: the support-us box gives its diamonds once; the free ticket its experience.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class GiftTests
	{
		[Fact]
		public void SupportUsAndTicketGiftsLandOnce()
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
				// The ticket gives its experience (the rewarded video after it finds no ad) and hides for hours.
				int xp = game.User.Xp;
				game.Run("click Ticket", "wait 3");
				Assert.Equal(xp + 10, game.User.Xp);
				Assert.Null(GameObject.Find("Ticket"));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
