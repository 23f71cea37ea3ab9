/*
 * Caches global and friends leaderboard lists on a singleton and sends leaderboard requests
 * through SCGameStateRequest. Posting a score clears both lists and their completion flags at
 * once. The fetch methods pass the raw response string to the caller's callback without touching
 * the lists.
 */
using UnityEngine;
using System.Collections.Generic;


public class LBHandler :  Singleton<LBHandler>{

	public bool isFriendLBRequestComplete = false;
	public bool isGlobalLBRequestComplete = false;
	List<LbItemModel> globalLBItems = new List<LbItemModel>();
	List<LbItemModel> friendsLBItems = new List<LbItemModel>();
	public int myGlobalRank = -1;
	public int myScore = -1;

	public List<LbItemModel> GetFriendsList()
	{
		return friendsLBItems;
	}

	public List<LbItemModel> GetGlobalList()
	{
		return globalLBItems;
	}
	
	public void RefreshGlobalLeaderboard()
	{
		isGlobalLBRequestComplete = false;
		globalLBItems.Clear();

	}
	
	public void RefreshFriendLeaderboard()
	{
		isFriendLBRequestComplete = false;
		friendsLBItems.Clear();

	}
	/// <summary>
	/// Only the user name is URL-escaped; the id, score and level go into the query as given. Both
	/// refreshes run right after the request is sent, not when it completes.
	/// </summary>
	public void postUserScore(int score,string userId,string userName,int level)
	{
        Debug.Log("User id == " + userId + " and score is == " + score);
		string username_escaped = WWW.EscapeURL(userName);
		SCGameStateRequest.Instance.sendGetRequest("leaderboard/put/score?user_id="+userId+"&score="+score+"&user_name="+username_escaped+"&user_level="+level, PostScoreOnComplete);
		
		RefreshFriendLeaderboard();
		RefreshGlobalLeaderboard();
     }
    public void PostScoreOnComplete(string response)
    {

       Debug.Log("PostScoreCompelete :  " + response);
    }
	
	public int GetMyScore()
	{
		return myScore;
	}
	
	public void getGlobalLeaderBoard(string userId,System.Action<string> OnCompleteGetGlobalLb)
	{
        Debug.Log("getGlobalLeaderBoard");
		SCGameStateRequest.Instance.sendGetRequest("leaderboard/get/topscore?user_id="+userId, OnCompleteGetGlobalLb);
	}
	
	/// <summary>
	/// Sent as a POST with fbIdsList as the body and the user id in the query.
	/// </summary>
	public void GetFriendsLeaderboardRanks(string userId,string fbIdsList,System.Action<string> OnCompeleteGetFriendsLB)
	{
		SCGameStateRequest.Instance.sendPostRequest("leaderboard/get/friend_score?user_id="+userId, fbIdsList, OnCompeleteGetFriendsLB);
        
    }
}
