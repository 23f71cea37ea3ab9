/*
 * Builds the friends and world leaderboard tabs from requests made through the LBHandler
 * singleton. That singleton keeps the fetched rows, the player's score, the global rank and a
 * completion flag for each request, so a later opening of this view reuses them and sends no new
 * request. The friends tab loads in Awake and the world tab loads the first time it is selected.
 * Each response is decoded from JSON and appended to the handler's list, and each entry becomes
 * one LBCellView row under that tab's grid. The rank label shows the player's 1-based position in
 * the shown list when the player is found there, and otherwise the handler's global rank.
 */
using UnityEngine;
using System.Collections;
using System;

public class LBView : MonoBehaviour {
	[SerializeField]
	private GameObject lbItemPrefab;
	
	[SerializeField]
	private UISprite friendButton;
	
	[SerializeField]
	private UISprite worldButton;
	
	/// <summary>
	/// Per-view guards that stop a tab's rows being built twice; each becomes true only once at
	/// least one row has been added.
	/// </summary>
	private bool   isLbForFriendPopulated  = false;
	private bool   isLbForGlobalPopulated  = false;
	private bool   isGlobalTabSelected     = false;
	
	//My LB info
	[SerializeField]
	private UILabel myLevel;
	
	[SerializeField]
	private UILabel myName;
	
	[SerializeField]
	private UILabel myScore;
	
	[SerializeField]
	private UILabel myRank;
	
	[SerializeField]
	private UIGrid globalGrid;
	
	[SerializeField]
	private UIGrid friendGrid;
	
	/// <summary>
	/// One button shared by every row; LBCellView.CellOnClick reparents it into the tapped row.
	/// </summary>
	[SerializeField]
	public GameObject   visitFarmButton;
	
	/// <summary>
	/// The player's 1-based position in each list; -1 means the player was not found.
	/// </summary>
	private int    myRankInGlobalIndex      = -1;
	private int    myRankInFriendIndex      = -1;
	
	void Awake () {
		globalGrid.gameObject.SetActive(false);
		friendGrid.gameObject.SetActive(true);
		PopulateFriendsLB();
		// Touches on the grid are turned off one second later, through Invoke.
		Invoke("DisableTouches",1f);
		SelectFriendButton(true);
		SelectWorldButton(false);
	}
	
	void DisableTouches () {
		GameController.GridMovement.DisableTouches ();
	}
	
	void OnDestroy () {
	}
	
	private void PopulateFriendsLB () {
		if(isLbForFriendPopulated)
			return;
		
		if(Singleton<LBHandler>.Instance.isFriendLBRequestComplete)
		{
			DisplayFriendList ();
			return;
		}
		
		// The player's id comes first, then Facebook friends, then followed friends. For example,
		// ids "u1" and "f9" give "u1","f9", with a trailing comma that is removed below, and the
		// body becomes {"facebookIds": ["u1","f9"]}.
		string jsonPrefix = "{\"facebookIds\": [";
		string jsonSuffix = "]}";
		string ids = string.Empty;
		ids = ids + "\"" + GameController.GetUserId () + "\",";
		
		foreach(FollowFriendModel friend in Singleton<FollowFriendCloudController>.Instance.GetFacebookFriends())
		{
			ids = ids + "\"" + friend.userId + "\",";
		}
		
		foreach(FollowFriendModel friend in Singleton<FollowFriendCloudController>.Instance.GetFollowFriends())
		{
			ids = ids + "\"" + friend.userId + "\",";
		}
		
		// Quoting adds three characters per id, so the request is sent only once the joined string
		// passes five characters. A single three-character id already gives six.
		if(ids.Length > 5)
		{
			ids = ids.Remove(ids.Length - 1);
			ids = jsonPrefix + ids + jsonSuffix;
			GFUtil.ShowLoadingIndicator (true);
			Singleton<LBHandler>.Instance.GetFriendsLeaderboardRanks(GameController.GetUserId(), ids, FriendLeaderboardResultArrived);
		}
	}
	
	public void FriendLeaderboardResultArrived (string response) {
		Debug.Log ("OnCompeleteGetFriendsLB :"+response);
		GFUtil.ShowLoadingIndicator (false);
		
		// The handler reports failure with the literal strings "error" or "exception". These show
		// a popup and leave the completion flag false, so the next opening sends the request
		// again.
		if(response.Equals("error") || response.Equals("exception"))
		{
			GameController.PopupMessage(response,"Error on Getting  Frinds LB", "Okay");
			return;
		}
			
		Singleton<LBHandler>.Instance.isFriendLBRequestComplete = true;
		StartCoroutine(LoadFriendsLBData (response));
	}
	
	private IEnumerator LoadFriendsLBData (string jsonString_) {
		try
		{
			
			// The response must hold "Response", then "data". If a level is missing the cast
			// yields null, the next GetProperty throws, and the catch only logs it.
			ELMap jsonMap_ = new ELMap (Utils.JsonSerializer.Decode(jsonString_) as Hashtable);
			ELMap jsonMapRequired_ = jsonMap_.GetProperty("Required") as ELMap;
			jsonMap_ = jsonMap_.GetProperty("Response") as ELMap;
			jsonMap_ = jsonMap_.GetProperty ("data") as ELMap;
			PopulateFriendsLB(jsonMap_);
		} 
		catch (Exception e)
		{
			print ("Exception: "+e);
		}
		yield return null;
	}
	
	
	private void PopulateFriendsLB (ELMap jsonMap_) {
		IList friendsLB = jsonMap_.GetIList("friends_score");
		ELMap myScoreMap = jsonMap_.GetProperty("my_score") as ELMap;
		
		if (myScoreMap != null) 
		{
			// A missing score key gives 0.
			Singleton<LBHandler>.Instance.myScore = myScoreMap.GetIntValueForKey("score", 0);
		}
		
		if (friendsLB != null) {
			foreach (ELMap elMap in friendsLB) 
			{
				LbItemModel itemModel = new LbItemModel(elMap);
				// Rows go into the handler's list, which outlives this view and is what
				// DisplayFriendList draws from.
				Singleton<LBHandler>.Instance.GetFriendsList().Add(itemModel);
			}	
		}
		
		DisplayFriendList();
	}
	
	private void DisplayFriendList () {
		int  index = 1;
		foreach(LbItemModel itemModel in Singleton<LBHandler>.Instance.GetFriendsList())
		{
			if(itemModel.userId.Equals(GameController.GetUserId ()))
			{
				myRankInFriendIndex = index;
			}
			
			AddItem(itemModel,index++,false);
			isLbForFriendPopulated = true;
		}
		// Rows are only parented here, and repositionNow tells the grid to lay them out.
		friendGrid.repositionNow = true;
		ShowMyLbScoreInfo(Singleton<LBHandler>.Instance.myScore);
		// Rank is shown after the loop, once myRankInFriendIndex has been set.
		SwitchMyRank ();
	}
	
	private void DisplayGlobalList () {
		int  index = 1;
		foreach(LbItemModel itemModel in Singleton<LBHandler>.Instance.GetGlobalList())
		{
			if(itemModel.userId.Equals(GameController.GetUserId ()))
			{
				myRankInGlobalIndex = index;
			}
			
			AddItem(itemModel,index++,true);
			isLbForGlobalPopulated = true;
		}
		
		globalGrid.repositionNow = true;
		
		// Only the score is refreshed here; the rank label is updated by SwitchMyRank or
		// ShowMyLbRankInfo.
		ShowMyLbScoreInfo(Singleton<LBHandler>.Instance.myScore);
	}
	
	private void PopulateGlobalLB () {
		
		if(isLbForGlobalPopulated)
			return;	
		
		if(Singleton<LBHandler>.Instance.isGlobalLBRequestComplete)
		{
			DisplayGlobalList ();
			return;
		}
		
		GFUtil.ShowLoadingIndicator (true);
		Singleton<LBHandler>.Instance.getGlobalLeaderBoard(GameController.GetUserId(), OnCompleteGetGlobalLB);
	}
	
	private void ShowMyLbScoreInfo (int score) {
		myLevel.text = GameStateManager.Instance().User.Level+"";
		myName.text = GameStateManager.Instance().User.UserName;
		myScore.text = score+"";
	}
	
	private void ShowMyLbRankInfo () {
		if(isGlobalTabSelected)
		{
			if(myRankInGlobalIndex != -1)
			{
				myRank.text = myRankInGlobalIndex + "";
			}else
			{
				myRank.text = Singleton<LBHandler>.Instance.myGlobalRank+"";
			}
		}else
		{
			if(myRankInFriendIndex != -1)
			{	
				myRank.text = myRankInFriendIndex+"";
			}else{
				myRank.text = Singleton<LBHandler>.Instance.myGlobalRank + "";
			}	
		}
	}
	
	private void AddItem (LbItemModel itemModel, int index, bool isGlobal) {
		
		GameObject lbItem = Instantiate(lbItemPrefab) as GameObject;
		if(lbItem != null)
		{
			if(isGlobal)
			{
				lbItem.transform.parent = globalGrid.transform;
			}else
				lbItem.transform.parent = friendGrid.transform;
			
			// Scale and position are reset after reparenting, so every row starts the same before
			// the grid arranges them.
			lbItem.transform.localScale = Vector3.one;
			lbItem.transform.localPosition = Vector3.zero;
			LBCellView cellView = lbItem.GetComponent <LBCellView>();
			cellView.DisplayItem(itemModel,index,this);
		}
	}
	
	public void FriendButtonClick () {
		globalGrid.gameObject.SetActive(false);
		friendGrid.gameObject.SetActive(true);
		SelectFriendButton(true);
		SelectWorldButton(false);
		// The flag is set before SwitchMyRank, which reads it to choose the list.
		isGlobalTabSelected     = false;
		SwitchMyRank();
	}
	
	public void GlobalButtonClick () {
		globalGrid.gameObject.SetActive(true);
		friendGrid.gameObject.SetActive(false);
		SelectFriendButton(false);
		SelectWorldButton(true);
		isGlobalTabSelected     = true;
		// After the first build this returns at once, so repeated clicks add no duplicate rows.
		PopulateGlobalLB();
		SwitchMyRank();
	}
	
	private void SwitchMyRank () {
		if(isGlobalTabSelected)
		{
			if(myRankInGlobalIndex != -1)
			{
				myRank.text = myRankInGlobalIndex + "";
			}else
			{
				myRank.text = Singleton<LBHandler>.Instance.myGlobalRank +"";
			}
		}else
		{
			if(myRankInFriendIndex != -1)//Show Index, if i found in friends rank list
			{
				myRank.text = myRankInFriendIndex+"";
			}else
			{
				myRank.text = Singleton<LBHandler>.Instance.myGlobalRank +"";
			}
		}
		
		// A handler rank of -1 is shown as "---".
		if(myRank.text.Equals("-1")){
			myRank.text = "---";
		}
	}
	
	private void SelectWorldButton (bool isEnable) {
		if(isEnable)
		{
			// Depth 4 against 1 draws the selected tab above the other one.
			worldButton.depth = 4;
			worldButton.color = Color.white;
		}else
		{
			worldButton.depth = 1;
			worldButton.color = Color.grey;
		}
		
		// The same panel position and clip offset are applied on each tab change.
		GameObject grid = globalGrid.transform.parent.gameObject;
		grid.transform.localPosition = new Vector3(-150,-25,0);
		grid.GetComponent<UIPanel>().clipOffset = new Vector2(150,0);
	}
	
	private void SelectFriendButton (bool isEnable) {
		if(isEnable)
		{
			friendButton.depth = 4;
			friendButton.color = Color.white;
		}else
		{
			friendButton.depth = 1;
			friendButton.color = Color.grey;
		}
		
		GameObject grid = globalGrid.transform.parent.gameObject;
		grid.transform.localPosition = new Vector3(-150,-25,0);
		grid.GetComponent<UIPanel>().clipOffset = new Vector2(150,0);
	}
	
	public void OnCompleteGetGlobalLB (string response) {
		Debug.Log ("OnCompleteGetLB :"+response);
		
		if(response.Equals("error") || response.Equals("exception"))
		{
			GameController.PopupMessage(response,"Error on Getting LB", "Okay");
			GFUtil.ShowLoadingIndicator (false);
			return;
		}
			
		Singleton<LBHandler>.Instance.isGlobalLBRequestComplete = true;
		StartCoroutine(LoadLBData (response));
	}
	
	private IEnumerator LoadLBData (string jsonString_) {
		
		try
		{
			ELMap jsonMap_ = new ELMap (Utils.JsonSerializer.Decode(jsonString_) as Hashtable);
			ELMap jsonMapRequired_ = jsonMap_.GetProperty("Required") as ELMap;
			jsonMap_ = jsonMap_.GetProperty("Response") as ELMap;
			jsonMap_ = jsonMap_.GetProperty ("data") as ELMap;
			PopulateGlobalLB(jsonMap_);
		}
		catch (Exception e)
		{
			print ("Exception: "+e);
		}
		
		// The loading indicator is hidden after parsing, even if parsing threw.
		GFUtil.ShowLoadingIndicator (false);
		yield return null;
	}
	
	private void PopulateGlobalLB (ELMap jsonMap_) {
		IList topScores = jsonMap_.GetIList("top_scores");

		if (topScores != null) {
			foreach (ELMap elMap in topScores) 
			{
				LbItemModel itemModel = new LbItemModel(elMap);
				Singleton<LBHandler>.Instance.GetGlobalList().Add(itemModel);
			}	
		}
		
		ELMap myScoreMap = jsonMap_.GetProperty("my_score") as ELMap;
		if(myScoreMap != null)
		{
			Singleton<LBHandler>.Instance.myScore = myScoreMap.GetIntValueForKey ("score",0);
		}
		// A missing "myrank" key stores 0 as the global rank.
		int myRank = jsonMap_.GetIntValueForKey("myrank",0);
		Singleton<LBHandler>.Instance.myGlobalRank = myRank;
		DisplayGlobalList ();
		// The rank label is refreshed here because GlobalButtonClick's SwitchMyRank ran before
		// this response arrived.
		ShowMyLbRankInfo();
	}
}
