/*
 * Sends boat-order social requests to the game server as GET calls with query strings: marking a
 * friend's order as helped, sending a gift to a helper, listing received gifts and claiming them
 * all. Every request goes through SCGameStateRequest with a string callback. The helped-order and
 * gift-sent replies are only logged here, while the gift-list and claim replies go to callbacks
 * the caller supplies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BoatOrderCloudController
{
    #region Singleton
    /// <summary>
    /// Built once when the type is initialised, so Instance never returns null.
    /// </summary>
    private static BoatOrderCloudController sInstance = new BoatOrderCloudController();
    public static BoatOrderCloudController Instance
    {
        get { return sInstance; }
    }
    #endregion

    public bool isObjectIDRetrieved = false;
    public bool isBoatOrderArrived  = false;
    public bool isHelperListArrived = false;
	public bool isUpdateBoatOrderCallComplete = false;

    public bool giftCallComplete = false;
	public bool isBoatAvailabe = false;

	private List<BoatHelperModel> completedOrdersByFreinds = new List<BoatHelperModel>();

    private List<BoatHelperModel> giftsRecived = new List<BoatHelperModel>();

    /// <summary>
    /// Returns the stored list itself, so callers share any changes made to it.
    /// </summary>
    public List<BoatHelperModel> GetGiftsList()
    {
        return giftsRecived;
    }

    //MARK: SERVER RETREIVAL METHODS


    public void CompleteFriendOrderOnComplete(string response)
    {
        Debug.LogError("CompleteFriendOrderOnComplete :" + response);
        // The loading indicator is hidden on success and on the failure bodies "error" and
        // "exception" alike.
        GFUtil.ShowLoadingIndicator(false);
    }

    public void CompleteFriendOrder(string userId, string friendId, string username, int orderIndex)
    {
        // The user name is URL-escaped so characters such as spaces or '&' do not break the query
        // string.
        var userNameR = WWW.EscapeURL(username);


        // The request always carries boat=1, and the order index goes in as item_index.
        Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/helped_friend?user_id=" + userId
            + "&friend_id=" + friendId + "&user_name=" + userNameR
            + "&item_index=" + orderIndex + "&boat=" + 1, CompleteFriendOrderOnComplete);
    }
    public void GetHelpedOrdersListByFriends(string userId)
    {



    }

    public void SendGiftOnComplete(string response)
    {
        Debug.LogError("SendGiftOnComplete :" + response);
        if (response.Equals("error") || response.Equals("exception"))
        {
            return;
        }
    }

    public void SendGiftToHelperFriend(string userid, string friendid, string username)
    {
        var userNameR = WWW.EscapeURL(username);
        Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/gift_sent_to_friend_id?user_id=" + userid
           + "&friend_id=" + friendid + "&user_name=" + userNameR, SendGiftOnComplete);

    }

    public void CheckForGift(string userid, System.Action<string> CheckGiftComplete)
    {

        // The reply string goes straight to the caller's callback, which has to do any parsing.
        Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/helped_gift_list?user_id=" + userid, CheckGiftComplete);

    }

    public void ClaimAllPrizes(string userId, System.Action<string> ClaimPrizesComplete)
    {

        Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/claim_all_gifts?user_id=" + userId, ClaimPrizesComplete);
    }
}
