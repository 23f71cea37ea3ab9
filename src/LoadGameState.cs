/*
 * Fetches the game state from the server and hands it to the game. FetchGameState checks
 * connectivity and then sends either an appstart request for the player or a get_friend_gamestate
 * request for a neighbour. When GameController reports old local data, that data is posted through
 * BackwardCompatibility instead of the appstart request. WaitForRequest polls the request with a
 * one-second timeout and Done screens the reply. InitGameState decodes the reply and sets the
 * server clock, and LoadGameStateFromServer clears ServerGameManager and fills it key by key. The
 * first load opens GameScreen; later loads ask DisplayGame to refresh the farm. Each failure path
 * shows a connection popup whose retry re-enters FetchGameState.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
//THIS SCRIPTS IS attached to GAMESTATE GAMEOBJECT
public class LoadGameState : MonoBehaviour
{
		void Start ()
		{
		
				// The object survives scene loads, so this component can keep fetching state after
				// GameScreen opens.
				DontDestroyOnLoad (gameObject);
				// The handler of the debug buttons' server notifications lives with the singletons.
				NGUITools.AddMissingComponent<RemotingServicesNs.GanjaServerHandler> (SingletonManager.gameObject);
		}
	
		/// <summary>
		/// Retry callback handed to the connection popup.
		/// </summary>
		public void OnInternetConnectionResume ()
		{
		
				FetchGameState ();
		}
	
		/// <summary>
		/// Saves the Facebook id as the account id when a non-empty one came back, or the device id
		/// otherwise. State is fetched in every case.
		/// </summary>
		public void FacebookIdRetrived (FacebookMeResult result)
		{
				if (result != null) {
						GameController.MY_FACEBOOK_ID = result.id;
						if (GameController.MY_FACEBOOK_ID.Length > 0) {
								PlayerPrefs.SetString ("UdidOrFBid", GameController.MY_FACEBOOK_ID);
								FetchGameState ();
						} else {
								PlayerPrefs.SetString ("UdidOrFBid", GameController.DEVICE_ID);
								FetchGameState ();
						}
				} else {
						PlayerPrefs.SetString ("UdidOrFBid", GameController.DEVICE_ID);
						FetchGameState ();
				}
		}
	
		public void FetchGameState ()
		{
		
				if (!GFUtil.IsInternetAvailable ()) {
						GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
						return;
				}
				if (ServerConstants.gameType == GameType.Normal) {
						// An empty id stops here. FacebookIdRetrived, passed as the callback,
						// calls FetchGameState again whenever it is invoked.
						string isSuccess = GameController.GetUserId (FacebookIdRetrived);
						if (!isSuccess.Equals (string.Empty)) {
								if (CheckIfUserShiftedToNewServer ()) {
										ServerConfigCall ();
								}
						}
				} else {
						NeighbourConfigCall ();
				}
		}
		/// <summary>
		/// When old local data exists, it is posted to the server along with this component, and
		/// returning false skips the appstart request on this pass.
		/// </summary>
		private bool CheckIfUserShiftedToNewServer()
		{
				bool isUserMovedToNewServer = GameController.IsOldGameDataExists ();
								
				if (isUserMovedToNewServer) {
						BackwardCompatibility backward = new BackwardCompatibility ();
						Singleton<SCGameStateHandler>.Instance.PostBackwardCompatibilityData (backward.GetHashtable (), this);
						Debug.LogError ("post backward data into Sercver");
				    return false;
				} 
		return true;
	}
	
		private void NeighbourConfigCall ()
		{
				string neighbourId_ = GameController.FRIEND_FACEBOOK_ID;
				Debug.LogError ("hit server ");
				// ac is the request path without the server address and is what the header builder
				// receives, while action is the full URL.
				string ac = "get_friend_gamestate?udid=" + neighbourId_ + "&myid=" + GameController.GetUserId (null);
			
				string action = ServerConstants.GAME_SERVER_URL + "get_friend_gamestate?udid=" + neighbourId_ + "&myid=" + GameController.GetUserId (null);
				
				GetUserGameState (action, ac);
			
		}
	
		public void ServerConfigCall ()
		{
				string udid = GameController.GetUserId (null);
			
				if (!udid.Equals (string.Empty)) {
						string ac = "appstart?udid=" + udid;
						string action = ServerConstants.GAME_SERVER_URL + "appstart?udid=" + udid;
						
						GetUserGameState (action, ac);
				}
		
		}
	
		void GetUserGameState (string action, string ac)
		{
				
				Dictionary<string,string> headers = GFUtil.getHeaderParamsN (ac, 0);
				// With no body passed, this is a GET carrying the custom headers.
				WWW www = new WWW (action, null, headers);
				StartCoroutine (WaitForRequest (www, System.DateTime.Now, false));
		}
	
		/// <summary>
		/// Polls once per frame. Because time is the request start, the limit applies to total
		/// elapsed time: a reply still pending 1000 ms after the start reports a timeout.
		/// </summary>
		IEnumerator WaitForRequest (WWW www, DateTime time, bool post)
		{
				
				while (!www.isDone) {
						if (DateTime.Now.Subtract (time).TotalMilliseconds <= 1000) {
								yield return new WaitForEndOfFrame ();
						} else {
								// Done is called once with the timeout error, and the wait ends.
								Done (false, null, new System.Exception ("Request Timeout"), string.Empty, post);
								yield break;
						}
				}
				// On an HTTP error, the URL is passed where the response text would go.
				if (www.isDone) {
						string data = null;
						System.Exception error = null;
						bool success = (www.error == null);
						if (success) {
								data = www.text;
						} else {
								print ("HTTP Exception is:" + www.error);
								data = www.url;
								error = new System.Exception (www.error);
						}
						Done (success, data, error, www.url, post);
				}
		}
		
		private void Done (bool status, string response, System.Exception ex, string url, bool post)
		{
				if (status) {
						// A successful HTTP reply can still carry the server's error text, and it
						// is handled like a failed request.
						if (response.Contains ("some thing went wrong! please check server logs")) {
								print (" *****ERROR  status : " + status + "Url:\t" + url + " response: " + response + " exception: " + ex + "*****");
								GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
						} else {
								print (" ***** status : " + status + "Url:\t" + url + " response: " + response + " exception: " + ex + "*****");
								if (ex != null) {
										Debug.LogError (ex.Message + "\t" + ex.InnerException + "\t");
								}
								// The only caller passes post as false, so fetched replies
								// continue to InitGameState.
								if (post) {
										post = false;
										return;
								}
								StartCoroutine (InitGameState (response));
						}
				} else {
						print (" ***** status : " + status + "Url:\t" + url + " response: " + response + " exception: " + ex + "*****");
						GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
				}
		}
		
		IEnumerator InitGameState (string jsonString_)
		{			
			
				// A USER_NOT_FOUND reply leaves the current state untouched and lets DisplayGame
				// deal with the missing user.
				if (jsonString_.Contains ("USER_NOT_FOUND")) {
						Debug.LogError ("hit server Complete ");
						GameObject loader = GameObject.FindGameObjectWithTag ("GameLoader");
						if (loader != null) {
								loader.GetComponent<DisplayGame> ().RefeshFarm (true);
						}
				} else {
						// A malformed reply is printed and offers a retry, like a failed request.
						try {
								// The reply holds a "Required" map with the server time and a
								// "Response" map whose "data" map holds the game state. Any
								// missing level or decoding error is caught below.
								ELMap jsonMap_ = new ELMap (Utils.JsonSerializer.Decode (jsonString_) as Hashtable);
						
								//get timestamp from here
								ELMap jsonMapRequired_ = jsonMap_.GetProperty ("Required") as ELMap;
								
								jsonMap_ = jsonMap_.GetProperty ("Response") as ELMap;
								jsonMap_ = jsonMap_.GetProperty ("data") as ELMap;
								SetServerTime (jsonMapRequired_);
						
								bool status = LoadGameStateFromServer (jsonMap_);
								if (!status) {
										Debug.LogError ("Error While populating GameState");
								}
		
						} catch (Exception e) {
								print ("Exception: " + e);
								GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
						}
				}
				yield return null;
				
		}
	
		void SetServerTime (ELMap jsonMap_)
		{
				// time is in Unix seconds, so 86400 becomes midnight on 2 January 1970.
				double timestamp = Convert.ToDouble (jsonMap_.GetProperty ("time"));
				DateTime date = new DateTime (1970, 1, 1);
				date = date.AddSeconds (timestamp);
				GameController.serverTime = date;
				
				// The device clock reading is taken at the same moment serverTime is set.
				GFUtil.realTimeSinceStartupOnGameResume = Time.realtimeSinceStartup;//gets device time
		}
	
		private bool LoadGameStateFromServer (ELMap jsonMap_)
		{
				// Earlier state is cleared first, so a key missing from this reply leaves nothing
				// behind from a previous farm.
				ServerGameManager.getInstance ().ClearAllGameState ();
				bool isSuccessfull = true;
		
		
				ELMap user = jsonMap_.GetProperty ("gameUser") as ELMap;
				if (user != null) {
						LoadUser (user);
				}
		
				ELMap inventories = jsonMap_.GetProperty ("inventories") as ELMap;
				if (inventories != null) {
						LoadStash (inventories);
				}
		
				ELMap user_stats = jsonMap_.GetProperty ("user_stats") as ELMap;
				if (user_stats != null) {
						LoadUserStats (user_stats);
				}
		
				// A missing count defaults to 0 and is still loaded. Only a negative value from
				// the server is skipped.
				int followerCount = jsonMap_.GetIntValueForKey ("follower_count", 0);
				if (followerCount >= 0) {
						LoadFollowerCount (followerCount);
				}
		
				ELMap specialOffer = jsonMap_.GetProperty ("specialOffer") as ELMap;
				if (specialOffer != null) {
						LoadSpecialOffer (specialOffer);
				}
		
				IList tilesArrayData = jsonMap_.GetIList ("tiles");
				if (tilesArrayData != null) {
						// Each array is wrapped into a map under its own key before being passed
						// on.
						ELMap tiles_ = GFUtil.GetELMap (tilesArrayData, "tiles");
						LoadTiles (tiles_);
				}
		
				IList alreadyPlacedMachinesArrayData = jsonMap_.GetIList ("alreadyPlacedMachines");
				if (alreadyPlacedMachinesArrayData != null) {
						ELMap alreadyPlacedMachines = GFUtil.GetELMap (alreadyPlacedMachinesArrayData, "alreadyPlacedMachines");
						LoadAlreadyPlacedMachines (alreadyPlacedMachines);
				}
		
				IList machineListArrayData = jsonMap_.GetIList ("machines");
				if (machineListArrayData != null) {
						ELMap machines = GFUtil.GetELMap (machineListArrayData, "machines");
						LoadStoreMachines (machines);
				}
		
		
				IList fieldListArrayData = jsonMap_.GetIList ("fields");
				if (fieldListArrayData != null) {
						ELMap fields = GFUtil.GetELMap (fieldListArrayData, "fields");
						LoadFields (fields);
				}
		
		
				IList achievementsArrayData = jsonMap_.GetIList ("achievements");
				if (achievementsArrayData != null) {
						ELMap achivements = GFUtil.GetELMap (achievementsArrayData, "achievements");
						LoadAchievements (achivements);
				}
		
				IList treesArrayData = jsonMap_.GetIList ("trees");
				if (treesArrayData != null) {
						ELMap trees = GFUtil.GetELMap (treesArrayData, "trees");
						LoadTrees (trees);
				}
		
				// A state without a boat model gets the default one (LoadBoatModel takes null).
				ELMap boat = jsonMap_.GetProperty ("boatModel") as ELMap;
				LoadBoatModel (boat);
		
				IList decorationsArrayData = jsonMap_.GetIList ("decorations");
				if (decorationsArrayData != null) {
						ELMap decorations = GFUtil.GetELMap (decorationsArrayData, "decorations");
						LoadDecorations (decorations);
				}
		
				ELMap rss_slots = jsonMap_.GetProperty ("rss_slots") as ELMap;
				if (rss_slots != null) {
						LoadRSS (rss_slots);
				}
		
				ELMap mysteryBox = jsonMap_.GetProperty ("mysteryBox") as ELMap;
				if (mysteryBox != null) {
						LoadMysteryBox (mysteryBox);
				}
		
				IList boatOrdersArrayData = jsonMap_.GetIList ("boatOrders");
				if (boatOrdersArrayData != null) {
						ELMap boatOrders = GFUtil.GetELMap (boatOrdersArrayData, "boatOrders");
						LoadBoatOrders (boatOrders);
				}
		
				IList planeOrdersArrayData = jsonMap_.GetIList ("planeOrders");
				if (planeOrdersArrayData != null) {
						ELMap planeOrders = GFUtil.GetELMap (planeOrdersArrayData, "planeOrders");
						LoadPlaneOrders (planeOrders);
				}
		
				ServerGameManager.getInstance ().RssItemSoldStatus = jsonMap_.GetBoolValueForKey ("notify_rss_item_sold", false);
			
				// The first successful load opens GameScreen. Later loads find the DisplayGame
				// tagged GameLoader and refresh it in place.
				if (!ServerConstants.isGameSceneLoadedOnce) {
						Application.LoadLevel ("GameScreen");
						ServerConstants.isGameSceneLoadedOnce = true;
				} else {
						Debug.LogError ("hit server Complete ");
						GameObject loader = GameObject.FindGameObjectWithTag ("GameLoader");
						if (loader != null) {
								loader.GetComponent<DisplayGame> ().RefeshFarm ();
						}
				}
		
		
		
				return isSuccessfull;
		
		}
	
		void LoadUser (ELMap data)
		{
				// The same user data goes to User or Neighbour depending on which farm is being
				// loaded. Back from a friend's farm the player's own user and stash stay as the visit
				// left them: saving was off there, and the delta posts them once home.
				if (ServerConstants.gameType == GameType.Normal && !GameController.GetGameDataController ().IsOnFriend) {
						GameStateManager.Instance ().User.populateModelFromServer (data);
				} else if (ServerConstants.gameType == GameType.Neighbour) {
						GameStateManager.Instance ().Neighbour.populateModelFromServer (data);
				}
		}
	
		void LoadSpecialOffer (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateSpecialOffer (data);
		}
	
		void LoadRSS (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateRSSModel (data.ToString ()); 
		}
	
		void LoadDecorations (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateDecorations (data);
		}
	
		void LoadAlreadyPlacedMachines (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateAlreadyPlacedMachines (data);
		}
	
		void LoadStoreMachines (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateStoreMachines (data);
		}
	
		void LoadTiles (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateTiles (data);
		}
	
		void LoadFields (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateFields (data);
		}
	
		void LoadAchievements (ELMap data)
		{
				// Achievements are loaded only for the player's own farm.
				if (ServerConstants.gameType == GameType.Normal) {
						ServerGameManager.getInstance ().PopulateAchievements (data.ToString ());
				}
		}
	
		void LoadTrees (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateTrees (data);
		}
	
		void LoadMysteryBox (ELMap data)
		{
				MysteryBoxManager.getInstance ().PopulateMysteryBoxFromServer (data);
		}

		void LoadBoatOrders (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateBoatOrders (data.ToString ()); 
		}
		
		void LoadPlaneOrders (ELMap data)
		{
				ServerGameManager.getInstance ().PopulatePlaneOrders (data); 
		}
	
		void LoadStash (ELMap data)
		{
				// The player's stash is filled only in normal mode while not on a friend's farm,
				// so a neighbour's reply never replaces it.
				if (ServerConstants.gameType == GameType.Normal && !GameController.GetGameDataController ().IsOnFriend) {
						StashManager.getInstance ().LoadStashItemFromServer (data);
				}
		}
	
	
		void LoadBoatModel (ELMap data)
		{
				BoatManager.getInstance ().LoadBoatModel (data);
		}
	
		void LoadUserStats (ELMap data)
		{
				ServerGameManager.getInstance ().PopulateUserStats (data);	
		}
	
		void LoadFollowerCount (int count)
		{
				ServerGameManager.getInstance ().PopulateFollowerCountForStats (count);	
		}
	
}
