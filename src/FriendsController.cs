/*
 * Runs a friends panel that slides up from below and fills two grids, friends and followers, with
 * cells built from one prefab. When closed, it slides away and destroys itself. Start picks a path
 * from the social-network session. With the friends permission it lists stored cloud entries; with
 * only the email permission it requests the friends permission; otherwise it shows a connect cell
 * and the NPC, plus stored entries on later opens. After a login from the connect button, the
 * login event sets a flag that Update consumes once to fetch friends from the network. The
 * friends-grid fillers share addedFriendFollowersId, so an id gets at most one cell there; the
 * followers grid has no such check.
 */
using UnityEngine;
using _SysNs;
using System.Collections.Generic;
using System;

public class FriendsController : GlobalNotificationListener
{
	[SerializeField]
	private GameObject rewards;
	[SerializeField]
	private  UILabel noFollowMessageLabel;

	public GameObject friendsContainer;
	/// <summary>
	/// Static, so it outlives this panel: once set by the login event, later login events no longer
	/// schedule a friends fetch while the app runs.
	/// </summary>
	public static bool isLoginPermissionAssigned;
	/// <summary>
	/// Set by the login event and cleared by Update, which then fetches friends once the session is
	/// valid.
	/// </summary>
	private bool canFriendsShown = false;

	[SerializeField]
	private  GameObject noFriendMessageLabel;
	[SerializeField]
	private GameObject inviteFriends;
	[SerializeField]
	private GameObject connectButton;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid friendgrid;
	[SerializeField]
	private UIGrid followergrid;

	[SerializeField]
	private UISprite tabFriendButtonsprite;
	[SerializeField]
	private UISprite tabFollowButtonsprite;

	[SerializeField]
	private GameObject friendsGrid;
	[SerializeField]
	private GameObject followersGrid;
	/// <summary>
	/// The camera object found by name in Start. While shouldClosedraggablePanel is set, any move
	/// away from the recorded position closes this panel in Update.
	/// </summary>
	private GameObject draggablePanel;
	private Vector3 draggablePanelPositionOnStoreOpen;
	public bool shouldClosedraggablePanel = false;

	public bool resultArrived = false;
	public bool failedReturnParse = false;
	
	private List<string> friendsList;
	/// <summary>
	/// Ids that already have a cell in the friends grid, the NPC id included. AddNPC,
	/// PopulateFriendsList, AddFriendsWhomIFollow and AddFacebookFriends all check and extend it.
	/// Nothing here clears it, so refilling the same instance adds no second cell for an id.
	/// </summary>
	private List<string> addedFriendFollowersId =new List<string>();
	/// <summary>
	/// Set in Start to the panel started most recently; InviteButtonClicked calls through it.
	/// </summary>
	public static FriendsController instance = null;
	
	protected override void Start()
	{
		instance = this;
		
		
		// Selects the friends tab, which also activates the rewards prompt; the check below may
		// hide it again.
		FriendsButtonClick ();
		// Starts 500 units down, so the 0.2 s tween, after a 0.1 s delay, slides the container up
		// to the origin.
		friendsContainer.transform.localPosition=new Vector3(0,-500,0);

		LeanTween.moveLocal (friendsContainer, new Vector3 (0, 0, 0), (0.2f)).setDelay (0.1f).setEase (LeanTweenType.easeOutSine);

		draggablePanel=GameObject.Find("Camera GameField");
		draggablePanelPositionOnStoreOpen=draggablePanel.transform.localPosition;

		base.Start();

		// The connect reward was already paid, so the prompt just shown by FriendsButtonClick is
		// hidden.
		if(PlayerPrefs.HasKey("FbConnectReward"))
		{
			rewards.SetActive(false);
		}

		DoFacebookAction();
	}

	private void DoFacebookAction()
	{
		if(FacebookCombo.isSessionValid())
		{
			GlobalNotifier.Notify(GlobalNotifier.NotificationId.FacebookConnected);
		}
		
		//if we have user_friends permission
		if(FacebookCombo.isSessionValid() && isPermissionGranted("user_friends"))
		{
			ShowFriends();
			ShowConnectButton(false);
		}
		//we are connected, but do not have user_friends, so ask for it and show results
		else if(FacebookCombo.isSessionValid() && isPermissionGranted("email"))
		{
			string[] reqList = { "user_friends" };
			// The session is valid but lacks the friends permission, so only that permission is
			// requested. The connect button stays hidden.
			FacebookCombo.reauthorizeWithPublishPermissions(reqList,FacebookSessionDefaultAudience.Everyone);
			ShowConnectButton(false);
		}
		else
		{
			// The first time this key is missing, it is set to 1. That open shows only the connect
			// cell and the NPC, and every stored follow is removed; later opens list the stored
			// entries instead.
			if (!PlayerPrefs.HasKey ("Is_New_Build")) {
				PlayerPrefs.SetInt ("Is_New_Build",1);
				AddConnectCell ();
				AddNPC ();
				Singleton<FollowFriendCloudController>.Instance.UnfollowAllFriends ();

			} else {
				ShowConnectButton (false);
			
			
				// Resets the IsFollowFriendCopied flag to 0 on each disconnected open after the
				// first.
				PlayerPrefs.SetInt ("IsFollowFriendCopied", 0);
				AddConnectCell ();
				AddNPC ();

				AddFacebookFriends ();
				AddFriendsWhomIFollow ();
				PopulateFollowersList ();
			}
		}
	}
	
	private void ReadFacebookData(FacebookMeResult result)
	{
		if(result!=null)
		{
			GameManager.Instance.ShowFacebookGameUI();
		}
	}
	
	void Update()
	{
		
		// The flag is cleared before the fetch, so it runs once. Until the session becomes valid,
		// the check simply repeats every frame.
		if(canFriendsShown && FacebookCombo.isSessionValid())
		{
			canFriendsShown = false;
			ShowFriendsList();
			
			GFUtil.ShowLoadingIndicator(true,false);
			
			FacebookExt.ReadFacebookData(ReadFacebookData);
		}
		// Closes the panel once the camera has moved from where it stood when Start ran.
		if (draggablePanel && shouldClosedraggablePanel && draggablePanel.transform.localPosition != draggablePanelPositionOnStoreOpen)
		{
			CloseFriendsFromButton();
		}

	}
	
	private void ShowConnectButton(bool val)
	{	
		connectButton.SetActive(val);		
	}
	
	private void ShowFriendsList()
	{
		GetFriends();
	}
	
	public void ConnectButtonClicked()
	{
		ShowConnectButton(false);
		
		GameManager.Instance.isLoading = true;
		
		Login();		
	}
	
	private void Login()
	{
		string[] permissionList = { "email", "user_friends" };
	
		FacebookCombo.loginWithReadPermissions(permissionList);
		
		// The handler is added right after the login request. It schedules the friends fetch only
		// while isLoginPermissionAssigned is still false.
		FacebookManager.preLoginSucceededEvent += () => 
		{ 
			if(!isLoginPermissionAssigned)
			{				
				GFUtil.ShowLoadingIndicator(true,false);				
				canFriendsShown = true;
				
				isLoginPermissionAssigned = true;
			}
		};
		
	}
	
	public void InviteFriends()
	{
		string title = "Invite a Friend to Play!";
		string message = "Join me in playing a new game!";
		{
			Dictionary<string,string> parameters = new Dictionary<string, string>
			{
				{"message", message},
				{"title", title}
			};
			FacebookCombo.showDialog("apprequests",parameters);
		}
	}
	
	private void GetFriends()
	{
		// Asynchronous: on error it only logs and adds no cells; otherwise PopulateFriendsList
		// receives the result.
		Facebook.instance.getFriends ((error, friends) =>
		                              {
			if (error != null) 
			{
				Debug.LogError("error fetching friends: " + error);
				return;
			}
			
			PopulateFriendsList(friends);
		});
	}
	
	/// <summary>
	/// Fills both grids from stored cloud data, NPC first; the shared id list keeps repeated ids
	/// out of the friends grid.
	/// </summary>
	private void ShowFriends()
	{	
		AddNPC();
		AddFacebookFriends ();
		AddFriendsWhomIFollow();
		PopulateFollowersList();
	}
	
	/// <summary>
	/// This runs after a fresh login. The NPC cell is added here unless already listed, and
	/// addedFriendFollowersId dedupes social-network friends against entries already listed. The NPC
	/// id is also kept in that list.
	/// </summary>
	private void PopulateFriendsList(FacebookFriendsResult friends)
	{
		// Rebuilt on each fetch and holds only the ids that got a cell in this call.
		friendsList = new List<string>();
		
		AddNPC();		
		
		// An empty result only shows the no-friends message; followed users and followers are not
		// added on this path.
		if(friends.data.Count > 0)
		{
			foreach (FacebookFriend friend in friends.data)
			{
				if(addedFriendFollowersId.Contains(friend.id))
				{
					continue;
				}
				addedFriendFollowersId.Add(friend.id);
				GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell" )) as GameObject;
				
				if(cell!=null && friendgrid!=null)
				{
					cell.transform.parent=friendgrid.transform;
					cell.transform.localPosition = Vector3.zero;
					cell.transform.localScale = Vector3.one;
					
					
					FriendItem friendItem=cell.GetComponent<FriendItem>();
					if(friendItem!=null)
					{
						friendItem.facebookId = friend.id;
						string name = friend.name;
						// Only the first word is shown, so "Ann Lee" becomes "Ann". A one-word
						// name leaves the prefab's label text unchanged.
						if (name.Contains(" "))
						{
							string[] fname = name.Split(' ');
							friendItem.friendName.text = fname[0];
						}
						
						friendItem.friendScrollView.scrollView=scrollView;
						
						GFUtil.ShowProfileImage(friend.id,friendItem.friendImage);	
						
						friendsList.Add(friend.id);
					}
				}
				
				
			}
			// Runs after the fetched friends, so when a followed user has the same id as a network
			// friend, the network cell is the one kept.
			AddFriendsWhomIFollow();
			PopulateFollowersList ();
			// Reposition lays out the new children; any exception it throws is only logged.
			try
			{
				friendgrid.Reposition();
			}
			catch (System.Exception ex)
			{
				Debug.Log("exception of NGUI scroll view is "+ex.Message);
			}
		}
		else
		{
			noFriendMessageLabel.SetActive(true);
		}
	}
	
	private void PopulateFollowersList()
	{
		
		// No id check here: followers go to their own grid whatever the friends grid already
		// holds.
		foreach(FollowFriendModel followFriend in Singleton<FollowFriendCloudController>.Instance.GetFriendsListWhoFollowMe())
		{
			
			GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell"))as GameObject;
			if(cell!=null && followergrid!=null)
			{
				cell.transform.parent=followergrid.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				FriendItem friendItem=cell.GetComponent<FriendItem>();
				if(friendItem!=null)
				{
					friendItem.facebookId = followFriend.userId;
					string name = followFriend.userName;
					if (name!=null)
					{
						friendItem.friendName.text = name;
					}
					
					friendItem.friendScrollView.scrollView=scrollView;
					
					GFUtil.ShowProfileImage(followFriend.userId,friendItem.friendImage);
				}
				
				
				// Marks followers flagged as needing help.
				if(followFriend.isNeedHelp)
				{
					friendItem.helpMark.enabled=true;
				}
				
			}
		}
		
		try
		{
			followergrid.Reposition();
		}
		catch (System.Exception ex)
		{
			Debug.Log("exception of NGUI scroll view is "+ex.Message);
		}
	}
	
	private void AddFriendsWhomIFollow()
	{
		
		// Same cell setup as AddFacebookFriends, from the list of users followed; ids already in
		// the friends grid are skipped.
		foreach(FollowFriendModel followFriend in Singleton<FollowFriendCloudController>.Instance.GetFollowFriends())
		{
			if(addedFriendFollowersId.Contains(followFriend.userId))
			{
				continue;
			}
			addedFriendFollowersId.Add(followFriend.userId);
			GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell")) as GameObject;
			if(cell!=null && friendgrid!=null)
			{
				cell.transform.parent=friendgrid.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				
				
				FriendItem friendItem=cell.GetComponent<FriendItem>();
				if(friendItem!=null)
				{
					friendItem.facebookId = followFriend.userId;
					string name = followFriend.userName;
					if (name!=null)
					{
						friendItem.friendName.text = name;
					}
					
					friendItem.friendScrollView.scrollView=scrollView;
					
					GFUtil.ShowProfileImage(followFriend.userId,friendItem.friendImage);
				}
				
				if(followFriend.isNeedHelp)
				{
					friendItem.helpMark.enabled=true;
				}
			}
		}
	}
	
	private void AddFacebookFriends()
	{
		// Stored friends from the cloud controller; each new id is recorded before its cell is
		// built.
		foreach(FollowFriendModel followFriend in Singleton<FollowFriendCloudController>.Instance.GetFacebookFriends())
		{
			if(addedFriendFollowersId.Contains(followFriend.userId))
				
			{
				continue;
			}
			addedFriendFollowersId.Add(followFriend.userId);
			GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell" )) as GameObject;
			if(cell!=null && friendgrid!=null)
			{
				cell.transform.parent=friendgrid.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				
				
				FriendItem friendItem=cell.GetComponent<FriendItem>();
				if(friendItem!=null)
				{
					friendItem.facebookId = followFriend.userId;
					string name = followFriend.userName;
					if (name!=null)
					{
						friendItem.friendName.text = name;
					}
					
					friendItem.friendScrollView.scrollView=scrollView;
					
					GFUtil.ShowProfileImage(followFriend.userId,friendItem.friendImage);
				}
				
				if(followFriend.isNeedHelp)
				{
					friendItem.helpMark.enabled=true;
				}
			}
		}
	}
	
	public void AddConnectCell()
	{
		// No connect cell is added while the game data reports IsOnFriend.
		if(GameController.GetGameDataController().IsOnFriend)
		{
			return;
		}
		GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookConnectCell" )) as GameObject;
			if(cell!=null && friendgrid!=null)
			{
				cell.transform.parent=friendgrid.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
			}
	}
	
	public void AddNPC()
	{
		// The id is recorded before the cell is built, so a later call returns early even if the
		// prefab failed to load.
		if(addedFriendFollowersId.Contains("NPC_FACEBOOK_USER_ID"))
		{
			return;
		}
		addedFriendFollowersId.Add("NPC_FACEBOOK_USER_ID");
		
		GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell" )) as GameObject;
		if(cell!=null && friendgrid!=null)
		{
			cell.transform.parent=friendgrid.transform;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale = Vector3.one;
			
			
			FriendItem friendItem=cell.GetComponent<FriendItem>();
			if(friendItem!=null)
			{
				// The NPC uses a fixed id. It is listed at most once.
				friendItem.facebookId = "NPC_FACEBOOK_USER_ID";
				// Only the first word of this fixed name is shown, by the same split as for
				// fetched friends.
				string name = "Tobin Marlow";
				if (name.Contains(" "))
				{
					string[] fname = name.Split(' ');
					friendItem.friendName.text = fname[0];
				}
				
				friendItem.friendScrollView.scrollView=scrollView;
				
				GFUtil.ShowProfileImage(friendItem.facebookId,friendItem.friendImage);
			}
			
			
			
		}
	}
	
	/// <summary>
	/// Adds two placeholder cells labelled "Invite Friends" and lays out the friends grid.
	/// </summary>
	private void PopulateFriendsDUMMY()
	{
		GameObject cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell" )) as GameObject;
		cell.transform.parent=friendgrid.transform;
		cell.transform.localPosition = Vector3.zero;
		cell.transform.localScale = Vector3.one;
		
		FriendItem friendItem=cell.GetComponent<FriendItem>();
		friendItem.friendName.text = "Invite Friends";
		friendItem.friendScrollView.scrollView=scrollView;
		
		cell = Instantiate(Resources.Load( "Prefabs/FacebookFriendCell" ) )as GameObject;
		cell.transform.parent=friendgrid.transform;
		cell.transform.localPosition = Vector3.zero;
		cell.transform.localScale = Vector3.one;
		
		friendItem=cell.GetComponent<FriendItem>();
		friendItem.friendName.text = "Invite Friends";
		friendItem.friendScrollView.scrollView=scrollView;
		
		try
		{
			friendgrid.Reposition();
		}
		catch (UnityException ex)
		{
			Debug.Log("exception of NGUI scroll view is "+ex.Message);
		}
	}
	
	/// <summary>
	/// Each permission entry is cast to string and matched by substring, so a name contained in a
	/// longer permission also counts. A null list means no permission.
	/// </summary>
	private bool isPermissionGranted(string permName)
	{
		List<object> permissions = FacebookCombo.getSessionPermissions();
		
		if(permissions == null)
		{
			return false;
		}
		
		foreach(object perm in permissions)
		{
			string prNew= (string)perm;
			if(prNew.Contains(permName))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// With a valid session this opens the invite dialog. Without one, it starts a login unless
	/// IsOnFriend is set, in which case it shows a message telling the player to connect first.
	/// </summary>
	void InviteButtonClicked()
	{
		Debug.Log("invite button clicked");
		
		if(FacebookCombo.isSessionValid())
		{
			instance.InviteFriends();
		}
		else if(!GameController.GetGameDataController().IsOnFriend)
		{
			ConnectButtonClicked();
		}
		else
		{
			GameController.PopupMessage("Facebook Not Connected","You must first connect to Facebook for using Invite feature. Go to settings and connect. Thanks! ","Ok");
		}
	}
	/// <summary>
	/// Slides the container back down over 0.2 s, re-enables grid touches, and destroys this panel
	/// 0.1 s later.
	/// </summary>
	public void CloseFriendsFromButton()
	{
		LeanTween.moveLocal (friendsContainer, new Vector3 (0, -500, 0), (0.2f)).setEase (LeanTweenType.easeOutSine);



		GameController.GridMovement.EnableTouches ();
		
		DeductionAnimation.instance.CleanMemoryAfterTime(2);
		Destroy (gameObject, 0.1f);
	}	
	
	/// <summary>
	/// Pays 500 cash, 10 diamonds and 200 exp at most once. The FbConnectReward key blocks repeat
	/// payments and also hides the rewards prompt in Start.
	/// </summary>
	private void AwardConnectReward()
	{
		if(!PlayerPrefs.HasKey("FbConnectReward"))
		{
			PlayerPrefs.SetInt("FbConnectReward",1);
			GameController.PopupMessage("Successfully Connected","You received 500 coins, 10 diamonds and 200 XP. Thanks for connecting!","Okay");

			GameController.AddData("cash",500);
			GameController.AddData("diamonds",10);
			GameController.AddData("exp",200);
		}
	}
	
	/// <summary>
	/// Closes the panel when the FriendsFarmSceneAwaken notification arrives.
	/// </summary>
	protected override void OnNotification (GlobalNotifier.NotificationId id) 
	{
		if (id == GlobalNotifier.NotificationId.FriendsFarmSceneAwaken) 
		{
			CloseFriendsFromButton();
		}
	}

	/// <summary>
	/// The active tab gets the light colour and the other tab the darker one; FollowersButtonClick
	/// swaps them.
	/// </summary>
	public void FriendsButtonClick()
	{
		friendsGrid.SetActive (true);
		followersGrid.SetActive (false);
		noFollowMessageLabel.enabled = false;
		rewards.SetActive (true);
		tabFollowButtonsprite.color=new Color (0.7f,0.5f,0.3f);
		tabFriendButtonsprite.color=new Color (0.9f,0.83f,0.63f);
	}

	public void FollowersButtonClick()
	{
		followersGrid.SetActive (true);
		friendsGrid.SetActive (false);
		tabFriendButtonsprite.color=new Color (0.7f,0.5f,0.3f);
		tabFollowButtonsprite.color=new Color (0.9f,0.83f,0.63f);
		// With no followers, the empty-followers message shows and the no-friends message is
		// hidden, so only one message is visible.
		if (Singleton<FollowFriendCloudController>.Instance.GetFriendsListWhoFollowMe().Count<1)
		{
			noFollowMessageLabel.enabled = true;
			noFriendMessageLabel.SetActive (false);
		
		} 
		 else
		 {
						noFollowMessageLabel.enabled = false;
		 }
		rewards.SetActive (false);
	}


}
