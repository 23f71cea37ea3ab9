/*
 * Drives the boat-order screen. On start it reads the twelve orders from BoatOrderManager and
 * paints each slot by its completed and help state. It also starts a per-second departure
 * countdown and blocks grid touches until the screen is destroyed. Tapping a slot stores its index
 * in selectedItemIndexForClick, and the fill, help and diamond paths read the order back from the
 * same list. Filling an order deducts stash items and grants XP and coins, then either saves
 * locally or, on a friend's farm, reports to the cloud. When every order is complete the ship
 * button runs a time-bonus countdown, pays bonus coins and departs the boat; otherwise it opens a
 * cast-off popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CommonDialogsNs;

public class BoatOrdersView : MonoBehaviour
{
    /// <summary>
    /// Serialized fields are assigned in the Unity Inspector. The boatOrderView slots are indexed 0
    /// to 11, matching positions in the boat order list and the numeric names of the slot buttons.
    /// </summary>
    [SerializeField]
    BoatOrderView[] boatOrderView;
    [SerializeField]
    UILabel departureTime;
    [SerializeField]
    UILabel timeBonusLabel;
    [SerializeField]
    UILabel lbPoints;
    [SerializeField]
    UILabel selectedItemQunatity;
    [SerializeField]
    UISprite selectedItemSprite;
    [SerializeField]
    UILabel selectedItemXp;
    [SerializeField]
    UILabel selectedItemCoins;
    [SerializeField]
    GameObject fillOrderButton;
    [SerializeField]
    GameObject selectedItemDetails;
    [SerializeField]
    UILabel itemDescriptionLabel;
    [SerializeField]
    UISprite shipCompleteOrderButton;
    [SerializeField]
    UILabel shipExpLabel;

    [SerializeField]
    UILabel orderHelpLabel;

    [SerializeField]
    UISprite orderHelpBtnSprite;

    [SerializeField]
    BoxCollider orderHelpBtnCollider;

    /// <summary>
    /// Seconds left before departure. SetRemainingTimeText lowers it once a second, and
    /// ShowTimeBonusAnimation drains it in larger steps after cancelling that ticker, so only one
    /// of them changes it at a time.
    /// </summary>
    long remaingTimeInSeconds;
    /// <summary>
    /// Index of the slot last tapped, or -1 before any tap. CompleteOfferOnClick, CompleteOrder and
    /// AskForHelpButtonClicked all read the order at this index.
    /// </summary>
    int selectedItemIndexForClick = -1;
    /// <summary>
    /// Item name of the last tapped order, shown by ShowItemDetail.
    /// </summary>
    string selectedItemNameForDescription = string.Empty;

    // Use this for initialization

    void Start()
    {
        // Blocks touches on the farm grid while the dialog is open; OnDestroy makes the matching
        // EnableTouchesCount call.
        GameController.GridMovement.DisableTouchesCount();
        PopulateBoatOrders();
        ShowRemainingTime();
        // The branch below runs after this check, so it sets the ship button's final state:
        // enabled on the player's own farm, and disabled on a friend's farm even if every order is
        // done.
        CheckIfAllOrdersCompleted();

        if(!GameController.GetGameDataController().IsOnFriend)
        {
	        	EnableShipButton(true);
        }
        else
        {
	        	EnableShipButton(false);
        }

        GFUtil.ShowFarmNamePopup();
    }

    void OnDestroy()
    {
        ((BoatController.Instance.boatHelpedIcon as UISprite)).enabled = false;
        // Asks DeductionAnimation to clean up with a zero delay, then restores the grid touches
        // blocked in Start.
        DeductionAnimation.instance.CleanMemoryAfterTime(0);
        GameController.GridMovement.EnableTouchesCount();
    }

    private void PopulateBoatOrders()
    {
        // The loop reads indexes 0 to 11, one order per slot. A null or empty list leaves every
        // slot as laid out in the scene.
        ArrayList boatOrders = BoatOrderManager.getInstance().GetBoatOrderList();

        if (boatOrders != null && boatOrders.Count > 0)
        {
            for (int i = 0; i < 12; i++)
            {
                BoatOrderModel boatOrderModel = (BoatOrderModel)boatOrders[i];

                BoatOrderView boatorderview = boatOrderView[i];

                if (boatorderview != null && boatOrderModel != null)
                    UpdateView(boatorderview, boatOrderModel, i);
            }
        }

        // Set even when the list is empty. This is the boat-level XP that AssignShipRewards grants
        // when the boat departs after all orders are filled.
        shipExpLabel.text = BoatManager.getInstance().boatModel.experienceEarn + string.Empty;
    }

    bool CheckIfOrderIndexExists(List<BoatHelperModel> boatOrderModel, int searchIndex)
    {
        foreach (BoatHelperModel boatHelperModel in boatOrderModel)
        {
            if (boatHelperModel.orderIndex == searchIndex)
            {
                return true;
            }
        }

        return false;
    }

    string GetFriendIdAgainstIndex(List<BoatHelperModel> boatOrderModel, int searchIndex)
    {
        foreach (BoatHelperModel boatHelperModel in boatOrderModel)
        {
            if (boatHelperModel.orderIndex == searchIndex)
            {
                return boatHelperModel.friendId;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Picks a slot's look from the order state. isPutOnHelp 1 takes priority and shows the item on
    /// a green box with an exclamation mark. Otherwise an unfinished order shows the item and
    /// required count. A finished one closes the box covers, and isPutOnHelp 2 or 3 also turns it
    /// green with the helper's profile picture.
    /// </summary>
    void UpdateView(BoatOrderView orderView, BoatOrderModel orderModel, int orderIndex)
    {
        if (orderModel.isPutOnHelp == 1)
        {
            orderView.itemImage.enabled = true;
            orderView.itemImage.spriteName = GFUtil.GetIconName(orderModel.itemName);
            orderView.requiredQuantity.text = orderModel.quantityRequired + string.Empty;
            orderView.itemImage.MakePixelPerfect();

            orderView.boxImage.color = Color.green;

            orderView.exclaiminationMark.enabled = true;

            // On a friend's farm, an item the visitor has not unlocked also shows its unlock level
            // on this slot and hides the fill controls.
            CheckForLockItem(orderModel.itemName,orderView);
        }
        else if(orderModel.isCompleted == 0)
        {
            orderView.itemImage.enabled = true;
            orderView.itemImage.spriteName = GFUtil.GetIconName(orderModel.itemName);
            orderView.requiredQuantity.text = orderModel.quantityRequired + string.Empty;
            orderView.itemImage.MakePixelPerfect();
        }
        else
        {
            orderView.upperCover.enabled = true;
            orderView.frontCover.enabled = true;
            orderView.itemImage.enabled = false;
            orderView.requiredQuantity.text = string.Empty;

                if (orderModel.isPutOnHelp == 2 || orderModel.isPutOnHelp == 3)
                {
                    //gift sent to friend
                    orderView.frontCover.color = Color.green;
                    orderView.upperCover.color = Color.green;
                    orderView.fbImage.enabled = true;
                    fillOrderButton.SetActive(false);
                    GFUtil.ShowProfileImage((orderModel.friendId), orderView.fbImage);

                    // Value 2 means a helper filled the order and no thank-you has been sent, so
                    // the owner sees the message icon. SendGiftBoxToHelper moves it to 3, which
                    // keeps the icon hidden.
                    if (orderModel.isPutOnHelp == 2 && !GameController.GetGameDataController().IsOnFriend)
                        orderView.messageIcon.enabled = true;
                    else
                        orderView.messageIcon.enabled = false;
                }
        }
    }

    /// <summary>
    /// Plays the thank-you effects over the slot and sends the gift through
    /// BoatOrderCloudController from this user to the helper's friendId. It then sets isPutOnHelp
    /// to 3 and saves, so later taps on this slot select it instead of sending again.
    /// </summary>
    void SendGiftBoxToHelper(int selectedIndex, BoatOrderModel boatmodel, BoatOrderView orderView)
    {
        AudioBox.PlayAudio("UnlockedMysteryBox");
        // The message icon appears 0.65 left of and 0.1 below the slot's item parent; the text
        // uses the unshifted position.
        Vector3 pos = new Vector3(((orderView.itemImage).transform.parent).position.x - 0.65f, ((orderView.itemImage).transform.parent).position.y - 0.1f, ((orderView.itemImage).transform.parent).position.z);
        GFUtil.ShowIconAnimationAtDialogCamera(pos, "messageIcon", this.transform, false);
        GFUtil.ShowTextAnimationAtDialogCamera(((orderView.itemImage).transform.parent).position, "Thank You Letter Sent!", this.transform, false);
		
        BoatOrderCloudController.Instance.SendGiftToHelperFriend(GameController.GetUserId(null), (boatmodel.friendId), GameStateManager.Instance().User.UserName);

        boatmodel.isPutOnHelp = 3;
        BoatOrderManager.getInstance().SaveBoatData();
    }

    public void OnClickItemSelection(GameObject selectedOrderIndex)
    {
        AudioBox.PlayAudio("tap");
        // The tapped GameObject's name is the slot index, so slot buttons must be named 0 to 11.
        // Convert.ToInt32 throws on a name that is not an integer.
        int selectedIndex = Convert.ToInt32(selectedOrderIndex.name);
        selectedItemIndexForClick = selectedIndex;

        if (selectedIndex >= 0 && selectedIndex <= 11)
        {
            ArrayList boatOrders = BoatOrderManager.getInstance().GetBoatOrderList();

            BoatOrderModel boatOrderModel = (BoatOrderModel)boatOrders[selectedIndex];

            // On the owner's farm, tapping a helper-filled order (state 2) sends the thank-you
            // gift. Every other tap, including all taps on a friend's farm, refreshes the details
            // panel instead.
            if (boatOrderModel.isPutOnHelp == 2 && !GameController.GetGameDataController().IsOnFriend)
            {
                BoatOrderView boatorderview = boatOrderView[selectedItemIndexForClick];

                if (boatorderview != null && boatOrderModel != null)
                {
                    selectedItemNameForDescription = boatOrderModel.itemName;

                    SendGiftBoxToHelper(selectedIndex, boatOrderModel, boatorderview);

                    UISprite temp = boatorderview.boxImage;
                    boatorderview.messageIcon.enabled = false;
                    GameObject shakeBox = (GameObject)temp.transform.parent.gameObject;

                    // Pops the box from 0.75 scale back to 1 with an elastic ease.
                    ShakeGameObject(shakeBox, new Vector3(0.75f, 0.75f, 0), new Vector2(1f, 1f));
                }
            }
            else
            {
                BoatOrderView boatorderview = boatOrderView[selectedItemIndexForClick];

                if (boatorderview != null && boatOrderModel != null)
                {
                    selectedItemNameForDescription = boatOrderModel.itemName;

                    RefreshSelectedItem(boatOrderModel);

                    UISprite temp = boatorderview.boxImage;
                    GameObject shakeBox = (GameObject)temp.transform.parent.gameObject;

                    ShakeGameObject(shakeBox, new Vector3(0.75f, 0.75f, 0), new Vector2(1f, 1f));
                }
            }
        }
    }	

    /// <summary>
    /// Handler for the fill button. If the stash holds fewer items than required, it opens the
    /// missing-items dialog priced in diamonds for the shortfall; for example, 5 required with 3
    /// held asks for 2. Otherwise it fills the order directly.
    /// </summary>
    public void CompleteOfferOnClick()
    {
        AudioBox.PlayAudio("tap");

        if (selectedItemIndexForClick != -1)
        {
            BoatOrderModel boatOrderModel = (BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[selectedItemIndexForClick];

            BoatOrderView boatorderview = boatOrderView[selectedItemIndexForClick];

            if (boatorderview != null && boatOrderModel != null)
            {
                int requiredCount = boatOrderModel.quantityRequired;
                int currentCount = StashManager.getInstance().getItemCount(boatOrderModel.itemName);

                if (requiredCount > currentCount)
                {
                    ShowDiamondsScreen(boatOrderModel.itemName, requiredCount - currentCount,OffersManager.GetOfferType(boatOrderModel.offerId));
                }
                else
                {
                    CompleteOrder();
                }
            }
        }
    }

    /// <summary>
    /// Fills the selected order. It is reached from CompleteOfferOnClick when the stash suffices,
    /// or from the diamonds dialog callback when it does not. It never removes more than is held: 5
    /// required with 3 held deducts 3, and 3 required with 7 held deducts 3.
    /// </summary>
    void CompleteOrder()
    {        
        if (selectedItemIndexForClick != -1)
        {
            BoatOrderModel boatOrderModel = (BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[selectedItemIndexForClick];
            BoatOrderView boatorderview = boatOrderView[selectedItemIndexForClick];

            int requiredCount = boatOrderModel.quantityRequired;
            int currentCount = StashManager.getInstance().getItemCount(boatOrderModel.itemName);

            int result = currentCount - requiredCount;

            // A result of 0 falls to the else branch and deducts currentCount, which then equals
            // requiredCount.
            if (result > 0)
            {
                GameController.AddData(boatOrderModel.itemName, -requiredCount);
            }
            else
            {
                GameController.AddData(boatOrderModel.itemName, -currentCount);
            }

            boatorderview.upperCover.enabled = true;
            boatorderview.frontCover.enabled = true;
            boatorderview.itemImage.enabled = false;
            boatorderview.requiredQuantity.enabled = false;

            // A filled order is no longer on help, so UpdateView draws it with closed covers and
            // no helper picture.
            boatOrderModel.isPutOnHelp = 0;
            boatOrderModel.isCompleted = 1;

            // Rewards are granted on both farms, before the local save or cloud report below.
            RewardXpandCoins(boatOrderModel.expEarn, boatOrderModel.coinsEarn);
            ShowBoxAnimation(boatorderview);
            StartCoroutine(ShowAllAnimations(boatorderview, boatOrderModel));
            selectedItemDetails.SetActive(false);

            // Only on the player's own farm is the order saved locally, counted toward the
            // boat-orders achievement and able to unlock the ship button.
            if(!GameController.GetGameDataController().IsOnFriend)
            {                
                AudioBox.PlayAudio("sell");
                CheckIfAllOrdersCompleted();
                AchievementsManager.getInstance().performAchievementAction(achievementId.boatOrders,1);
                BoatOrderManager.getInstance().SaveBoatData();
            }
            else
            {
                AudioBox.PlayAudio("sell");
                // On a friend's farm the completion is sent to the cloud by slot index and nothing
                // is saved locally. The slot turns green with the visitor's own profile picture.
                BoatOrderCloudController.Instance.CompleteFriendOrder(GameController.GetUserId(null), GameController.FRIEND_FACEBOOK_ID, GameController.FRIEND_FACEBOOK_NAME, selectedItemIndexForClick);
                GFUtil.ShowProfileImage(GameController.GetUserId(null), boatorderview.fbImage);
                boatorderview.frontCover.color = Color.green;
                boatorderview.upperCover.color = Color.green;
                boatorderview.fbImage.enabled = true;
                Debug.Log("order mode friend id is" + boatOrderModel.friendId);
                fillOrderButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lifts the upper cover 35 units above its resting spot, then drops it back to its original
    /// local y over one second with an elastic ease.
    /// </summary>
    void ShowBoxAnimation(BoatOrderView orderview)
    {
        if (orderview != null)
        {
            Vector3 currPos = orderview.upperCover.transform.localPosition;
            float nextYpos = currPos.y;
            orderview.upperCover.transform.localPosition = new Vector3(currPos.x, currPos.y + 35f, currPos.z);

            Hashtable tween1 = new Hashtable();

            tween1.Add("y", nextYpos);
            tween1.Add("islocal", true);
            tween1.Add("time", 1);
            tween1.Add("easetype", "easeOutElastic");

            iTween.MoveTo((orderview.upperCover.gameObject), tween1);
        }
    }

    /// <summary>
    /// Plays three floating icon-and-text effects at the slot, 0.8 seconds apart: the items handed
    /// over (drawn as a subtraction), then the coins, then the XP earned.
    /// </summary>
    IEnumerator ShowAllAnimations(BoatOrderView orderView, BoatOrderModel orderModel)
    {
        ShowAnimation(((orderView.itemImage).transform.parent).position, orderView.itemImage.spriteName, (orderModel.quantityRequired) + string.Empty, this.transform, true);
        yield return new WaitForSeconds(0.8f);
        ShowAnimation(((orderView.itemImage).transform.parent).position, "icon_gold", orderModel.coinsEarn + string.Empty, this.transform,false);
        yield return new WaitForSeconds(0.8f);
        ShowAnimation(((orderView.itemImage).transform.parent).position, "icon_exp", (orderModel.expEarn) + string.Empty, this.transform ,false);
    }

    void ShowAnimation(Vector3 pos, string iconName, string quantity, Transform parent, bool isSubstract)
    {
        GFUtil.ShowIconAnimationAtDialogCamera(pos, iconName, parent, isSubstract);
        GFUtil.ShowTextAnimationAtDialogCamera(pos, quantity, parent, isSubstract);
    }

    /// <summary>
    /// Returns true only when no order in the list has isCompleted 0; an empty list counts as all
    /// completed. On true it enables the ship button and then starts its TweenScale. That order
    /// matters because EnableShipButton(true) switches the tween off.
    /// </summary>
    bool CheckIfAllOrdersCompleted()
    {
        bool allOrdersCompleted = true;
        ArrayList orderList = BoatOrderManager.getInstance().GetBoatOrderList();
        foreach (BoatOrderModel bm in orderList)
        {
            if (bm.isCompleted == 0)
            {
                allOrdersCompleted = false;
                break;
            }
        }

        //All orders completed, so enable depart button
        if (allOrdersCompleted)
        {
            EnableShipButton(true);
            (shipCompleteOrderButton.GetComponent<TweenScale>()).enabled = true;
        }

        return allOrdersCompleted;
    }

    /// <summary>
    /// Switches the ship button between active (white, collider on, hover colour and scale effects
    /// on) and inactive (gray, no collider). Both cases switch the pulsing TweenScale off; only
    /// CheckIfAllOrdersCompleted turns it on.
    /// </summary>
    void EnableShipButton(bool val)
    {
        if (val)
        {
            shipCompleteOrderButton.color = Color.white;
            BoxCollider temp = (BoxCollider)shipCompleteOrderButton.GetComponent<BoxCollider>();
            temp.enabled = true;
            TweenScale tweenTemp = (TweenScale)shipCompleteOrderButton.GetComponent<TweenScale>();
            tweenTemp.enabled = false;
            UIButtonColor btnColorTemp = (UIButtonColor)shipCompleteOrderButton.GetComponent<UIButtonColor>();
            btnColorTemp.enabled = true;
            UIButtonScale btnScaleTemp = (UIButtonScale)shipCompleteOrderButton.GetComponent<UIButtonScale>();
            btnScaleTemp.enabled = true;
        }
        else
        {
            shipCompleteOrderButton.color = Color.gray;
            BoxCollider temp = (BoxCollider)shipCompleteOrderButton.GetComponent<BoxCollider>();
            temp.enabled = false;
            TweenScale tweenTemp = (TweenScale)shipCompleteOrderButton.GetComponent<TweenScale>();
            tweenTemp.enabled = false;
            UIButtonColor btnColorTemp = (UIButtonColor)shipCompleteOrderButton.GetComponent<UIButtonColor>();
            btnColorTemp.enabled = false;
            UIButtonScale btnScaleTemp = (UIButtonScale)shipCompleteOrderButton.GetComponent<UIButtonScale>();
            btnScaleTemp.enabled = false;
        }
    }

    /// <summary>
    /// If every order is filled, disables the ship button to block repeat taps and starts the chain
    /// ShowTimeBonusAnimation, ShowBonusCoinsAnimaton, DepartBoatAfterBonus. Otherwise it opens the
    /// cast-off popup, which departs the boat without bonuses.
    /// </summary>
    public void ShipButtonOnClick()
    {
        if(CheckIfAllOrdersCompleted())
        {
			// Resets the NewBoatOrderCreated preference to 0 as the boat leaves.
			PlayerPrefs.SetInt("NewBoatOrderCreated", 0);
			AudioBox.PlayAudio("tap");
			EnableShipButton(false);
			//Reward for time
			StartCoroutine(ShowTimeBonusAnimation());	
        }
        else
        {
            ShowCastOffUI();
        }
    }

    /// <summary>
    /// Posts 24 medals plus a time-based bonus to the leaderboard, then drains the remaining time
    /// in about 25 steps while counting the medal label up. For example, 500 seconds left gives a
    /// step of 20, about 25 ticks of 0.1 seconds, and a coin bonus of 500 times 0.06, which is 30.
    /// </summary>
    IEnumerator ShowTimeBonusAnimation()
    {
        int bonusMedalsForTime = GFUtil.calculateBoatMedalTimeBase(remaingTimeInSeconds);

        // The medal label counts up from 24, the same base added into totalMedals below.
        float startingLbPoints = 24;

        int totalMedals = 24 + bonusMedalsForTime;
        // Label increment per tick. With a bonus of 26, totalMedals is 50 and the label rises by 1
        // each tick from 24.
        float toal = totalMedals / 50f;

        LBHandler.Instance.postUserScore(totalMedals, GameController.GetUserId(null), GameStateManager.Instance().User.UserName, GameStateManager.Instance().User.Level);
        
        long remaingTimeForBonus = 0;
        // Stays 1 when no time is left or fewer than 25 seconds remain, because the step then
        // rounds down to 0 and the countdown is skipped.
        int coinBonus = 1;

        if (remaingTimeInSeconds > 0)
        {
            
            remaingTimeForBonus = remaingTimeInSeconds / 25;
            
            if (remaingTimeForBonus > 0)
            {
                // Stops the one-second ticker so it does not also lower remaingTimeInSeconds
                // during the fast countdown.
                CancelInvoke("SetRemainingTimeText");
                
                timeBonusLabel.enabled = true;
                // Convert.ToInt32 rounds the float product to the nearest integer.
                coinBonus = Convert.ToInt32(remaingTimeInSeconds * 0.06f);
               
                // Time that does not divide evenly by 25 adds one tick that takes the value below
                // zero. For example, 510 with a step of 20 ends at -10, and the label is then set
                // to 0 below.
                while (remaingTimeInSeconds > 0)
                {
                    timeBonusLabel.transform.localPosition = new Vector3(timeBonusLabel.transform.localPosition.x, timeBonusLabel.transform.localPosition.y + 2, timeBonusLabel.transform.localPosition.z);
                    departureTime.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
                    remaingTimeInSeconds -= remaingTimeForBonus;

                    // Convert.ToInt32 rounds to nearest, with halves going to the even value. The
                    // label stops advancing once the rounded value passes totalMedals.
                    int lbPointsInt = Convert.ToInt32(startingLbPoints);

                    if (lbPointsInt <= totalMedals)
                    {
                        startingLbPoints += toal;
                        lbPoints.text = lbPointsInt + string.Empty;
                    }

                    yield return new WaitForSeconds(0.1f);
                }

                departureTime.text = "0";
            }
        }

        //CoinsBonus        
        StartCoroutine(ShowBonusCoinsAnimaton(coinBonus));
    }

    /// <summary>
    /// Credits the bonus coins, shows them rising from the time-bonus label, and departs the boat
    /// 0.8 seconds later.
    /// </summary>
    IEnumerator ShowBonusCoinsAnimaton(int bonusAmount)
    {
        //Gift coins
        GameController.AddData("cash", bonusAmount);
        ShowAnimation(timeBonusLabel.transform.position, "icon_gold", bonusAmount + string.Empty, this.transform, false);
        yield return new WaitForSeconds(0.8f);
        DepartBoatAfterBonus();
    }

    /// <summary>
    /// Counts a boat delivery, then grants the boat's experienceEarn at the boat's position,
    /// updates the boat model and calls DepartBoat on the object tagged BoatController. If no such
    /// object exists, only the achievement step happens.
    /// </summary>
    void DepartBoatAfterBonus()
    {
        AchievementsManager.getInstance().performAchievementAction(achievementId.boatDeliveries,1);

        GameObject BC = GameObject.FindGameObjectWithTag("BoatController");

        if (BC != null)
        {
            AssignShipRewards(BC.transform.position);

            BoatManager.getInstance().UpdateBoatModelFromShipButton();

            BC.GetComponent<BoatController>().DepartBoat();

        }
    }

    void  AssignShipRewards(Vector3 pos)
    {
		// The floating XP icon starts after 0.3 seconds. It runs as a coroutine on
		// DeductionAnimation.instance, so destroying this dialog does not stop it.
		DeductionAnimation.instance.StartCoroutine(GameController.MoveOnScreenIconAfterDelay(0.3f, pos,new Vector2(0,1.5f), 4.0f ,0,"icon_exp", "+ " + BoatManager.getInstance().boatModel.experienceEarn,null));
		GameController.AddData("exp", BoatManager.getInstance().boatModel.experienceEarn);
    }

    /// <summary>
    /// Adds the order's XP and coins through GameController.AddData under the exp and cash keys.
    /// </summary>
    void RewardXpandCoins(int exp, int coins)
    {
		GameController.AddData("exp", exp);
		GameController.AddData("cash", coins);
    }

    /// <summary>
    /// Fills the details panel for a tapped order, or hides it and the fill button when the order
    /// is already complete. The quantity shows held over required, with the held count in red
    /// markup when it falls short, for example 3/5.
    /// </summary>
    void RefreshSelectedItem(BoatOrderModel boatOrderModel)
    {
        if (boatOrderModel.isCompleted == 1)
        {
            fillOrderButton.SetActive(false);
            selectedItemDetails.SetActive(false);
        }
        else
        {
            selectedItemSprite.spriteName = GFUtil.GetIconName(boatOrderModel.itemName);
            RescaleSprite(selectedItemSprite, new Vector3(0.45f, 0.45f, 1f), new Vector2(0.9f, 0.9f));

            int currentCount = boatOrderModel.quantityRequired;
            int stashItemCount = StashManager.getInstance().getItemCount(boatOrderModel.itemName);

            if (currentCount > stashItemCount)
            {
                selectedItemQunatity.text = "[ff4444]" + stashItemCount + "[ffffff]/" + currentCount;
            }
            else
            {
                selectedItemQunatity.text = stashItemCount + "/" + currentCount;
            }

            selectedItemXp.text = boatOrderModel.expEarn + string.Empty;
            selectedItemCoins.text = boatOrderModel.coinsEarn + string.Empty;
            fillOrderButton.SetActive(true);
            selectedItemDetails.SetActive(true);

            if (!GameController.GetGameDataController().IsOnFriend)
            {
                // The help allowance is stored in PlayerPrefs, starts at 3 the first time it is
                // read here, and is shared by every order.
                if (!PlayerPrefs.HasKey("BoatOrdersHelpCount"))
                {
                    PlayerPrefs.SetInt("BoatOrdersHelpCount", 3); 
                }

                int helpCount = PlayerPrefs.GetInt("BoatOrdersHelpCount");

                // Help is unavailable when no uses are left or the order is already on help or
                // filled by a helper; the label shows the remaining count either way.
                if (helpCount < 1 || boatOrderModel.isPutOnHelp > 0)
                {
                    DisableHelpButton();
                    orderHelpLabel.text = "Ask for help " + helpCount + "/3";
                }
                else
                {
                    DisableHelpButton(false);
                    orderHelpLabel.text = "Ask for help " + helpCount + "/3";
                }
            }
            else
            {
                // Visitors cannot ask for help. They may fill only orders the owner put on help
                // (state 1), and CheckForLockItem then hides the fill controls for items they have
                // not unlocked.
                HideHelpButton();

                if (boatOrderModel.isPutOnHelp != 1)
                {
                    fillOrderButton.SetActive(false);
                }
                else
                {
                    CheckForLockItem(boatOrderModel.itemName);
                }
            }
        }
    }

    /// <summary>
    /// Finds the offer whose name matches the item and returns its offerChance as the unlock level
    /// shown on the slot. If no offer matches, it logs an error and returns 0.
    /// </summary>
    int GetUnlockingLevel(string itemName)
    {
        foreach (KeyValuePair<int, OffersModel> kpv in GameController.GlobalCustomerData.offerList)
        {
            OffersModel offerModel = (OffersModel)kpv.Value;
            if (offerModel != null && offerModel.name.Equals(itemName))
            {
                return offerModel.offerChance;
            }
        }
        Debug.LogError("WHY Offer NOT Found" + itemName);
        return 0;
    }

    /// <summary>
    /// Acts only on a friend's farm, for items missing from the visitor's unlocked-items table. It
    /// shows the unlock level on the slot when a view is passed, and hides the fill button and
    /// details either way.
    /// </summary>
    void CheckForLockItem(string itemName, BoatOrderView orderView = null)
    {
        if (GameController.GetGameDataController().IsOnFriend)
        {
            if (!LevelUpManager.getInstance().hashtableForUnlockedItems.ContainsKey(itemName))
            {
                int unlockLevel = GetUnlockingLevel(itemName);
                if (orderView != null)
                {
                    orderView.unlockLevelObj.SetActive(true);
                    orderView.unlockedLevel.text = unlockLevel + string.Empty;
                }
                fillOrderButton.SetActive(false);
                selectedItemDetails.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The default of true greys the help button and disables its collider; false restores both.
    /// </summary>
    void DisableHelpButton(bool isDisable = true)
    {
        if (isDisable)
        {
            orderHelpBtnCollider.enabled = false;
            orderHelpBtnSprite.color = Color.gray;
        }
        else
        {
            orderHelpBtnCollider.enabled = true;
            orderHelpBtnSprite.color = Color.white;
        }
    }

    /// <summary>
    /// Hides the help button sprite and its label; the collider's state is left as it was.
    /// </summary>
    public void HideHelpButton()
    {
        orderHelpBtnSprite.enabled = false;
        orderHelpLabel.enabled = false;
    }

    /// <summary>
    /// Removes any running iTween on the object at once, so the new scale tween does not compete
    /// with an unfinished one. Scale snaps to from, then springs to to on x and y over one second;
    /// z keeps from's value.
    /// </summary>
    void ShakeGameObject(GameObject obj, Vector3 from, Vector2 to)
    {
        iTween animationItween = obj.GetComponent<iTween>();
        if (animationItween != null)
        {
            DestroyImmediate(animationItween);
        }

        obj.transform.localScale = from;

        Hashtable tween1 = new Hashtable();

        tween1.Add("x", to.x);
        tween1.Add("y", to.y);
        tween1.Add("time", 1);
        tween1.Add("easetype", "easeOutElastic");

        iTween.ScaleTo(obj, tween1);
    }

    /// <summary>
    /// MakePixelPerfect runs before the scale is set, so from replaces whatever scale it leaves.
    /// The sprite is then sprung to to on x and y like ShakeGameObject.
    /// </summary>
    void RescaleSprite(UISprite selectedItem, Vector3 from, Vector2 to)
    {
        selectedItem.MakePixelPerfect();
        selectedItem.transform.localScale = from;
        selectedItem.enabled = true;

        iTween animationItween = selectedItem.GetComponent<iTween>();
        if (animationItween != null)
        {
            DestroyImmediate(animationItween);
        }

        Hashtable tween1 = new Hashtable();

        tween1.Add("x", to.x);
        tween1.Add("y", to.y);
        tween1.Add("time", 1);
        tween1.Add("easetype", "easeOutElastic");

        iTween.ScaleTo(selectedItem.gameObject, tween1);
    }

    /// <summary>
    /// Prices the missing quantity in diamonds and registers CompleteOrder as the dialog's
    /// diamond-button callback. Paying therefore fills whichever order is selected at that moment.
    /// </summary>
    void ShowDiamondsScreen(string itemName, int quantity, string itemType)
    {        
        Hashtable itemData = new Hashtable();
        itemData.Add(itemName, quantity + string.Empty);
		int diamondCost = DiamondsManager.GetDiamondsForSpeedUp(itemName, quantity,itemType);
        GameController.CompleteForDiamonds.cost = diamondCost;
        CommonDialogs.onDiamondsButtonClicked = CompleteOrder;
        GameController.OpenMachineMissingItemsDialog(itemData);
    }

    /// <summary>
    /// On a friend's farm the boat times go to getRemainingTime unconverted; on the player's own
    /// farm they are first converted to long. With no time left the ticker is not started and
    /// remaingTimeInSeconds stays 0.
    /// </summary>
    void ShowRemainingTime()
    {
        long rtime = 0;

        if (GameController.GetGameDataController().IsOnFriend)
        {
            rtime = GFUtil.getRemainingTime(BoatManager.getInstance().boatModel.arrivalTime, BoatManager.getInstance().boatModel.departureTime);
        }
        else
        {
            long arrivalTime = Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
            long departureTime = Convert.ToInt64(BoatManager.getInstance().boatModel.departureTime);

            rtime = GFUtil.getRemainingTime(arrivalTime, departureTime);
        }

        if (rtime > 0)
        {
            remaingTimeInSeconds = rtime;
            InvokeRepeating("SetRemainingTimeText", 0f, 1f);
        }
    }

    /// <summary>
    /// Shows the value and then decrements, so 0 is displayed once. After the value reaches -1,
    /// later calls change nothing.
    /// </summary>
    void SetRemainingTimeText()
    {
        
        if (remaingTimeInSeconds >= 0)
        {
            departureTime.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
            remaingTimeInSeconds--;
        }
    }

    /// <summary>
    /// Floats a gold icon labelled with the negative amount from pos, parented to this dialog.
    /// </summary>
    public void AddCoinAnimation(Vector3 pos, int cash)
    {
        float xpos = pos.x;
        float ypos = pos.y;
        StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0f, new Vector3(xpos, ypos, pos.z), ypos, 1f, 0f, "icon_gold", "- " + cash, this.transform));
    }

    /// <summary>
    /// Floats the given sprite with a positive amount from 1.3 left of this dialog, rising 1 unit.
    /// </summary>
    public void DeductItemAnimation(string spriteName, int amount)
    {
        float xpos = this.transform.position.x - 1.3f;
        float ypos = this.transform.position.y;
        StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0f, new Vector3(xpos, ypos, this.transform.position.z), ypos + 1f, .5f, 0f, spriteName, "+ " + amount, null));
    }

    /// <summary>
    /// Shows the readable name of the last tapped order's item by activating the label's parent
    /// panel.
    /// </summary>
    public void ShowItemDetail()
    {
        itemDescriptionLabel.text = GFUtil.GetPresentableName(selectedItemNameForDescription);
        itemDescriptionLabel.gameObject.transform.parent.gameObject.SetActive(true);
    }

    public void HideItemDetail()
    {
        itemDescriptionLabel.gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the cast-off prefab and enables the dialog camera's Camera and UICamera. It then
    /// places the popup at the camera's origin at unit scale and points CastOffUI's static callback
    /// at CastOffBoat.
    /// </summary>
    void ShowCastOffUI()
    {
        GameObject castOffPopup = Instantiate(Resources.Load("Boat/CastOffPrefab")) as GameObject;
        if (castOffPopup != null)
        {
            GameObject camera = GameObject.FindWithTag("DialogCamera");
            camera.GetComponent<Camera>().enabled = true;
            camera.GetComponent<UICamera>().enabled = true;

            castOffPopup.transform.parent = camera.transform;
            castOffPopup.transform.localScale = Vector3.one;
            castOffPopup.transform.localPosition = Vector3.zero;


            CastOffUI.castOffBoat = CastOffBoat;
        }
    }

    /// <summary>
    /// Departs the boat through the BoatController without the time bonus, bonus coins, boat XP or
    /// delivery achievement that the all-orders path grants.
    /// </summary>
    void CastOffBoat()
    {
        GameObject BC = GameObject.FindGameObjectWithTag("BoatController");

        if (BC != null)
        {
            BoatManager.getInstance().UpdateBoatModelFromShipButton();

            BC.GetComponent<BoatController>().DepartBoat();
        }
    }

    /// <summary>
    /// Spends one help use on the selected order, marking it isCompleted 0 and isPutOnHelp 1, then
    /// tints its box green and saves. With no selection or no uses left, it only plays the tap
    /// sound.
    /// </summary>
    public void AskForHelpButtonClicked()
    {
        AudioBox.PlayAudio("tap");
        int helpCount = PlayerPrefs.GetInt("BoatOrdersHelpCount");

        if (selectedItemIndexForClick != -1 && helpCount > 0)
        {
            PlayerPrefs.SetInt("BoatOrdersHelpCount", helpCount - 1);
            BoatOrderModel boatOrderModel = (BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[selectedItemIndexForClick];

            boatOrderModel.isCompleted = 0;
            boatOrderModel.isPutOnHelp = 1;

            BoatOrderView boatorderview = boatOrderView[selectedItemIndexForClick];
            boatorderview.boxImage.color = Color.green;


            orderHelpLabel.text = "Ask for help " + (helpCount - 1) + "/3";
            BoatOrderManager.getInstance().SaveBoatData();
            DisableHelpButton();
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// Applies helper completions reported for this boat. Each entry's orderIndex selects the slot
    /// and its friendId the profile picture; a null list is ignored.
    /// </summary>
    public void UpdateCompletedBoatOrders(List<BoatHelperModel> bhm)
    {
        if (bhm != null)
        {
            foreach (BoatHelperModel boat in bhm)
            {
                Debug.LogError("orders completed is "+boat.orderIndex);
                ChangeOrderState(boat.orderIndex, boat.friendId);
            }
        }
    }

    /// <summary>
    /// Changes only the slot's look, to helper-filled with a pending thank-you message; the order
    /// model is not modified here.
    /// </summary>
    void ChangeOrderState(int index, string friendId)
    {
        BoatOrderView boatorderview = boatOrderView[index];
        boatorderview.upperCover.enabled = true;
        boatorderview.frontCover.enabled = true;
        boatorderview.itemImage.enabled = false;
        boatorderview.requiredQuantity.enabled = false;
        boatorderview.frontCover.color = Color.green;
        boatorderview.upperCover.color = Color.green;
        boatorderview.messageIcon.enabled = true;
        boatorderview.exclaiminationMark.enabled = false;
        boatorderview.fbImage.enabled = true;
        fillOrderButton.SetActive(false);
        GFUtil.ShowProfileImage(friendId, boatorderview.fbImage);
        Debug.LogError("order completed index is " +index);
    }
    /// <summary>
    /// Marked Serializable so each slot's sprites and labels can be assigned in the Inspector as
    /// elements of the boatOrderView array.
    /// </summary>
    [Serializable]
    public class BoatOrderView
    {
        public UISprite upperCover;
        public UISprite frontCover;
        public UISprite itemImage;
        public UILabel requiredQuantity;
        public UISprite boxImage;
        public UITexture fbImage;
        public UISprite exclaiminationMark;
        public UISprite messageIcon;
        public UILabel unlockedLevel;
        public GameObject unlockLevelObj;
    }
}
