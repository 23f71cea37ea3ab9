/*
 * Slot cell that unlocks a free stall slot once the player has enough Facebook friends. The friend
 * count is fetched once, cached in the static haveFriendsCount and reused by later instances;
 * without a valid session Start sets nothing up. UpdateFriendCount compares the count with
 * friendsForNewSlot and either enables the button or shows how many more friends are needed. A tap
 * in the own city adds the slot within the 30-slot cap and runs the comparison again.
 */
using System;
using UnityEngine;

public class RSSFriendsSlot : MonoBehaviour
{
    [SerializeField]
    UILabel friendCountLabel;

    [SerializeField]
    UILabel friendTextLabel1;

    [SerializeField]

    UILabel friendTextLabel2;

    [SerializeField]
    UISprite friendbuttonBG;

    /// <summary>
    /// -1 means not fetched yet. The value is shared by all instances, and Start fetches only while
    /// it is -1.
    /// </summary>
    static int haveFriendsCount = -1;

    /// <summary>
    /// False until UpdateFriendCount enables the button. FriendCellOnClick ignores taps while it is
    /// false, which includes the case of no valid session.
    /// </summary>
    bool isFriendAvailable;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if(!FacebookCombo.isSessionValid())
        {
            return;
        }
        if(haveFriendsCount == -1)
        {
            GetFriendsCount();
        }
        else
        {
            UpdateFriendCount(haveFriendsCount);
        }
    }


    /// <summary>
    /// Updates the friend count since no of friends are required to unlock the slot to add items in RSS.
    /// </summary>
    void UpdateFriendCount(int friendCount)
    {
        haveFriendsCount =  friendCount;
        // For example, with 10 friends needed and 7 friends, the button is disabled and the label
        // shows 3. A count of -1 shows the full requirement.
        if(friendCount >= RSSManager.getInstance().GetRSSModel().friendsForNewSlot)
        {
            EnableFriendButton(true);
        }
        else
        {
            EnableFriendButton(false);
            int count = 0;
            if(friendCount != -1)
            {
                count =  RSSManager.getInstance().GetRSSModel().friendsForNewSlot - friendCount;
            }
            else
            {
                count =  RSSManager.getInstance().GetRSSModel().friendsForNewSlot;
            }
            UpdateFriendCountLabel(count);
        }
    }

    void UpdateFriendCountLabel(int count)
    {
        friendCountLabel.text =  count +"";
    }

    void EnableFriendButton(bool val)
    {
        if(val)
        {
            friendbuttonBG.color = Color.white;
            isFriendAvailable = val;
            friendTextLabel2.text = "Add Free Slot";
            friendTextLabel1.text = string.Empty;
            friendCountLabel.text = string.Empty;
        }
        else
        {
            friendbuttonBG.color = Color.grey;
            isFriendAvailable = val;
            friendTextLabel1.text = "Need";
            friendTextLabel2.text = "new friends to unlock";
        }
    }

    public void FriendCellOnClick()
    {
        AudioBox.PlayAudio("tap");
        if(GameController.GetGameDataController().IsOnFriend)
        {
            return;
        }
        if(!isFriendAvailable)
        {
            return;
        }
        if(RSSManager.getInstance().GetRSSModel().slotsCount >= 30)
        {
            GameController.PopupMessage("Max Limit Reached","You already have Maximum Slots","Ok");
        }
        else
        {
            RSSManager.getInstance().AddNewSlotAgainstFriends();
            AddNewSlot();
        }
    }

    void AddNewSlot()
    {
        AudioBox.PlayAudio("sell");
        GameObject rss_object = GameObject.FindGameObjectWithTag("RSSPrefab");
        if(rss_object != null)
        {
            RoadSideView view = rss_object.GetComponent<RoadSideView>();
            if(view != null)
            {
                view.AddNewSlot();
            }
        }
        // Runs again with the cached count so the button reflects friendsForNewSlot as it stands
        // after AddNewSlotAgainstFriends.
        UpdateFriendCount(haveFriendsCount);
    }

    public void GetFriendsCount()
    {
        // On error this only logs, leaving the cache at -1 and the button in its prefab state. On
        // success the number of returned friends becomes the count.
        Facebook.instance.getFriends((error, friends) => {
            if (error != null) {
                Debug.LogError("error fetching friends: " + error);
                return;
            }
            UpdateFriendCount(friends.data.Count);
        });
    }
}
