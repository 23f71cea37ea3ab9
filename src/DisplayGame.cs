/*
 * Builds the visible farm from game state that ServerGameManager and the other managers already
 * hold. Populate runs on Start and again from RefeshFarm. For either kind of farm it first loads
 * fields, tiles, placed machines, store stock and RSS data, and then branches on
 * ServerConstants.gameType. On the player's own farm it restores boats, achievements, offers,
 * orders and other extras, marks the game as loaded and finishes in AfterGamePopulate, which hides
 * the loading screens and turns game state posting back on. On a neighbour's farm it marks the
 * game as loaded, keeps posting off and switches the view to the friend.
 */
using UnityEngine;

public class DisplayGame : MonoBehaviour
{
		/// <summary>
		/// Parents whose active child TileController and MachineController components are each told
		/// to load their saved state.
		/// </summary>
		[SerializeField] Transform
				TilesParent;
		[SerializeField] Transform
				MachinesParent;
	
		void Start ()
		{
				Populate ();
		}
	
		/// <summary>
		/// Tiles and machines load before the store controllers and the RSS data, and everything
		/// common to both farm types runs before the branch on gameType.
		/// </summary>
		void Populate ()
		{			
				
				UnlockedFieldLoader.Instance.loadUnlockedFields ();
				LoadTiles ();
				LoadAlreadyPlacedMachines ();
				
				StoreMachineController.Instance.LoadMachines (ServerGameManager.getInstance ().StoreMachinesMap);
				StoreDecorationController.Instance.LoadDecorations (ServerGameManager.getInstance ().DecorationsMap);
				StoreTreeController.Instance.LoadTrees (ServerGameManager.getInstance ().TreesMap);
				
				LoadRSS ();
				BoatOrderManager.getInstance ().LoadBoatOrders ();
				
				BarnData.PopulateBarnData ();
				// Only the player's own farm gets its boat, achievements, offers, mystery box,
				// wheel, plane orders and errand boy restored.
				if (ServerConstants.gameType == GameType.Normal) {
					BoatController.Instance.DoReadFromPrefs ();
						
						if (ServerConstants.gameType == GameType.Normal) {
								AchievementsManager.getInstance ().populateAchivementsMeta ();
								AchievementsManager.getInstance ().populateUserAchievements (ServerGameManager.getInstance ().AchievementsList);
								
								
						}
						
						SpecialOfferManager.getInstance ().checkConditionToShowPopUp (ServerGameManager.getInstance ().SpecialOfferMap);
				OnGridMysteryBox.Instance.LoadMysteryBoxFromPrefs ();
						WheelManager.getInstance ().PopulateWheelData ();

						PlaneOrderManager.getInstance ().LoadPlaneOrders ();

						
						PlaneControllerNew.Instance.DoReadFromPrefs ();
				ErrandBoyAnimation.Instance.DoReadFromPrefs();
						// IsGameLoaded is set before AfterGamePopulate runs.
						GameController.GetGameDataController ().IsGameLoaded = true;

						AfterGamePopulate ();
				} else {
						// A neighbour's farm must not be posted as the player's state, so posting
						// stays off and IsOnFriend is set before switching to the friend's view.
						GameController.GetGameDataController ().IsGameLoaded = true;
						GameStateManager.Instance ().ShouldPostGameState = false;
						GameController.GetGameDataController ().IsOnFriend = true;
						GFUtil.SwitchToFriend (GameController.FRIEND_FACEBOOK_ID, GameController.FRIEND_FACEBOOK_NAME);
			
			
						GFUtil.ShowLoadingIndicator (false, false);
				}
		
		
				
		
		}
		
		/// <summary>
		/// Destroys the start-up loading object if the scene still has one, and always hides the
		/// loading indicator, so this works on the first load and on later refreshes alike.
		/// </summary>
		void HideLoading ()
		{
				GameObject loadingStart = GameObject.FindGameObjectWithTag ("LoadingGameStart");
				if (loadingStart != null) {
						loadingStart.GetComponent<LoadGameScene> ().DestoryLoading ();
				}	
				GFUtil.ShowLoadingIndicator (false, false);
		}

		void AfterGamePopulate ()
		{
			HideLoading ();				
				// The sold flag comes from the last server reply. Clearing it after the
				// notification means the notice shows once per reply.
				if (ServerGameManager.getInstance ().RssItemSoldStatus) {
						GFUtil.GetRSSController ().ShowRSSSoldNotification ();
						ServerGameManager.getInstance ().RssItemSoldStatus = false;
				}
			
				GameController.GetGameDataController ().IsOnFriend_QuickSet = false;
				GameController.GetGameDataController ().IsOnFriend = false;
		
				// Posting is turned back on only here, after the farm has been fully rebuilt.
				GameStateManager.Instance ().ShouldPostGameState = true;
		
				CheckForTutorial ();
		
				if (!GameController.GetGameDataController ().IsOnFriend_QuickSet) {
						LevelUpManager.getInstance ().PopulateInventoryItemsHashtable ();
				}
				GFUtil.ShowRateGamePopup ();
		
				//Fetch Friends and Followers list
				Singleton<FollowFriendCloudController>.Instance.PopulateFriendsAndFollowersListOnce ();
				
				ZoomInAnimation ();
				AppLovinController.Instance.OnGameLoaded ();
		}
	
		void ZoomInAnimation ()
		{
				if (ServerConstants.gameType == GameType.Normal) {
						GameController.GridMovement.DoZoomInAtGameStart ();
				} 
		}
		
		void CheckForTutorial ()
		{
		
				// A tutorial stage above 3 counts as complete, so stages 0 to 3 send TutorialStart
				// instead.
				if (GameStateManager.Instance ().User.TutorialStage > 3) {
						GlobalNotifier.Notify (GlobalNotifier.NotificationId.TutorialComplete);
				} else {
						GlobalNotifier.Notify (GlobalNotifier.NotificationId.TutorialStart);
			
				}
		}

		void LoadTiles ()
		{
				// Passing false skips inactive children, so disabled tile slots are not loaded.
				TileController[] tilesList = TilesParent.GetComponentsInChildren<TileController> (false);
				foreach (TileController aTile in tilesList) {
						aTile.LoadTile ();
				}
		}
	
		void LoadAlreadyPlacedMachines ()
		{
				MachineController[] machineSlotList = MachinesParent.GetComponentsInChildren<MachineController> (false);
				foreach (MachineController aMachine in machineSlotList) {
						aMachine.LoadAlreadyPlaced ();
				}
		}
	
		void LoadRSS ()
		{			
				// When the server sent no RSS model, a fresh one is created instead.
				if (ServerGameManager.getInstance ().RSSModel != null) {
						RSSManager.getInstance ().LoadRSSModel (ServerGameManager.getInstance ().RSSModel);
				} else {
						RSSManager.getInstance ().CreateNewRSSModel ();
				}
		}
	
		/// <summary>
		/// When isUserNotFound is set on a neighbour visit, the friend's farm could not be loaded,
		/// so nothing is rebuilt. If the player is already on a friend's farm, the friend id and
		/// name are set back to the farm still on screen. Otherwise the game returns to normal mode
		/// with posting on. Any other call simply rebuilds the farm.
		/// </summary>
		public void RefeshFarm (bool isUserNotFound = false)
		{
		
				if (isUserNotFound && ServerConstants.gameType == GameType.Neighbour) {
						HideLoading ();
						if (GameController.GetGameDataController ().IsOnFriend) {
								GameController.FRIEND_FACEBOOK_ID = GameController.LOADED_FRIEND_FACEBOOK_ID;
								GameController.FRIEND_FACEBOOK_NAME = GameController.LOADED_FRIEND_FACEBOOK_NAME;
								GameController.PopupMessage ("Apologies", "User has not done an update yet. Therefore his farm doesn't support latest functions.", "Ok");
								return;
						}
					ServerConstants.gameType = GameType.Normal;
						GameController.GetGameDataController ().IsOnFriend_QuickSet = false;
						GameController.GetGameDataController ().IsOnFriend = false;
				
						GameStateManager.Instance ().ShouldPostGameState = true;
				
						GameController.PopupMessage ("Apologies", "User has not done an update yet. Therefore his farm doesn't support latest functions.", "Ok");
				} else {
						Populate ();
				}
		}
	
}
