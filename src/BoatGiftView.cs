/*
 * Shows the boat gifts other players left for the current user and pays out a coin and experience
 * reward for them. On Start, in the player's own city, the gift list comes from
 * BoatOrderCloudController and grid touches are disabled. PopulateFriends then computes the reward
 * and adds one item view per distinct friendId, each told how many gifts that friend sent.
 * ClaimPrizes asks the server to claim everything. On success, ClaimPrizesComplete adds the stored
 * wonCoins and wonExps to the player's data, re-enables touches, plays the reward animation and
 * closes the view.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoatGiftView : MonoBehaviour
{
    [SerializeField]
    GameObject boatGiftItemPrefab;

    [SerializeField]
    CloseAndScaleButton closeAndScaleButton;

    [SerializeField]
    UILabel rewardedCoins;

    [SerializeField]
    UILabel rewardedExp;

    [SerializeField]
    Transform boatGiftItemParent;

    /// <summary>
    /// Gift records from the cloud controller. This stays null while visiting a friend, in which
    /// case PopulateFriends logs an error and adds no items.
    /// </summary>
    List<BoatHelperModel> itemlist;

    /// <summary>
    /// Friend ids that already have an item view, so a friend who sent several gifts appears only
    /// once.
    /// </summary>
    List<string> friendIds;

    /// <summary>
    /// Coins paid per person, where a person is counted as a pair of gifts in
    /// CalculateCoinsAndExps.
    /// </summary>
    int perPersonCoinReward = 30;

    int perPersonExpReward = 15;

    /// <summary>
    /// Delay passed to the first reward animation. ShowCoinAndExpAnimation adds 0.8 to it before
    /// the experience animation so the two are staggered.
    /// </summary>
    float tra = 0.3f;

    public OnCloseBoatGift onCloseBoatGift;

    /// <summary>
    /// Set by CalculateCoinsAndExps and read only when the claim succeeds. These are the amounts
    /// added to cash and exp.
    /// </summary>
    int wonCoins;

    int wonExps;

    void Start()
    {
        // Visiting a friend leaves itemlist null and touches enabled.
        if(!GameController.GetGameDataController().IsOnFriend)
        {
            itemlist = BoatOrderCloudController.Instance.GetGiftsList();
            // Touches stay disabled until a successful claim calls EnableTouches.
            DisableTouches();
        }
        PopulateFriends();
    }

    void DisableTouches()
    {
        GameController.GridMovement.DisableTouchesCount();
    }

    /// <summary>
    /// Persons are half the gift total with integer division. For example, 5 gifts give 2 persons,
    /// so 60 coins and 30 exp. A single gift gives 30 coins and leaves wonExps at 0 with the exp
    /// label untouched. Zero gifts changes nothing.
    /// </summary>
    void CalculateCoinsAndExps(int totalGifts)
    {
        if(totalGifts > 1)
        {
            int persons = (int) totalGifts/2;
            wonCoins = perPersonCoinReward*persons;
            wonExps = perPersonExpReward * persons;
            rewardedCoins.text = wonCoins +"";
            rewardedExp.text = wonExps + "";
            rewardedCoins.gameObject.SetActive(true);
            rewardedExp.gameObject.SetActive(true);
        }
        else if(totalGifts > 0)
        {
            wonCoins = perPersonCoinReward*1;
            rewardedCoins.text = wonCoins + "";
            rewardedCoins.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The reward is computed from the total record count, which includes repeats from the same
    /// friend, while only the first record per friendId gets an item view.
    /// </summary>
    void PopulateFriends()
    {
        friendIds = new List<string>();
        if(itemlist != null && itemlist.Count > 0)
        {
            CalculateCoinsAndExps(itemlist.Count);
            for (int i = 0; i< itemlist.Count; i++)
            {
                if(!friendIds.Contains(itemlist[i].friendId))
                {
                    AddItem(itemlist[i]);
                    friendIds.Add(itemlist[i].friendId);
                }
            }
        }
        else
        {
            Debug.LogError("Gift items list is null");
        }
        // Runs even when nothing was added, so the grid lays out whatever children it already has.
        RepositionNow();
    }

    /// <summary>
    /// Counts records whose friendId equals id, so three gifts from one friend give 3. The null
    /// test is on friendIds, which PopulateFriends creates before AddItem calls here, so the
    /// fallback of 1 is not reached on that path.
    /// </summary>
    int GetGiftCount(string id)
    {
        if(friendIds != null)
        {
            List<BoatHelperModel> tempList = itemlist.FindAll(s => s.friendId.Equals(id));
            return tempList.Count;
        }
        else
        {
            return 1;
        }
    }

    void AddItem(BoatHelperModel itemModel)
    {
        // Each item is parented under the grid, scaled 1.2 in x and y, placed at the parent's
        // origin and named after the running index counter.
        GameObject prefab = Instantiate(boatGiftItemPrefab) as GameObject;
        if(prefab != null)
        {
            prefab.transform.parent = boatGiftItemParent;
            prefab.transform.localScale = new Vector3(1.2f, 1.2f, 0.0f);
            prefab.transform.localPosition = Vector3.zero;
            prefab.name = index + "";
            BoatGiftItemView boatGiftItemView = prefab.GetComponent<BoatGiftItemView>();
            // The item gets the friend's total gift count, not just this one record.
            boatGiftItemView.UpdateView(itemModel, GetGiftCount(itemModel.friendId));
            index++;
        }
    }

    void RepositionNow()
    {
        UIGrid view_grid = boatGiftItemParent.GetComponent<UIGrid>();
        if(view_grid != null)
        {
            view_grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Running counter used for item names. It starts at 0 and grows by one per instantiated item.
    /// </summary>
    int index;

    public void CloseBoatGiftUI()
    {
        DeductionAnimation.instance.CleanMemoryAfterTime(0);
        closeAndScaleButton.Close();
    }

    /// <summary>
    /// Fires onCloseBoatGift whenever this object is destroyed, so the owner is notified however
    /// the view goes away.
    /// </summary>
    public void OnDestroy()
    {
        onCloseBoatGift();
    }

    public void ClaimPrizes()
    {
        // The loading indicator stays up until ClaimPrizesComplete hides it.
        GFUtil.ShowLoadingIndicator(true, false);
        BoatOrderCloudController.Instance.ClaimAllPrizes(GameController.GetUserId(), ClaimPrizesComplete);
    }

    public void ClaimPrizesComplete(string response)
    {
        Debug.LogError("CompleteFriendOrderOnComplete :"+response);
        GFUtil.ShowLoadingIndicator(false, false);
        // The server reports failure with the strings error or exception. On those the view stays
        // open, touches stay disabled and nothing is granted.
        if(response.Equals("error") || response.Equals("exception"))
            return;
        else
        {
            Debug.LogError("claim prizes called");
            // Clears the stored GF_Boat_Gift_Recived value once the claim has gone through.
            PlayerPrefs.SetString("GF_Boat_Gift_Recived", string.Empty);
            GameController.AddData("cash",wonCoins);
            GameController.AddData("exp",wonExps);
            GameController.GridMovement.EnableTouches();
            // The animation is started before removeFromGrid because it reads the position of
            // OnGridBox.Instance.
            ShowCoinAndExpAnimation();
            OnGridBox.Instance.removeFromGrid();
            CloseBoatGiftUI();
        }
    }

    void ShowCoinAndExpAnimation()
    {
        // Both animations start at the grid box's position with z flattened to 0 and rise 1.3
        // units.
        Vector3 pos = new Vector3(OnGridBox.Instance.gameObject.transform.position.x, OnGridBox.Instance.gameObject.transform.position.y, 0.0f);
        DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(tra, pos, pos.y+1.3f, 0.5f, 0, "icon_gold", "+" + wonCoins));
        // Experience only animates when some was earned, which is not the case for a single gift.
        if(wonExps > 0)
        {
            tra = tra + 0.8f;
            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(tra, pos, pos.y+1.3f, 0.5f, 0, "icon_exp", "+" + wonExps));
        }
    }

    public delegate void OnCloseBoatGift();
}
