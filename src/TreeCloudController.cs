/*
 * Keeps the client-side state for the friend-helping and gift features: request flags and lists of
 * helpers, gifts and followers needing help. One shared instance, created when the class loads, is
 * reached through Instance. Requests go out through SCGameStateRequest as GET calls, and the
 * replies come back to the callbacks here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TreeCloudController {
    
   public bool isObjectIDRetrieved = false;
   public bool isTreeListArrived = false;
   public bool isHelperListArrived = false;
   public bool isUpdateTreeCallComplete = false;
   public bool giftCallComplete;
   public bool isHelpNeeded = false;
   
   private List<BoatHelperModel> completedOrdersByFreinds = new List<BoatHelperModel>();
   private List<BoatHelperModel> giftsRecived = new List<BoatHelperModel>();
   private List<string> followersWhoNeedHelp = new List<string>();
   
   /// <summary>
   /// Created eagerly, so Instance returns the same object from first access.
   /// </summary>
   private static TreeCloudController sInstance = new TreeCloudController();

    public static TreeCloudController Instance
    {
        get { return sInstance; }
    }

    public List<BoatHelperModel> GetGiftsList()
    {
        return giftsRecived;
    }
    
    public List<string> GetFollowersListWhoNeedHelps()
    {
        return followersWhoNeedHelp;
    }

  public void CompleteFriendOrderOnComplete(string response)
  {
      Debug.LogError("CompleteFriendOrderOnComplete :" + response);

      // The loading indicator is hidden for error and exception responses as well as on success.
      GFUtil.ShowLoadingIndicator(false, false);
  }
   
   public void CompleteFriendOrder(string userId, string friendId, string username, int orderIndex)
   {
      // Each text value is escaped for the query string, and a null value is sent as an empty
      // string; the reply goes to CompleteFriendOrderOnComplete.
      Singleton<SCGameStateRequest>.Instance.sendGetRequest("social/helped_friend?user_id="+ Uri.EscapeDataString(userId ?? string.Empty) +"&friend_id=" + Uri.EscapeDataString(friendId ?? string.Empty) + "&user_name=" + Uri.EscapeDataString(username ?? string.Empty) + "&item_index=" + orderIndex + "&tree=" + 1, CompleteFriendOrderOnComplete);
   }
   
   public void SendGiftOnComplete(string response)
   {
        Debug.LogError("SendGiftOnComplete :" + response);

        // The server replies with the literal words "error" or "exception" on failure.
        if (response.Equals("error") || response.Equals("exception")) {
           return;
         }
   }
}
