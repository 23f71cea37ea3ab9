// The roadside shop and the newspaper: two items put on sale, one bought by another user on the
// seller's farm (reached from the newspaper), the coins collected; the newspaper lists the other.
// The farm name that the shop asks for first: its save button takes no click under three letters.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class RoadsideShopTests
	{
		static JsonArray OnSale(TestGame server)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(server.Folder, "server", "shared.json")))["rss"].AsArray();
		}

		[Fact]
		public void PutOnSaleBoughtByAnotherUserCollected()
		{
			using (TestGame seller = TestGame.SavedAt(7))
			{
				GameController.AddData("weed", 20);
				GameController.AddData("spacecake", 4);
				seller.Run("click RSS", "wait 1", "click \"Button NotNow\"", "wait 2", "type \"Input Name\" Ann Seller", "click \"Button SaveName\"");
				seller.Run("click Slots/0", "wait 1", "click RSSSelectionItemCell(Clone)", "click \"Button PutOnSale\"", "wait 1");
				string shown = seller.Run("click Slots/1", "wait 1", "click RSSSelectionItemCell(Clone)", "click \"Button Feature\"", "click \"Button PutOnSale\"", "wait 2", "show Slots");
				Assert.Contains("Slots/0/saleView/itemQuantity = \"20x\"", shown);
				Assert.Contains("Slots/1/saleView/itemImage [icon_spacecake]", shown);
				Assert.Equal(0, StashManager.getInstance().getItemCount("weed"));
				Assert.Equal(0, StashManager.getInstance().getItemCount("spacecake"));
				Assert.Equal(2, OnSale(seller).Count);
				seller.Run("click \"RoadsidePrefab(Clone)/Button Close\"", "wait 16", "quit");

				using (TestGame buyer = TestGame.OnServerOf(seller))
				{
					buyer.User.Level = 7;
					LevelUpManager.getInstance().PopulateInventoryItemsHashtable();
					buyer.Run("click Newspaper", "wait 2", "type \"Input Name\" Bob Buyer", "click \"Button SaveName\"");
					shown = buyer.Run("click Newspaper", "wait 2", "show NewspaperPrefab(Clone)");
					Assert.Contains("Ad1/itemName = \"Space Cake\"", shown);
					Assert.Contains("Ad1/friendName = \"Ann Seller\"", shown);
					// The ad opens the seller's farm and shop; the weed is bought there.
					shown = buyer.Run("click Ad1", "wait 5", "click Slots/0", "wait 2", "show");
					Assert.Contains("FriendDetails/friendname = \"Ann Seller\"", shown);
					Assert.Contains("Slots/0/saleView/itemPrice = \"SOLD\"", shown);
					Assert.Equal(20, StashManager.getInstance().getItemCount("weed"));
					Assert.Equal("Bob Buyer", OnSale(seller).Single(i => (string)i["item_id"] == "weed")["buyer_name"].ToString());
					shown = buyer.Run("click \"RoadsidePrefab(Clone)/Button Close\"", "click \"Button Home\"", "wait 5", "click Newspaper", "wait 2", "show NewspaperPrefab(Clone)");
					Assert.Contains("Ad1/itemName = \"Space Cake\"", shown);
					buyer.Run("quit");
				}

				using (TestGame again = TestGame.OnServerOf(seller, seller))
				{
					// The start tells of the sale (notify_rss_item_sold).
					Assert.True(GFUtil.GetRSSController().rssSold_DoneIcon.enabled);
					shown = again.Run("click RSS", "wait 1", "click \"Button NotNow\"", "wait 2", "show Slots/0");
					Assert.Contains("personNameForSold = \"Bob Buyer\"", shown);
					again.Run("click Slots/0", "wait 2");
					Assert.Equal(1540, again.User.Coins);
					Assert.Equal("spacecake", OnSale(seller).Single()["item_id"].ToString());
				}
			}
		}

		[Fact]
		public void SaveNameRefusedWhileItsColliderIsOff()
		{
			// NamePrefabView turns the button's collider off under three letters: a click there reaches nothing.
			using (TestGame game = TestGame.SavedAt(6))
			{
				string name = game.User.UserName;
				game.Run("click RSS", "wait 1", "click \"Button NotNow\"", "wait 2", "type \"Input Name\" ab", "click \"Button SaveName\"");
				Assert.Equal(name, game.User.UserName);
				game.Run("type \"Input Name\" abc", "click \"Button SaveName\"");
				Assert.Equal("abc", game.User.UserName);
			}
		}
	}
}
