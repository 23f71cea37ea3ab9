// Friends: the leaderboard lists both users; one visits the other's farm from it (where the home
// menus and gift box are hidden), follows, helps a tree there and comes back home to an unchanged
// farm; the friends list then shows the one followed.
// A crate of a boat put on help is filled by a visitor, and the owner's next save brings it.
// What a visitor buys in a friend's roadside shop is his at home and on the server, once.
// A Facebook login from the friends list lists the NPC once and moves the farm to the account.
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class FriendsTests
	{
		static JsonNode Shared(TestGame server)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(server.Folder, "server", "shared.json")));
		}

		[Fact]
		public void VisitAndComeBack()
		{
			using (TestGame friend = TestGame.Start())
			{
				friend.User.UserName = "Ann Friend";
				GameController.AddData("cash", 250);
				// A tree put on help, saved as TreeController.PutTreeOnHelp saves it.
				var tree = new TreeModel { name = "apple", treeId = 1, isPutOnHelp = 1, positionX = 100, positionY = 200, startTime = GFUtil.getServerTimeInSeconds(), timeToComplete = 3600 };
				ServerGameManager.getInstance().SaveTree(tree, false);
				DeltaManager.sharedDeltaManager().UpdateObject(tree.getMap(), objectType.tree, false);
				// The score that a shipped boat posts (BoatOrdersView).
				LBHandler.Instance.postUserScore(30, friend.UserId, friend.User.UserName, friend.User.Level);
				friend.Run("wait 16", "quit");
				string friendId = friend.UserId;

				using (TestGame me = TestGame.SavedAt(1, 0, friend))
				{
					LBHandler.Instance.postUserScore(10, me.UserId, me.User.UserName, me.User.Level);
					me.User.GoalXp = 1000;
					string shown = me.Run("wait 1", "click \"Button Friends\"", "wait 1", "click \"UI Facebook Friends/Button Close\"", "wait 1",
						"click \"Button Leaderboard\"", "wait 2", "click \"Button World\"", "wait 2", "show globalGrid");
					Assert.Contains("LBCell(Clone)/username = \"Ann Friend\"", shown);
					Assert.Contains("LBCell(Clone)/username = \"Playername\"", shown);

					shown = me.Run("click globalGrid/LBCell(Clone)", "click \"Button VisitFarm\"", "wait 5", "show");
					Assert.Contains("FriendDetails/friendname = \"Ann Friend\"", shown);
					Assert.Contains("Farm/StoreTrees/TreePrefab1", shown);
					Assert.Equal(1750, GameStateManager.Instance().Neighbour.Coins);
					// The home farm's menus and gift box are hidden there.
					string[] home = { "Button Store", "Button BuyDiamonds", "Button Settings", "Button Friends", "Button Leaderboard", "Button Star", "Farm/OnGridBox" };
					Assert.All(home, name => Assert.Null(GameObject.Find(name)));

					me.Run("click \"Button Follow\"", "type \"Input Name\" Bob", "click \"Button SaveName\"", "click TreePrefab1", "wait 2");
					Assert.Equal(me.UserId, Shared(friend)["helped"][friendId]["trees"][0]["friendId"].ToString());

					shown = me.Run("click \"Button Home\"", "wait 5", "show");
					Assert.DoesNotContain("TreePrefab1", shown);
					Assert.DoesNotContain("friendname", shown);
					Assert.All(home, name => Assert.NotNull(GameObject.Find(name)));
					Assert.Equal(1500, me.User.Coins);
					JsonObject mine = JsonNode.Parse(File.ReadAllText(Path.Combine(friend.Folder, "server", "users", me.UserId + ".json"))).AsObject();
					Assert.Null(mine["trees"]);
					Assert.Equal("Bob", me.User.UserName);
					Assert.Equal(friendId, Shared(friend)["social"][me.UserId]["follows"][0]["friendId"].ToString());

					shown = me.Run("click \"Button Friends\"", "wait 2", "show friendgrid");
					Assert.Contains("friendName = \"Ann Friend\"", shown);
					Assert.Contains("Store Weed", me.Run("click \"UI Facebook Friends/Button Close\"", "wait 1", "click \"Button Store\"", "wait 1", "show \"UI - Item Store\""));
				}
			}
		}

		[Fact]
		public void BuyOnAFriendsFarmAndGoHome()
		{
			// The friend's roadside shop sells 90 weed for 180 coins, featured in the newspaper.
			using (TestGame friend = TestGame.SavedAt(7))
			{
				GameController.AddData("weed", 90);
				friend.Run("click RSS", "wait 1", "click \"Button NotNow\"", "wait 2", "type \"Input Name\" Ann Seller", "click \"Button SaveName\"", "click Slots/0", "wait 1",
					"click RSSSelectionItemCell(Clone)", "click \"Button Feature\"", "click \"Button PutOnSale\"", "wait 2", "click \"RoadsidePrefab(Clone)/Button Close\"", "wait 16", "quit");

				using (TestGame me = TestGame.OnServerOf(friend))
				{
					me.User.Level = 7;
					LevelUpManager.getInstance().PopulateInventoryItemsHashtable();
					me.Run("click Newspaper", "wait 2", "type \"Input Name\" Bob Buyer", "click \"Button SaveName\"", "click Newspaper", "wait 2", "click Ad1", "wait 5",
						"click Slots/0", "wait 2", "click \"RoadsidePrefab(Clone)/Button Close\"", "click \"Button Home\"", "wait 16");
					Assert.Equal(1320, me.User.Coins);
					Assert.Equal(90, StashManager.getInstance().getItemCount("weed"));
					JsonObject mine = JsonNode.Parse(File.ReadAllText(Path.Combine(friend.Folder, "server", "users", me.UserId + ".json"))).AsObject();
					Assert.Equal(1320, (int)mine["gameUser"]["cash"]);
					Assert.Equal(90, (int)mine["inventories"]["weed"]);
				}
			}
		}

		[Fact]
		public void HelpABoatCrate()
		{
			// A user at level 22 repairs the boat (as in BoatTests) and asks friends for help on a crate.
			using (TestGame owner = TestGame.SavedAt(22, 20000))
			{
				owner.Run("click Boat", "click \"Button Confirm\"");
				BoatController.Instance.SetRepairingTime(GFUtil.GetServerTime(), true);
				owner.Run("wait 6", "click Boat", "click Crates/0", "click \"Button Help\"");
				LBHandler.Instance.postUserScore(30, owner.UserId, owner.User.UserName, owner.User.Level);
				owner.Run("quit");
				string ownerId = owner.UserId, helperId;

				using (TestGame me = TestGame.SavedAt(1, 0, owner))
				{
					LBHandler.Instance.postUserScore(10, me.UserId, me.User.UserName, me.User.Level);
					me.User.GoalXp = 1000;
					me.Run("wait 1", "click \"Button Friends\"", "wait 1", "click \"UI Facebook Friends/Button Close\"", "wait 1", "click \"Button Leaderboard\"",
						"wait 2", "click \"Button World\"", "wait 2", "click globalGrid/LBCell(Clone)", "click \"Button VisitFarm\"", "wait 5");
					var order = (BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[0];
					Assert.Equal(1, order.isPutOnHelp);
					// The visitor holds the items and has them unlocked (the level-ups are another job's).
					GameController.AddData(order.itemName, order.quantityRequired);
					LevelUpManager.getInstance().hashtableForUnlockedItems[order.itemName] = 1;
					me.Run("click Boat", "click Crates/0", "click \"Button Fill\"", "wait 3", "click \"Button Home\"", "wait 5", "quit");
					Assert.Equal(me.UserId, Shared(owner)["helped"][ownerId]["boats"][0]["friendId"].ToString());
					helperId = me.UserId;
				}
				using (TestGame again = TestGame.OnServerOf(owner, owner))
				{
					again.Run("wait 16", "quit");
					JsonNode crate = again.ServerState["boatOrders"][0];
					Assert.Equal(1, (int)crate["isCompleted"]);
					Assert.Equal(2, (int)crate["isPutOnHelp"]);
					Assert.Equal(helperId, crate["friendId"].ToString());
				}
			}
		}

		[Fact]
		public void FacebookConnectMovesTheFarmThenASecondDeviceLoadsIt()
		{
			using (TestGame first = TestGame.SavedAt(1, 250))
			{
				// No account of that Facebook id yet: this farm moves to it (transfer_gamestate).
				first.Run("wait 16", "click \"Button Friends\"", "wait 1", "click \"Button Connect\"", "wait 5");
				// The friends list, filled again after the login, shows its NPC once.
				Assert.Single(Object.FindObjectsOfType<FriendItem>(), f => f.facebookId == "NPC_FACEBOOK_USER_ID");
				first.Run("quit");
				Assert.Equal("fb-local-user", first.UserId);
				using (TestGame second = TestGame.SavedAt(1, 0, first))
				{
					Assert.Equal(1500, second.User.Coins);
					// The account has a farm: the game asks, then starts again with it.
					string shown = second.Run("click \"Button Friends\"", "wait 1", "click \"Button Connect\"", "wait 5", "show ConfirmPrefab(Clone)");
					Assert.Contains("cloudFarmLevel = \"1\"", shown);
					second.Run("click \"Button Yes\"", "wait 30");
					Assert.True(second.Host.GameReady);
					Assert.Equal("fb-local-user", second.UserId);
					Assert.Equal(1750, second.User.Coins);
				}
			}
		}
	}
}
