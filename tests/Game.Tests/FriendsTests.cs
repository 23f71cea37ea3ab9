// Friends: the leaderboard lists both users; one visits the other's farm from it, follows, helps a
// tree there and comes back home to an unchanged farm; the friends list then shows the one followed.
using System.IO;
using System.Text.Json.Nodes;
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

				using (TestGame me = TestGame.OnServerOf(friend))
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

					me.Run("click \"Button Follow\"", "type \"Input Name\" Bob", "click \"Button SaveName\"", "click TreePrefab1", "wait 2");
					Assert.Equal(me.UserId, Shared(friend)["helped"][friendId]["trees"][0]["friendId"].ToString());

					shown = me.Run("click \"Button Home\"", "wait 5", "show");
					Assert.DoesNotContain("TreePrefab1", shown);
					Assert.DoesNotContain("friendname", shown);
					Assert.Equal(1500, me.User.Coins);
					JsonObject mine = JsonNode.Parse(File.ReadAllText(Path.Combine(friend.Folder, "server", "users", me.UserId + ".json"))).AsObject();
					Assert.Null(mine["trees"]);
					Assert.Equal(friendId, Shared(friend)["social"][me.UserId]["follows"][0]["friendId"].ToString());

					shown = me.Run("click \"Button Friends\"", "wait 2", "show friendgrid");
					Assert.Contains("friendName = \"Ann Friend\"", shown);
				}
			}
		}

		[Fact]
		public void FacebookConnectMovesTheFarmThenASecondDeviceLoadsIt()
		{
			using (TestGame first = TestGame.Start())
			{
				GameController.AddData("cash", 250);
				// No account of that Facebook id yet: this farm moves to it (transfer_gamestate).
				first.Run("wait 16", "click \"Button Friends\"", "wait 1", "click \"Button Connect\"", "wait 5", "quit");
				Assert.Equal("fb-local-user", first.UserId);
				using (TestGame second = TestGame.OnServerOf(first))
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
