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
				// The level-up popup (another job's screen) stands in as a bare dialog when absent.
				Engine.Prefabs.TryAdd(GFUtil.LEVEL_UP_PREFAB, () => new GameObject("LevelUpPrefab"));
				Assert.True(TutorialController.isTutorialActive);
				Assert.Equal(1, State);
				first.Run("click \"TutorialStep1(Clone)/Button Close\"", "wait 15", "click \"HarvestingTutorial/Button Close\"");
				Assert.Contains("harvest by dragging", first.Run("show tutorialDescription"));
				first.Run("click Tiles_1/TileHolder_1", "drag AxeHarvest " + Field);
				Assert.Equal(90, StashManager.getInstance().getItemCount("weed"));
				Assert.Equal(3, State);

				first.Run("wait 15", "click \"SeedingTutorial/Button Close\"");
				Assert.Equal(4, State);
				// The store (another job's screen) hands over the weed seed as its button's drag does.
				GameController.TilePlacing.Current.spriteName = "tile_plant_weed";
				GameController.TilePlacing.Current.harvestItemName = "weed";
				GameController.TilePlacing.Current.harvestItemVal = 10;
				GameController.TilePlacing.Current.cashCost = 10;
				GameController.TilePlacing.Current.numberOfSprites = 5;
				GameController.TilePlacing.Current.MinutesToComplete = 1;
				GameController.TilePlacing.Current.dragging = true;
				GameController.SetDraggableSprite(true);
				long coins = first.User.Coins;
				first.Run("drag " + Field);
				Assert.Equal(coins - 90, first.User.Coins);
				Assert.Equal(5, State);

				// The customer walks in; the tutorial's customer popup opens the offer.
				Assert.Contains("Another visitor", first.Run("wait 6", "show tutorialDescription"));
				first.Run("click \"Sprite CustomerA\"");
				Assert.NotNull(GameObject.Find("TutorialCustomer(Clone)"));
				first.Run("click \"TutorialCustomer(Clone)/Button Close\"");
				// The offer screen (another job's) confirms through the tutorial's own callback.
				TutorialController.GetTutorialController().CustomerActionDone();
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
