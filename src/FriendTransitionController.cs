/*
 * Switches the shared game scene between visiting a friend's farm and the player's own farm.
 * LoadFriendFarm hides the player's menu buttons, currency, customers, errand boy and experience
 * bar, shows the friend's name, picture and level, and schedules later checks by method name.
 * LoadMyFarmButtonClicked resets the tiles, restores all of that, settles the follow state and
 * reloads the farm. The follow button only toggles isFriendFollowed and its look; the matching
 * follow or unfollow request is sent on the way home by comparing that flag with the follow list.
 * isAchievementComplete is captured on entry so the achievement icon can be restored on exit.
 */
using UnityEngine;

public class FriendTransitionController : MonoBehaviour
{

    [SerializeField]
    private UISprite followButton;

    [SerializeField]
    private UILabel followLabel;

    [SerializeField]
    private GameObject[] menusButton;

    [SerializeField]
    private GameObject homeButton;

    [SerializeField]
    private GameObject wholeGameCollider;

    [SerializeField]
    private Texture defaultTexture;

    [SerializeField]
    private Transform TilesParent;

    [SerializeField]
    private GameObject myPlane, friendPlane;

    [SerializeField]
    private GameObject myBoat, friendBoatLocked, friendBoatUnLocked;

    [SerializeField]
    private GameObject giftBox;

    [SerializeField]
    private Transform customers;

    [SerializeField]
    private GameObject coinsAndDiamonds;

    [SerializeField]
    private UILabel experienceBarLabel1;

    [SerializeField]
    private UILabel experienceBarLabel2;

    [SerializeField]
    private UISprite experienceBarSprite1, experienceBarSprite2, experienceBarSprite3, experienceBarSprite4;

    [SerializeField]
    private GameObject experienbarComplete;

    [SerializeField]
    private Transform errandBoy;

    [SerializeField]
    private GameObject friendDetails;

    [SerializeField]
    private UILabel friendlevel;

    [SerializeField]
    private UITexture friendTexture;

    [SerializeField]
    private UILabel friendname;

    /// <summary>
    /// Both flags persist for the whole visit: they are set on entry, by CheckFollowButtonState or
    /// by the follow button, and read when returning home.
    /// </summary>
    private bool isAchievementComplete = false, isFriendFollowed = false;

    public void LoadFriendFarm(string fbid, string fbname)
    {
        GameController.GridMovement.sceneCamera.gameObject.transform.localPosition = new Vector2(450, -428);
        if (FriendsController.instance != null)
        {
            FriendsController.instance.CloseFriendsFromButton();
        }
        isAchievementComplete = GameController.isAchievementCompleted();
        if (isAchievementComplete)
        {
            GameController.ShowAchievementIcon(false);
        }
        DisableAllMenuButtons(true);
        homeButton.SetActive(true);
        HideCustomers(true);
        HideCoinsAndDiamonds(true);
        HideErrandBoy(true);
        HideExperienceBar(true);
        ShowFriendDetail(fbid, fbname);
        if (giftBox != null)
        {
            giftBox.SetActive(false);
        }
        CheckForBoatAvailability();
        GFUtil.GetRSSController().CheckForExclaimnationMark();
        // Invoke looks methods up by name, so renaming CheckForOpenAnythingAtFriend,
        // CheckFollowButtonState or ShowLevel silently stops these delayed calls.
        Invoke("CheckForOpenAnythingAtFriend", 1f);
        Invoke("CheckFollowButtonState", 2f);
    }

    private void CheckForBoatAvailability()
    {
        // The friend's boat is considered only at neighbour level 22 or above with boatState 3.
        if (GameStateManager.Instance().Neighbour.Level >= 22)
        {
            if (GameStateManager.Instance().Neighbour.boatState == 3)
            {
                DisplayBoatIfAvailable();
            }
        }
    }

    private void CheckFollowButtonState()
    {
        // Seeds isFriendFollowed from the stored follow list two seconds after entering, so the
        // button starts in the matching state.
        if (Singleton<FollowFriendCloudController>.Instance.IsFriendExistsInFollowList(GameController.FRIEND_FACEBOOK_ID) != null)
        {
            isFriendFollowed = true;

            followButton.color = Color.grey;
            followLabel.text = "Unfollow User";
        }
        else
        {
            isFriendFollowed = false;

            followButton.color = Color.white;
            followLabel.text = "Follow User";
        }
    }

    private void CheckForOpenAnythingAtFriend()
    {
        if (FriendLoader.OPEN_WINDOW_ON_FRIEND.Equals("RSS"))
        {
            RSSController rssController = GFUtil.GetRSSController();
            if (rssController != null)
            {
                rssController.OnClick();
            }
        }
        // Cleared whether or not a window opened, so the request applies to one visit only.
        FriendLoader.OPEN_WINDOW_ON_FRIEND = string.Empty;
    }

    private void LoadMyFarm()
    {
        // The camera goes to the same fixed position as when entering a friend's farm.
        GameController.GridMovement.sceneCamera.gameObject.transform.localPosition = new Vector2(450, -428);
        homeButton.SetActive(false);
        DisableAllMenuButtons(false);
        if (giftBox != null)
        {
            giftBox.SetActive(true);
        }
        wholeGameCollider.SetActive(false);
        ShowFriendPlaneAndBoat(false);
        HideCustomers(false);
        HideCoinsAndDiamonds(false);
        HideErrandBoy(false);
        HideExperienceBar(false);
        HideFriendDetails();
        GameObject friendController = GameObject.Find("UI Facebook Friends");
        if (friendController != null)
        {
            friendController.GetComponent<FriendsController>().CloseFriendsFromButton();
        }
        if (isAchievementComplete)
        {
            GameController.ShowAchievementIcon(true);
        }
        GFUtil.GetRSSController().CameBackFromFriend();
        // Availability is cleared so the flag set during the visit does not carry over to the home
        // farm.
        BoatOrderCloudController.Instance.isBoatAvailabe = false;

        // Hides the loading indicator shown in LoadMyFarmButtonClicked one second later.
        Invoke("HideLoadingWhenBackOnHome", 1f);

    }

    private void HideLoadingWhenBackOnHome()
    {
        GFUtil.ShowLoadingIndicator(false, false);
    }

    private void DisableAllMenuButtons(bool val)
    {
        foreach (GameObject button in menusButton)
        {
            // true hides every menu button; false shows them all.
            button.SetActive(!val);
        }
    }

    private void ResetTiles()
    {
        // Only active tiles are reset, because inactive children are excluded.
        TileController[] tiles = TilesParent.GetComponentsInChildren<TileController>(false);
        foreach (TileController tile in tiles)
        {
            tile.ResetTile();
        }
    }

    public void LoadMyFarmButtonClicked()
    {

        // Tiles are reset and the home UI restored before the follow state is synced and the farm
        // reloads.
        GFUtil.ShowLoadingIndicatorForFriend(true);
        ResetTiles();
        LoadMyFarm();

        friendTexture.mainTexture = defaultTexture;
        CheckForFollowFriend();
        GFUtil.LoadFarm();
    }

    private void CheckForFollowFriend()
    {
        // A request is sent only when the flag and the list disagree. Followed but absent sends a
        // follow with a one-entry friends JSON and adds the model locally; not followed but
        // present sends an unfollow with the id and removes it. If they agree, nothing is sent.
        if (isFriendFollowed)
        {
            FollowFriendModel isExists = Singleton<FollowFriendCloudController>.Instance.IsFriendExistsInFollowList(GameController.FRIEND_FACEBOOK_ID);
            if (isExists == null)
            {
                string friendName = string.Empty;
                if (FacebookCombo.isSessionValid())
                {
                    friendName = GameController.FRIEND_FACEBOOK_NAME;
                }
                else
                {
                    friendName = GameStateManager.Instance().Neighbour.UserName;
                }
                string friends = "{\"friends\":[{\"user_id\":\"" + GameController.FRIEND_FACEBOOK_ID + "\",\"user_name\":\"" + Utils.JsonSerializer.Escape(GameController.FRIEND_FACEBOOK_NAME) + "\"}]}";
                // The local list is updated right after the request, so later
                // IsFriendExistsInFollowList checks see the change without refetching.
                Singleton<FollowFriendCloudController>.Instance.FollowFriend(GameController.GetUserId(), friends);
                Singleton<FollowFriendCloudController>.Instance.GetFollowFriends().Add(new FollowFriendModel(GameController.FRIEND_FACEBOOK_ID, GameController.FRIEND_FACEBOOK_NAME, false));
            }
        }
        else
        {
            FollowFriendModel isExists = Singleton<FollowFriendCloudController>.Instance.IsFriendExistsInFollowList(GameController.FRIEND_FACEBOOK_ID);
            if (isExists != null)
            {
                string friends = "{\"friendIds\":[\"" + GameController.FRIEND_FACEBOOK_ID + "\"]}";
                Singleton<FollowFriendCloudController>.Instance.UnFollowFriend(GameController.GetUserId(), friends);
                Singleton<FollowFriendCloudController>.Instance.GetFollowFriends().Remove(isExists);
            }
        }
    }

    /// <summary>
    /// Only the friend's level picks the boat here: at 22 or above the unlocked boat shows, below
    /// it the locked one. false hides both friend boats and restores the player's plane and boat.
    /// </summary>
    private void ShowFriendPlaneAndBoat(bool val)
    {
        myPlane.SetActive(!val);
        friendPlane.SetActive(val);
        myBoat.SetActive(!val);
        if (val)
        {
            if (GameStateManager.Instance().Neighbour.Level >= 22)
            {
                friendBoatLocked.SetActive(false);
                friendBoatUnLocked.SetActive(true);
            }
            else
            {
                friendBoatLocked.SetActive(true);
                friendBoatUnLocked.SetActive(false);
            }
        }
        else
        {
            friendBoatLocked.SetActive(false);
            friendBoatUnLocked.SetActive(false);
        }
    }

    private void HideCustomers(bool val)
    {
        if (val)
        {
            // Moved far out of view instead of deactivated, so the objects stay active; false
            // returns them to their parent's origin.
            customers.localPosition = new Vector3(7000, 7000, 0);
        }
        else
        {
            customers.localPosition = Vector3.zero;
        }
    }

    private void HideCoinsAndDiamonds(bool val)
    {
        coinsAndDiamonds.SetActive(!val);
    }

    private void HideErrandBoy(bool val)
    {
        if (val)
        {
            errandBoy.localPosition = new Vector3(7000, 7000, 0);
        }
        else
        {
            errandBoy.localPosition = Vector3.zero;
        }
    }

    private void HideExperienceBar(bool val)
    {
        experienceBarLabel1.enabled = !val;
        experienceBarLabel2.enabled = !val;
        experienceBarSprite1.enabled = !val;
        experienceBarSprite2.enabled = !val;
        experienceBarSprite3.enabled = !val;
        experienceBarSprite4.enabled = !val;

        experienbarComplete.SetActive(!val);
    }

    private void HideFriendDetails()
    {
        friendDetails.SetActive(false);
        // Stops the repeating ShowLevel started in ShowFriendDetail.
        CancelInvoke("ShowLevel");
    }

    private void ShowFriendDetail(string fbid, string fbname)
    {
        friendDetails.SetActive(true);
        friendname.text = fbname;
        GFUtil.ShowProfileImage(fbid, friendTexture);
        CancelInvoke("ShowLevel");
        // Refreshes the friend's level every 3 s after a 1 s delay. ShowLevel also reapplies
        // ShowFriendPlaneAndBoat, so a boat state set by DisplayBoatIfAvailable lasts only until
        // the next tick.
        InvokeRepeating("ShowLevel", 1f, 3f);
        // NPC farms get no follow button or label.
        if (GFUtil.isNPC(fbid))
        {
            followButton.enabled = false;
            followLabel.enabled = false;
        }
        else
        {
            followButton.enabled = true;
            followLabel.enabled = true;
        }
    }

    private void ShowLevel()
    {
        friendlevel.text = (GameStateManager.Instance().Neighbour.Level) + string.Empty;
        ShowFriendPlaneAndBoat(true);
    }

    public void FollowFriendButtonClicked()
    {
        // Only the local flag and the button's look change here; the server is updated by
        // CheckForFollowFriend when going home.
        GFUtil.ShowFarmNamePopup();
        if (isFriendFollowed)
        {
            isFriendFollowed = false;
            followButton.color = Color.white;
            followLabel.text = "Follow User";
        }
        else
        {
            isFriendFollowed = true;
            followButton.color = Color.gray;
            followLabel.text = "Unfollow User";
        }
    }

    private void DisplayBoatIfAvailable()
    {
        if (GameController.GetGameDataController().IsOnFriend && BoatManager.getInstance() != null && BoatManager.getInstance().boatModel != null)
        {
            long remainingtime = GFUtil.getRemainingTime(BoatManager.getInstance().boatModel.arrivalTime, BoatManager.getInstance().boatModel.departureTime);
            // A remaining time above 50 counts as available: 51 shows the unlocked boat, while 50
            // shows the locked one.
            if (remainingtime > 50L)
            {
                BoatOrderCloudController.Instance.isBoatAvailabe = true;
            }
            else
            {
                BoatOrderCloudController.Instance.isBoatAvailabe = false;
            }
            if (BoatOrderCloudController.Instance.isBoatAvailabe)
            {
                myBoat.SetActive(false);
                friendBoatUnLocked.SetActive(true);
                friendBoatLocked.SetActive(false);
            }
            else
            {
                friendBoatUnLocked.SetActive(false);
                friendBoatLocked.SetActive(true);
            }
        }
    }

    private void Update()
    {
        // Runs every frame, so the player's own boat stays hidden for the whole visit to a
        // friend's farm.
        if (GameController.GetGameDataController().IsOnFriend)
        {
            myBoat.SetActive(false);
        }
    }
}
