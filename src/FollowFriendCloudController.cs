/*
 * Keeps three friend lists for the player, filled from the server's social connections response,
 * and sends follow, unfollow and add-friend posts. PopulateFriendsAndFollowersListOnce requests
 * the connections for the current user id. FetchFriendsOnComplete then either shows an error popup
 * or decodes the JSON into the lists. When a Facebook session is valid, Facebook friends not
 * already listed are appended locally and posted back to the server as new friends.
 * FollowFriendModel holds one entry, can be built from a decoded map or from plain values, and can
 * write itself out as JSON.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FollowFriendCloudController : Singleton<FollowFriendCloudController>  {
	
	
	/// <summary>
	/// These lists are replaced, not cleared, by each PopulateLists, so a caller holding a list
	/// returned earlier keeps the old contents.
	/// </summary>
	private List<FollowFriendModel> facebookFriends = new List<FollowFriendModel>();
	private List<FollowFriendModel> followFriends = new List<FollowFriendModel>();
	private List<FollowFriendModel> friendsFollowMe = new List<FollowFriendModel>();
	private List<string> followFriendId = new List<string>();


	public List<FollowFriendModel> GetFacebookFriends(){
		return facebookFriends;
	}

	public List<FollowFriendModel> GetFollowFriends(){
		return followFriends;
	}
	
	public List<FollowFriendModel> GetFollowers(){
		return friendsFollowMe;
	}

	public List<string> GetAllFollowFriendsIdList(){
		return followFriendId;
	}


	/// <summary>
	/// Returns the first followed entry whose userId equals the given id, or null if there is none.
	/// </summary>
	public FollowFriendModel IsFriendExistsInFollowList(string friendid){
		foreach( FollowFriendModel friend  in followFriends) {
			if(friend.userId.Equals(friendid)){
				return friend;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the same list instance as GetFollowers.
	/// </summary>
	public List<FollowFriendModel> GetFriendsListWhoFollowMe(){
		return friendsFollowMe;
	}

	public void UnfollowFriendOnComplete(string response){
		Debug.LogError("UNFOLLOW friend complete" + response);
	}
	
	/// <summary>
	/// The leaderboard refresh is requested before the post is sent, not from its completion
	/// callback; myId goes into the query string and data is the request body.
	/// </summary>
	public void UnFollowFriend(string myId, string data){
		
		Singleton<LBHandler>.Instance.RefreshFriendLeaderboard();
		Singleton<SCGameStateRequest>.Instance.sendPostRequest("social/unfollow_user?user_id="+myId, data, UnfollowFriendOnComplete);
	}

	public void FollowFriendOnComplete(string response){
		Debug.LogError("follow friend complete" + response);
	}
	
	public void AddFriendOnComplete(string response){
		Debug.LogError("ADD friend complete" + response);
	}
	
	public void AddFriend(string myId, string data){
		
		Singleton<LBHandler>.Instance.RefreshFriendLeaderboard();
		Singleton<SCGameStateRequest>.Instance.sendPostRequest("social/post_friends?user_id="+myId, data, AddFriendOnComplete);
	}
	
	public void FollowFriend(string myId, string data){
		
		Singleton<LBHandler>.Instance.RefreshFriendLeaderboard();
		Singleton<SCGameStateRequest>.Instance.sendPostRequest("social/follow_user?user_id="+myId, data, FollowFriendOnComplete);
	}
	
	public void FetchFriendsOnComplete(string response){
		
		Debug.LogError("FetchFriendsOnComplete :" + response);
		
		// The request layer reports failures as the literal strings "error" or "exception"; any
		// other response is treated as a JSON body.
		if(response.Equals("error") || response.Equals("exception") ){
			GameController.PopupMessage(response ,"Error Fetching Friends","Okay");
		}else{
			StartCoroutine(PopulateFriends (response));
		}
	}
	
	private void PopulateLists(ELMap jsonMap_)
	{
		facebookFriends	= new List<FollowFriendModel>();
		followFriends    = new List<FollowFriendModel>();
		friendsFollowMe    = new List<FollowFriendModel>();

		// Any of these keys may be absent; the null checks below then leave the matching list
		// empty.
		System.Collections.IList facebookFriendsList = jsonMap_.GetIList("friends");  // List of all facebook friends
		System.Collections.IList whomIFollowList = jsonMap_.GetIList("whomIFollow");   // List of all the friends who are being followed by me
		System.Collections.IList whoFollowMeList = jsonMap_.GetIList("whoFollowMe");   // List of all the friends who are following me

		if(facebookFriendsList != null)
		foreach(ELMap friends in facebookFriendsList)
		{
			FollowFriendModel friend =	new FollowFriendModel(friends);
			
			facebookFriends.Add(friend);
		}

		if(whomIFollowList != null)
		foreach(ELMap friends in whomIFollowList)
		{
			FollowFriendModel friend =	new FollowFriendModel(friends);
			
			followFriends.Add(friend);
		}

		if(whoFollowMeList != null)
		foreach(ELMap friends in whoFollowMeList)
		{
			FollowFriendModel friend =	new FollowFriendModel(friends);
			
			friendsFollowMe.Add(friend);
		}
		
		// Facebook friends are merged in only when the session is valid, and that merge also posts
		// any new friends to the server.
		if(FacebookCombo.isSessionValid()){
			CompareFacebookAndServerFriends();
		}
	}
	
	
	/// <summary>
	/// All the work runs before the first yield, so the lists are updated in the same frame that
	/// StartCoroutine is called.
	/// </summary>
	private IEnumerator PopulateFriends(string _jsonString)
	{
		
		// A response containing USER_NOT_FOUND leaves the existing lists untouched.
		if(_jsonString.Contains("USER_NOT_FOUND"))
		{
			yield return null;
		}
		else
		{
			try
			{
				// Any exception from decoding, from walking Response then data, or from
				// PopulateLists is caught and only printed. If it is thrown inside PopulateLists,
				// the new lists may be left partly filled.
				ELMap jsonMap_ = new ELMap(Utils.JsonSerializer.Decode(_jsonString) as Hashtable);
				
				if(jsonMap_ != null)
				{
					jsonMap_ = jsonMap_.GetProperty("Response") as ELMap;
					jsonMap_ = jsonMap_.GetProperty("data")  as ELMap; 
					PopulateLists( jsonMap_);

				}
			}
			catch(Exception e)
			{
				print("Exception: "+e);
			}
		}

		yield return null;
	}

	private void GetAllFriendAndFollowers(string myId){
		// The reply is handled by FetchFriendsOnComplete.
		Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/get_social_connects?user_id="+myId,FetchFriendsOnComplete);
	}

	private void getAllFollowers(string userId){

	}

	public void PopulateFriendsAndFollowersListOnce()
	{
		GetAllFriendAndFollowers(GameController.GetUserId());
	}
	
	private void CompareFacebookAndServerFriends(){
		
		// The callback runs when Facebook answers; on error it only logs, and the lists stay as
		// the server sent them.
		Facebook.instance.getFriends((string error, FacebookFriendsResult friends) =>
		                             {
			if(error!=null)
			{
				Debug.LogError("error fetching friends: "+error);
				return;
			}
			
			AddFriendsIntoList(friends);
			
			return;
		}
		                             );
	}

	private void AddFriendsIntoList(FacebookFriendsResult friends){
		
		// The body is built by hand as {"friends":[{"user_id":"..","user_name":".."},...]}, with
		// only the name escaped.
		string friendsData = "{\"friends\":[";
		string endingTag = "]}";
		string facebookdata = string.Empty; 
		
		foreach( FacebookFriend fbFriend  in friends.data) 
		{
			// Each new friend is added to facebookFriends at once, so a repeated id later in the
			// same result, or in a later merge, is skipped.
			if(!facebookFriends.Exists(x => x.userId == fbFriend.id)){
				facebookdata += 
					"{"+
					"\"user_id\":\"" + fbFriend.id + "\""+ ","+ 
					"\"user_name\":\"" + Utils.JsonSerializer.Escape(fbFriend.name) + "\""+
					"},";
				
				facebookFriends.Add (new FollowFriendModel(fbFriend.id,fbFriend.name,false));
			}
		}
		
		// Any friend object is longer than 5 characters, so this check only skips the post when
		// nothing was added. The trailing comma is dropped before wrapping, so "{a},{b}," becomes
		// "{a},{b}" and the body becomes {"friends":[{a},{b}]}.
		if(facebookdata.Length > 5){
			
			facebookdata = facebookdata.Remove(facebookdata.Length - 1);
			
			string finalFriendsData = friendsData + facebookdata + endingTag;
			
			AddFriend(GameController.GetUserId(),finalFriendsData);
		}
	}

	private void FacebookIdRetrived (FacebookMeResult result)
	{	
		// Stores the Facebook id and then requests the social connections; a null result does
		// nothing.
		if(result!=null)
		{
			GameController.MY_FACEBOOK_ID = result.id;
			PopulateFriendsAndFollowersListOnce();
		}

	}

	public void UnfollowAllFriends(){

	}

	public void FollowAllFriends(){

	}


}

/// <summary>
/// Holds one friend entry. The map constructor reads friendId, friendName and isNeedHelp,
/// defaulting to an empty string and false, and getAsJson writes the same keys back.
/// </summary>
public class FollowFriendModel {
	
	private const string USER_ID = "friendId";
	private const string USERNAME = "friendName";
	private const string IS_NEED_HELP = "isNeedHelp";
	
	public string userId;
	public string userName;
	public bool isNeedHelp;


	public FollowFriendModel(ELMap map)
	{
		userId      = map.GetStringValueForKey(USER_ID,string.Empty);
		userName		= map.GetStringValueForKey(USERNAME,string.Empty);
		isNeedHelp		= map.GetBoolValueForKey(IS_NEED_HELP,false);
	}

	public FollowFriendModel(string id, string name, bool isneedhelp)
	{
		userId      = id;
		userName    = name;
		isNeedHelp  = isneedhelp;
	}

	/// <summary>
	/// Example: id 42, name Ann and isNeedHelp true give
	/// {"friendId":"42","friendName":"Ann","isNeedHelp":1}.
	/// </summary>
	public string getAsJson()
	{
		string model =  "{" +
			"\"friendId\":\"" + userId + "\"" + "," +
				"\"friendName\":\"" + Utils.JsonSerializer.Escape(userName) + "\"" + "," +
				"\"isNeedHelp\":" + (isNeedHelp ? 1 : 0) + 
				"}";
		return model;

	}
}
