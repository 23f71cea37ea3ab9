/*
 * Sends the game state delta to the server, either once or every 15 seconds through
 * InvokeRepeating. It also reads the server's reply for sold RSS items and helped boats and trees.
 * PostData takes the pending delta from DeltaManager, posts it through SCGameStateRequest and
 * resets the delta at once, without waiting for the reply. A separate path posts a full state
 * hashtable; on success it deletes the local user model file, sets a PlayerPrefs flag and calls
 * the stored LoadGameState to load the server config.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SCGameStateHandler : Singleton<SCGameStateHandler> {

	int retryCount_;
	private ELMap postData_;
	private bool postInProgress_;
	private bool postBCInProgress_;
	private SCGameStateHandler() {
		postInProgress_ = false;
	}

	public GFConstants.sc_kPostDataStatus forcePostGameState() {
		return postGameState (false);
	}

	public GFConstants.sc_kPostDataStatus postGameState(bool postRepeating = true) {

		// In repeating mode the first post comes after 15 seconds. stopGameStatePostMechanism
		// cancels the repeat.
		if (postRepeating)
			InvokeRepeating ("PostData", 15.0f, 15.0f);
		else
			PostData ();

		return GFConstants.sc_kPostDataStatus.sc_kPostDataStatusInProgress;
	}

	void PostData() {

		// Skips the post when posting is disabled, no delta is pending or a post is already
		// running. The next check also skips it when IsOnFriend is set or the game type is
		// Neighbour.
		if (!GameStateManager.Instance().ShouldPostGameState || !DeltaManager.sharedDeltaManager().IsDeltaAvailable() || postInProgress_) {
			return;
		}
		//Don't Save Game State When Friend
		if (GameController.GetGameDataController ().IsOnFriend || ServerConstants.gameType == GameType.Neighbour)
						return;

		postData_ = DeltaManager.sharedDeltaManager().getGameStateDeltaR();
		if (postData_ == null) {
			postInProgress_ = false;
			return; // Nothing to post..
		}

		postInProgress_ = true;

		if (DeltaManager.sharedDeltaManager().IsDeltaAvailable()) {
			string userID = GameController.GetUserId ();
			postData_.SetProperty<string>("userid", userID);
			if (string.IsNullOrEmpty (userID)) {
				userID = GFConstants.UA_UDID;
			}
			string action = "update/gamestate?udid=" + userID;
			string jsonData = postData_.ToString ();
			SCGameStateRequest.Instance.sendPostRequest (action, jsonData, this.PostGameDataSuccess);

			// The delta is cleared right after the request starts, so any changes made before the
			// reply arrives go into the next post.
			DeltaManager.sharedDeltaManager().resetDelta();

			postData_ = new ELMap ();
			postInProgress_ = false;
		}
	}

	public void PostGameDataSuccess(string response) {
		// Replies of "error", "exception" and "USER_NOT_FOUND" are ignored; any other reply is
		// parsed as JSON.
		if (response.Equals("error") || response.Equals("exception") || response.Equals("USER_NOT_FOUND")) {
		}
		else {
			//don't check for response on friend
			CheckIfAnyOrderCompleted (response);
		}
	}

	private void CheckIfAnyOrderCompleted(string jsonString_) {
		//Dont Call on Friend
		if (GameController.GetGameDataController ().IsOnFriend)
			return;

		// Each step appends a digit, so the popup shown on an exception tells how far parsing got.
		// For example, "12" means decoding worked but reading Response or data failed.
		string debugString = string.Empty;
		try{
			debugString += "1";
			ELMap jObject = new ELMap(Utils.JsonSerializer.Decode(jsonString_) as Hashtable);
			debugString += "2";
			if(jObject != null) {
				jObject = jObject.GetProperty("Response") as ELMap;
				jObject = jObject.GetProperty("data") as ELMap;
				
				debugString += "3";
				if(jObject != null) {
					debugString += "4";
					bool rssItemSoldStatus = jObject.GetBoolValueForKey ("notify_rss_item_sold", false);
					IList boatOrdersCompleted = jObject.GetIList("helped_boats_id");
					IList treesCompleted = jObject.GetIList ("helped_trees_id");
					
					debugString += "5";
					if (rssItemSoldStatus) {
						GFUtil.GetRSSController().ShowRSSSoldNotification ();			
					}
					
					debugString += "6";
					if (null != boatOrdersCompleted) {
						BoatController.Instance.UpdateCompletedBoatOrders (boatOrdersCompleted);
					}

					debugString += "7";
					if (null != treesCompleted) {
						StoreTreeController.Instance.UpdateCompletedTrees (treesCompleted);
					}
				}
			}
		}catch(Exception) {
			GameController.PopupMessage ("Report Message To Support", debugString, "Ok");
		}
	}

	public void stopGameStatePostMechanism() {
		this.CancelInvoke ("PostData");
	}

	LoadGameState loadGameState;
	public void PostBackwardCompatibilityData(Hashtable h,LoadGameState loadgs) {
		loadGameState = loadgs;
		postBCInProgress_ = true;
		
		string userID = GameController.GetUserId ();
		string action = "port_gamestate?udid="+userID;
		
		ELMap _postData = new ELMap(h);
		
		string jsonData = _postData.ToStringNew ();
		SCGameStateRequest.Instance.sendPostRequest (action, jsonData, this.PostBackwardCompatibilityComplete);
		postBCInProgress_ = false;
	}
	
	public void PostBackwardCompatibilityComplete(string response) {
		Debug.Log ("PostBackwardCompatibilityComplete :"+response);
		if (response.Equals ("error") || response.Equals ("exception")) {
			GameController.PopupMessage (response, "Error in Switching Gamestate", "Okay");
		} else {
			// A successful port removes the local saved model and sets a flag. Loading then
			// continues through the LoadGameState passed to PostBackwardCompatibilityData.
			System.IO.File.Delete(GFConstants.SAVED_DATA_PATH + "UserModel.txt");
			PlayerPrefs.SetInt("UserShiftedToAmazon",1);
			loadGameState.ServerConfigCall();
		}

	}
}
