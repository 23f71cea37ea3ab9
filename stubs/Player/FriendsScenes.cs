// Player stand-in (the Unity editor's scene "Friends" and the prefabs of the friends and the
// leaderboard): the friends list (friends and followers tabs, the connect button), a friend's
// cell, the leaderboard with its cells and visit button, and the account question of a Facebook
// connect. Unset serialized fields are filled by Kit.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class FriendsScenes
	{
		public static void Register()
		{
			Scene("Friends", () =>
			{
				GameObject root = Go("UI Facebook Friends");
				var friends = root.AddComponent<FriendsController>();
				friends.friendsContainer = Go("friendsContainer", root);
				GameObject friendsGrid = Go("FriendsGrid", friends.friendsContainer), followersGrid = Go("FollowersGrid", friends.friendsContainer);
				Set(friends, "friendsGrid", friendsGrid);
				Set(friends, "followersGrid", followersGrid);
				Set(friends, "friendgrid", Go("friendgrid", friendsGrid, null, typeof(UIGrid)).GetComponent<UIGrid>());
				Set(friends, "followergrid", Go("followergrid", followersGrid, null, typeof(UIGrid)).GetComponent<UIGrid>());
				Set(friends, "tabFriendButtonsprite", Button("Button FriendsTab", root, friends, "FriendsButtonClick").GetComponent<UISprite>());
				Set(friends, "tabFollowButtonsprite", Button("Button FollowersTab", root, friends, "FollowersButtonClick").GetComponent<UISprite>());
				Set(friends, "connectButton", Button("Button Connect", root, friends, "ConnectButtonClicked"));
				Button("Button Invite", root, friends, "InviteButtonClicked");
				Button("Button Close", root, friends, "CloseFriendsFromButton");
			});
			Prefab("Prefabs/FacebookFriendCell", () =>
			{
				GameObject root = Go("FacebookFriendCell", null, null, typeof(UISprite), typeof(BoxCollider), typeof(FriendItem));
				Go("friendName", root, null, typeof(UILabel));
				root.GetComponent<FriendItem>().friendName = root.GetComponentInChildren<UILabel>();
				return root;
			});
			Prefab("Prefabs/FacebookConnectCell", () => Go("FacebookConnectCell", null, null, typeof(UISprite), typeof(BoxCollider), typeof(FacebookConnectButton)));
			Prefab(GFUtil.LEADERBOARD_PREFAB, () =>
			{
				GameObject root = Dialog("LeaderboardPrefab");
				var view = root.AddComponent<LBView>();
				GameObject grids = Go("Grids", root, null, typeof(UIPanel));
				Set(view, "globalGrid", Go("globalGrid", grids, null, typeof(UIGrid)).GetComponent<UIGrid>());
				Set(view, "friendGrid", Go("friendGrid", grids, null, typeof(UIGrid)).GetComponent<UIGrid>());
				Set(view, "lbItemPrefab", Resources.Load("Leaderboard/LBCell"));
				Set(view, "friendButton", Button("Button FriendsTab", root, view, "FriendButtonClick").GetComponent<UISprite>());
				Set(view, "worldButton", Button("Button World", root, view, "GlobalButtonClick").GetComponent<UISprite>());
				// Moved onto the cell clicked; it visits that user's farm.
				GameObject visit = Go("Button VisitFarm", root, null, typeof(UISprite), typeof(BoxCollider), typeof(LbVisitFarmButton));
				visit.GetComponent<LbVisitFarmButton>().closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				visit.SetActive(false);
				view.visitFarmButton = visit;
				return root;
			});
			Prefab("Leaderboard/LBCell", () =>
			{
				GameObject root = Go("LBCell", null, null, typeof(UISprite), typeof(BoxCollider), typeof(LBCellView), typeof(ButtonMessage));
				Set(root.GetComponent<LBCellView>(), "rowBg", root.GetComponent<UISprite>());
				root.GetComponent<ButtonMessage>().target = root;
				root.GetComponent<ButtonMessage>().functionName = "CellOnClick";
				return root;
			});
			// Asked on connecting to an account that already has a farm: load that farm, or move this one there.
			Prefab("ErrandBoy/ConfirmPrefab(1)", () =>
			{
				GameObject root = Go("ConfirmPrefab", null, null, typeof(ConformPrefabView));
				Button("Button Yes", root, root.GetComponent<ConformPrefabView>(), "OnYesButtonClicked");
				Button("Button No", root, root.GetComponent<ConformPrefabView>(), "OnNoButtonClicked");
				return root;
			});
		}
	}
}
