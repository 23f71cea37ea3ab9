/*
 * Popup for one item listed in the roadside stall, tied to the slot at selectedIndex. UpdateView
 * fills the labels and, for an item not yet featured, shows either a countdown to the next free ad
 * or the feature option. Deleting costs 3 diamonds, removes the item from sale through RSSManager,
 * returns its quantity to the stash and clears the slot in the RoadSideView tagged RSSPrefab.
 * Featuring uses the free ad, locks it for 5 minutes and updates that slot, and 2 diamonds make
 * the ad available at once.
 */
using System;
using UnityEngine;

public class RSSDeleteItemView: MonoBehaviour
{
    [SerializeField]
    UILabel quantity;

    [SerializeField]
    UILabel price;

    [SerializeField]
    UISprite itemImage;

    [SerializeField]
    UILabel remainingTimeForFreeAd;

    [SerializeField]
    GameObject adsGameobject;

    [SerializeField]
    GameObject adsFeatureGameobject;

    [SerializeField]
    UISprite tickMark;

    [SerializeField]
    GameObject advertisementButton;

    [SerializeField]
    UISprite buttonBg;

    [SerializeField]
    BoxCollider buttonCollider;

    /// <summary>
    /// Must be set before any button is used; it is the slot index passed to
    /// RoadSideView.RemoveItemFromSlot and UpdateSlot.
    /// </summary>
    [HideInInspector]
    public int selectedIndex;

    [SerializeField]
    CloseAndScaleButton closeandscaleButton;

    /// <summary>
    /// Toggled by the feature checkbox. It mirrors tickMark and decides whether the ad button is
    /// enabled.
    /// </summary>
    bool isfeatured;
    RSSItemModel selectedRSSItemModel;
    /// <summary>
    /// Whole seconds left until the free ad, counted down once a second by SetRemainingTimeText.
    /// </summary>
    long remaingTimeInSeconds;

    int diamondsRequiredForDeletion = 3;

    public void UpdateView(RSSItemModel itemModel)
    {
        selectedRSSItemModel = itemModel;
        quantity.text = itemModel.quantity + "";
        price.text = itemModel.price + "";
        itemImage.spriteName = GFUtil.GetIconName(itemModel.itemId);

        // Featured items skip the countdown, so the ad objects and button keep their prefab state.
        if(!itemModel.isFeatured)
        {
            ShowRemainingTime();
        }
    }

    public void DeleteItemButtonClick()
    {
        AudioBox.PlayAudio("tap");
        // With too few diamonds the purchase screen opens instead. The popup closes in both cases.
        if(GameStateManager.Instance().User.Diamonds >= diamondsRequiredForDeletion)
        {
            GameStateManager.Instance().User.setDiamonds(diamondsRequiredForDeletion, arithMatic.subtract);
            if(selectedRSSItemModel != null)
            {
                RSSManager.getInstance().RemoveFromSale(selectedRSSItemModel);
                // The listed quantity goes back to the stash with add.
                StashManager.getInstance().updateItem(selectedRSSItemModel.itemId, selectedRSSItemModel.quantity, arithMatic.add);
                UpdateSlot(selectedRSSItemModel);
            }

        }
        else
        {
            GameController.OpenPurchasementScreen();
        }
        closeandscaleButton.Close();
    }

    void UpdateSlot(RSSItemModel itemModel)
    {
        AudioBox.PlayAudio("sell");
        GameObject rss_object = GameObject.FindGameObjectWithTag("RSSPrefab");
        if(rss_object != null)
        {
            RoadSideView view = rss_object.GetComponent<RoadSideView>();
            if(view != null)
            {
                view.RemoveItemFromSlot(selectedIndex);
            }
        }
    }

    void UpdateSlotToFeatured(RSSItemModel itemModel)
    {
        AudioBox.PlayAudio("tap");
        GameObject rss_object = GameObject.FindGameObjectWithTag("RSSPrefab");
        if(rss_object != null)
        {
            RoadSideView view = rss_object.GetComponent<RoadSideView>();
            if(view != null)
            {
                view.UpdateSlot(selectedIndex, itemModel);
            }
        }
    }

    void EnableAdvertisement(bool val)
    {
        if(val)
        {
            EnableButton();
        }
        else
        {
            DisableButton();
        }
    }

    void ShowRemainingTime()
    {
        // Both times are in ticks. The difference divided by TicksPerSecond gives whole seconds,
        // so 90,000,000 ticks left give 9 seconds.
        long savedTime = RSSManager.getInstance().GetSavedTimeofAd();
        long currentTime = GFUtil.GetServerTime().Ticks;
        if(currentTime < savedTime)
        {
            savedTime = savedTime - currentTime;
            remaingTimeInSeconds = savedTime / TimeSpan.TicksPerSecond;
            // Starts immediately and repeats every second. SetRemainingTimeText stops changing the
            // label once the count reaches 0.
            InvokeRepeating("SetRemainingTimeText",0.0f,1.0f);
            adsGameobject.SetActive(true);
            adsFeatureGameobject.SetActive(false);
        }
        else
        {
            adsGameobject.SetActive(false);
            adsFeatureGameobject.SetActive(true);
        }
        // The ad button is shown in either case; whether it can be pressed is set through
        // EnableAdvertisement.
        advertisementButton.SetActive(true);
    }

    void SetRemainingTimeText()
    {
        if(remaingTimeInSeconds > 0)
        {
            remainingTimeForFreeAd.text = "Time : " +MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
            remaingTimeInSeconds--;
        }
    }

    void EnableButton()
    {
        buttonBg.color = Color.white;
        buttonCollider.enabled = true;
    }

    void DisableButton()
    {
        buttonBg.color = Color.grey;
        buttonCollider.enabled = false;
    }

    public void AdvertisementButtonClick()
    {
        AudioBox.PlayAudio("tap");
        // The free ad is locked for 5 minutes before the stall model is marked featured and the
        // slot view is refreshed with the same model.
        RSSManager.getInstance().LockFreeAdForMinutes(5);
        RSSManager.getInstance().UpdateToFeatured(selectedRSSItemModel);
        UpdateSlotToFeatured(selectedRSSItemModel);
        closeandscaleButton.Close();
    }

    public void SpeedUpButtonOnClick()
    {
        // The speed-up costs a flat 2 diamonds. It also ticks the feature box and enables the ad
        // button directly.
        if(GameStateManager.Instance().User.Diamonds >= 2)
        {
            AudioBox.PlayAudio("sell");
            GameStateManager.Instance().User.setDiamonds(2,arithMatic.subtract);
            adsGameobject.SetActive(false);
            adsFeatureGameobject.SetActive(true);
            RSSManager.getInstance().MakeFreeAdAvailable();
            isfeatured = true;
            tickMark.enabled = true;
            EnableAdvertisement(true);
        }
        else
        {
            GameController.OpenPurchasementScreen();
        }
    }

    public void FeatureButtonOnClick()
    {
        AudioBox.PlayAudio("tap");
        // Toggle: both the tick mark and the button state follow the new isfeatured value.
        tickMark.enabled = !isfeatured;
        isfeatured = !isfeatured;
        EnableAdvertisement(isfeatured);
    }
}
