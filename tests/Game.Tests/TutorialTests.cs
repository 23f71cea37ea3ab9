// The tutorial: a new user's harvesting, seeding and customer steps to its end, saved as tutorialState.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class TutorialTests
	{
		static readonly string Field = string.Join(" ", Enumerable.Range(1, 9).Select(i => "Tiles_1/TileHolder_" + i));

		static int State { get { return TutorialController.GetTutorialController().GetCurrentState(); } }

		[Fact]
		public void NewUserIsLedThroughTheStagesToTheEnd()
		{
			TestGame first = TestGame.Start();
			try
			{
				Assert.True(TutorialController.isTutorialActive);
				Assert.Equal(1, State);
				first.Run("click \"TutorialStep1(Clone)/Button Close\"", "wait 15", "click \"HarvestingTutorial/Button Close\"");
				Assert.Contains("harvest by dragging", first.Run("show tutorialDescription"));
				first.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest " + Field);
				Assert.Equal(90, StashManager.getInstance().getItemCount("weed"));
				Assert.Equal(3, State);

				first.Run("wait 15", "click \"SeedingTutorial/Button Close\"");
				Assert.Equal(4, State);
				// The harvest crossed level 2: its popup is closed; an empty tile opens the store, whose weed is dragged over the field.
				long coins = first.User.Coins;
				first.Run("click \"LevelUpPrefab(Clone)/Button Close\"", "click Tiles_1/TileHolder_1", "wait 1", "drag \"Store Weed\" " + Field);
				Assert.Equal(coins - 90, first.User.Coins);
				Assert.Equal(5, State);

				// The customer walks in; the tutorial's customer popup opens the offer.
				Assert.Contains("Another visitor", first.Run("wait 6", "show tutorialDescription"));
				// The customers' own timer (5 to 35 s) puts up the offer that the tutorial's walking customer sells to.
				Assert.True(first.Host.RunUntil(() => GameController.GlobalCustomerData.offerActiveA, 60f));
				first.Run("click \"Sprite CustomerA\"");
				Assert.NotNull(GameObject.Find("TutorialCustomer(Clone)"));
				first.Run("click \"TutorialCustomer(Clone)/Button Close\"");
				first.Run("wait 1", "click \"Button Sell\"", "wait 3");
				Assert.False(TutorialController.isTutorialActive);
				first.Run("wait 16", "quit");
				Assert.Equal(5, (int)first.ServerState["gameUser"]["tutorialState"]);
				Assert.Empty(TestGame.Exceptions);
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					Assert.False(TutorialController.isTutorialActive);
					Assert.Null(GameObject.Find("TutorialStep1(Clone)"));
				}
			}
			finally
			{
				first.Dispose();
			}
		}
	}
}
