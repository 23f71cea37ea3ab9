// Buy a decoration, a machine and a tree in the store and place them; move and flip one;
// a purchase short of coins paid in diamonds; all back after a restart.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class StoreObjectTests
	{
		internal static string Buy(string tab, string item, string spot)
		{
			return "click \"Button Store\"|wait 1|click \"Button " + tab + "\"|wait 1|drag \"Store " + item + "\" \"" + spot + "\"|wait 1";
		}

		/// <summary>A long press on the object (held still for a second), as a person starts to move or flip it.</summary>
		static string Hold(string name)
		{
			return "drag " + string.Join(" ", Enumerable.Repeat("\"" + name + "\"", 12));
		}

		internal static Transform Only(string holder) { return GameObject.Find(holder).transform.GetChild(0); }

		[Fact]
		public void BuyAndPlaceOneOfEachKind()
		{
			using (TestGame game = TestGame.SavedAt(6))
			{
				long coins = game.User.Coins, xp = game.User.Xp;
				string buy = Buy("Decorations", "Wooden Fence", "Spot 1") + "|" + Buy("Machines", "Pie Oven", "Spot 2") + "|" + Buy("Trees", "Apple Tree", "Spot 3");
				game.Run(buy.Split('|'));
				Assert.Equal(coins - 20 - 800 - 60, game.User.Coins);
				Assert.True(game.User.Xp > xp);
				Assert.Equal("Wooden Fence", Only("Decorations").GetComponent<DecorationController>().GetDecoration().Name);
				Assert.Equal(1, GameObject.Find("Machines").transform.childCount);
				Assert.Equal(1, GameObject.Find("StoreTrees").transform.childCount);

				// The fence is moved to the fourth spot, then flipped.
				string fence = Only("Decorations").name;
				game.Run(Hold(fence) + " \"Spot 4\"", "wait 1", Hold(fence), "click FlipIcon", "wait 1");
				Decoration moved = Only("Decorations").GetComponent<DecorationController>().GetDecoration();
				Assert.Equal(520, moved.PositionX);
				Assert.True(moved.IsFlip);

				// 5 coins for a 20-coin fence: the 15 missing are offered for GetDiamondsAgainstCoins(15) diamonds.
				GameController.AddData("cash", -(int)(game.User.Coins - 5));
				long diamonds = game.User.Diamonds;
				game.Run(Buy("Decorations", "Wooden Fence", "Spot 1").Split('|'));
				Assert.Equal(1, GameObject.Find("Decorations").transform.childCount);
				Assert.Equal(DiamondsManager.GetDiamondsAgainstCoins(15), GameController.CompleteForDiamonds.cost);
				game.Run("click \"MachineMissingItemsDialog(Clone)/Button Diamonds\"", "wait 1");
				Assert.Equal(0, game.User.Coins);
				Assert.Equal(diamonds - 1, game.User.Diamonds);
				Assert.Equal(2, GameObject.Find("Decorations").transform.childCount);
				Assert.Empty(TestGame.Exceptions);
				game.Run("wait 16", "quit");
				game.Host.Dispose();
				Assert.Equal(2, game.ServerState["decorations"].AsArray().Count);
				Assert.Equal("Pie Oven", game.ServerState["machines"][0]["name"].ToString());
				Assert.Equal("Apple Tree", game.ServerState["trees"][0]["name"].ToString());

				using (TestGame again = TestGame.Restart(game))
				{
					Transform decorations = GameObject.Find("Decorations").transform;
					Assert.Equal(2, decorations.childCount);
					Assert.Contains(Enumerable.Range(0, 2).Select(decorations.GetChild), d => d.localPosition.x == 520f && GFUtil.ConvertRotationValueToBool(d.GetComponent<UISprite>()));
					Assert.Equal(280f, Only("Machines").localPosition.x);
					Assert.Equal(400f, Only("StoreTrees").localPosition.x);
				}
			}
		}
	}
}
