// The wheel of fortune: the day's free spin pays the prize it stops on; another spin that day
// costs diamonds. Two decorations won in a row are both kept.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class WheelTests
	{
		[Fact]
		public void FreeSpinRewardLandsInTheGameState()
		{
			using (TestGame game = TestGame.Start())
			{
				game.Run("click \"Button Wheel\"", "wait 2");
				Assert.Equal(12, WheelManager.getInstance().wheelList.Count);
				var stash = WheelManager.getInstance().wheelList.Select(w => w.name).Distinct().ToDictionary(n => n, n => StashManager.getInstance().getItemCount(n));
				long coins = game.User.Coins, diamonds = game.User.Diamonds;
				game.Run("click Wheel", "wait 30");
				// The prize is the slot that the wheel stopped under the pointer.
				WheelItemModel won = GameObject.Find("Pointer").GetComponent<WheelItemDetection>().GetSelectedItem().GetComponentInChildren<WheelItemView>().wheelItemModel;
				string today = GFUtil.GetServerTime().ToString("MM/dd/yyyy");
				if (won.itemType == "Star") Assert.Equal(coins + 900, game.User.Coins);
				else if (won.itemType == "Retry") Assert.Equal("", PlayerPrefs.GetString("date"));
				else if (won.itemType == "Decoration") Assert.Contains(ServerGameManager.getInstance().DecorationsMap.GetIList("decorations").Cast<ELMap>(), m => new Decoration(m).Name == won.name);
				else if (won.name == "cash") Assert.Equal(coins + won.quantity, game.User.Coins);
				else if (won.name == "diamonds") Assert.Equal(diamonds + won.quantity, game.User.Diamonds);
				else Assert.Equal(stash[won.name] + won.quantity * (won.itemType == "Crop" ? 10 : 1), StashManager.getInstance().getItemCount(won.name));
				if (PlayerPrefs.GetString("date") != today) return;
				// The free spin is used: another one today costs diamonds.
				diamonds = game.User.Diamonds;
				game.Run("click WheelAnimation", "click \"Button SpinForDiamonds\"");
				Assert.Equal(diamonds - 2, game.User.Diamonds);
				Assert.Equal("", PlayerPrefs.GetString("date"));
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void TwoDecorationsWonInARowAreBothKept()
		{
			using (TestGame game = TestGame.Start())
			{
				game.Run("click \"Button Wheel\"", "wait 2");
				// The free spin, then a spin for diamonds (which fills the wheel anew), each on a wheel of one decoration.
				for (int spin = 1; spin <= 2; spin++)
				{
					if (spin == 2) game.Run("click WheelAnimation", "click \"Button SpinForDiamonds\"");
					foreach (WheelItemView view in Object.FindObjectsOfType<WheelItemView>())
						view.wheelItemModel = new WheelItemModel { name = "Wooden Fence", image = "", itemType = "Decoration" };
					game.Run("click Wheel", "wait 30");
				}
				Assert.Equal(2, ServerGameManager.getInstance().DecorationsMap.GetIList("decorations").Cast<ELMap>().Count(m => new Decoration(m).Name == "Wooden Fence"));
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
