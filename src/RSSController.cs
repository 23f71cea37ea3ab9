/*
 * Drives the roadside stall button in the city UI: it shows an unlock marker and a sold marker,
 * and opens the stall dialog. OnClick routes a tap to CanShowRSSUI; in the own city this needs
 * level 6 and may first pass through a Facebook connect prompt. CanShowRSSUI records the first
 * open in PlayerPrefs and calls ShowRSSUI with the own or the visited friend's id. ShowRSSUI
 * fetches the items through RSSManager; OnCompleteRSSData either reports an error or starts
 * LoadSalesData, which fills RssItemsList and instantiates the dialog. isRSSUIOpen blocks further
 * fetches until the dialog's close callback, CloseRSSUI, clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RSSController : Roadside Stall controller.
/// </summary>
public class RSSController : MonoBehaviour {

    public UISprite rssUnlock_DoneIcon;
    public UISprite rssSold_DoneIcon;

    /// <summary>
    /// 0 until the stall has been opened once in the own city, then 1. It mirrors the PlayerPrefs
    /// key Is_RSS_Open and is read from it only in Start.
    /// </summary>
    int isRSSOpened;

    public static bool isDataPostedOnce = false;
    public static bool updateData, failureData;
    /// <summary>
    /// Set in InstantiateUI and cleared in CloseRSSUI or CameBackFromFriend. While it is true,
    /// ShowRSSUI returns without fetching.
    /// </summary>
    bool isRSSUIOpen;
    bool isFriendRequestForOpenUI;
    bool isFirstTimeRSSDataArrived;

    /// <summary>
    /// When set, the next CloseRSSUI consumes it instead of re-evaluating the sold marker.
    /// </summary>
    bool isWaitForUpdateData;
    bool isWaitForOpenRSS;
    /// <summary>
    ///  Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        isRSSOpened = PlayerPrefs.GetInt("Is_RSS_Open",0);
    }

    /// <summary>
    /// Cames back from friend.
    /// Sets some flags to false
    /// </summary>
    public void CameBackFromFriend()
    {
        isFriendRequestForOpenUI = false;
        isRSSUIOpen = false;
        isFirstTimeRSSDataArrived = false;
    }

    /// <summary>
    /// The first item with status 2 starts the pulse and returns early; the icon itself is only
    /// shown in the own city. With no such item, or an empty list, the pulse is removed and the
    /// icon hidden.
    /// </summary>
    public void CheckForExclaimnationMark()
    {
        List<RSSItemModel> rsslist = RSSManager.getInstance().RssItemsList;
        foreach(RSSItemModel model in rsslist)
        {
            if(model.status == 2)
            {
                AddZoomInOutAnim();
                if(!GameController.GetGameDataController().IsOnFriend)
                {
                    rssSold_DoneIcon.enabled = true;
                }
                else
                {
                    rssSold_DoneIcon.enabled = false;
                }
                return;
            }
        }
        RemoveZoomInOutAnim();
        rssSold_DoneIcon.enabled = false;

    }

    /// <summary>
    /// Shows the sold marker and starts its pulse without consulting the item list.
    /// </summary>
    public void ShowRSSSoldNotification()
    {
        rssSold_DoneIcon.enabled = true;
        AddZoomInOutAnim();
    }

	/// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update () {
        // Runs every frame. The unlock marker shows only at level 6 or higher, while the stall has
        // never been opened and the player is in the own city; in every other case it is hidden.
        if (GameStateManager.Instance().User.Level >= 6 && isRSSOpened == 0)
        {
            if(!GameController.GetGameDataController().IsOnFriend)
            {
                rssUnlock_DoneIcon.enabled = true;
            }
            else
            {
                rssUnlock_DoneIcon.enabled = false;
            }
        }
        else
        {
            rssUnlock_DoneIcon.enabled = false;
        }
    }

    /// <summary>
    /// True when there is no valid Facebook session and DonotShowRSSFacebook is still 0.
    /// </summary>
    bool IsShowFacebookConnectPrefab()
    {
        if (!FacebookCombo.isSessionValid() && PlayerPrefs.GetInt("DonotShowRSSFacebook", 0) == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises the click event when user clicks on RSS Button in cityUI.
    /// </summary>
    public void OnClick()
    {
        PinchController.IsCancelClick = true;
        AudioBox.PlayAudio("tap");
        if(GameController.GetGameDataController().IsOnFriend)
        {
            // Visiting a friend skips both the level check and the Facebook prompt.
            CanShowRSSUI();
        }
        else if (GameStateManager.Instance().User.Level >= 6 )
        {
            if (IsShowFacebookConnectPrefab())
            {
                RSSFacebookView view = GFUtil.ShowRSSFacebookPrefab();
                // In this branch the stall opens only when the Facebook prompt closes, through its
                // onCloseView callback.
                view.onCloseView = CanShowRSSUI;
            }
            else
            {
                CanShowRSSUI();
            }
        }
        else
        {
            GameController.DisplayOnScreenMessage("Dispensary unlocks \n at level " + 6, transform.position.x, transform.position.y);
        }
    }

    void CanShowRSSUI()
    {
        if(GameController.GetGameDataController().IsOnFriend)
        {
            ShowRSSUI(GameController.FRIEND_FACEBOOK_ID);
        }
        else
        {
            // The first open in the own city stores Is_RSS_Open, which hides the unlock marker
            // from the next Update on.
            if(isRSSOpened == 0)
            {
                isRSSOpened = 1;
                PlayerPrefs.SetInt("Is_RSS_Open",1);
            }
            ShowRSSUI(GameController.GetUserId());
        }
    }

    void ShowRSSUI(string userid)
    {
        // The internet check comes first, so with no connection the popup appears even if the
        // dialog is already open.
        if(!GFUtil.IsInternetAvailable())
        {
            GameController.PopupMessage("No Internet Connection","Check you internet connection and try again. ","Ok");
            return;
        }
        if (isRSSUIOpen == true)
        {
            return;
        }
        //Show Loading Screen
        GFUtil.ShowLoadingIndicator(true, true);
        // The loading indicator stays up until OnCompleteRSSData hides it on error or
        // LoadSalesData hides it after parsing.
        RSSManager.getInstance().FetchRSSItemList(userid, OnCompleteRSSData);
    }

    void OnCompleteRSSData(string response)
    {
        // On these markers the loading indicator shown in ShowRSSUI is hidden here.
        if(response.Equals("error") || response.Equals("exception"))
        {
            GFUtil.ShowLoadingIndicator(false, false);
            GameController.PopupMessage(response,"Please check your internet connection and try again. ","Okay");
        }
        else
        {
            // Parsing runs in a coroutine, so the dialog is created one frame later, after the
            // yield.
            StartCoroutine(LoadSalesData(response));
        }
    }

    /// <summary>
    /// Loads the sales data.
    /// This functions parses json and populates item list.
    /// </summary>
    /// <returns>The sales data.</returns>
    /// <param name="jsonString_">Json string_.</param>
    IEnumerator LoadSalesData(string jsonString_)
    {
        // Whatever the parse outcome, the dialog is instantiated after one frame and the indicator
        // hidden. If data is absent or not a map, the cast gives null and PopulateSaleList leaves
        // an empty list. If an exception is thrown before PopulateSaleList runs, RssItemsList
        // keeps its previous contents.
        try 
        {
            ELMap jsonMap_ = new ELMap (Utils.JsonSerializer.Decode(jsonString_) as Hashtable );
            jsonMap_ = jsonMap_.GetProperty("Response") as ELMap;
            jsonMap_ = jsonMap_.GetProperty("data") as ELMap;
            PopulateSaleList(jsonMap_);
        }
        // Log out any problem in Parsing the response.
        catch (System.Exception e) 
        {
            print ("Exception: " + e);
        }
        yield return null;
        InstantiateUI();
        GFUtil.ShowLoadingIndicator (false, false);
    }

    /// <summary>
    /// Populates SaleList. adds each rss item available for current user to list.
    /// </summary>
    /// <param name="jsonMap_">Json map_.</param>
    void PopulateSaleList(ELMap jsonMap_)
    {
        // The list is replaced rather than cleared, so each fetch starts fresh. A null map or
        // missing rssItems leaves it empty.
        RSSManager.getInstance().RssItemsList = new List<RSSItemModel>();
        if(jsonMap_ != null)
        {
            IList rsslist_array =  jsonMap_.GetIList("rssItems");
            if (rsslist_array != null) 
            {
                // foreach casts each entry to ELMap. A non-map entry throws, which LoadSalesData
                // catches, keeping only the items added so far.
                foreach(ELMap map in rsslist_array)
                {
                    RSSItemModel model = new RSSItemModel(map);
                    RSSManager.getInstance().RssItemsList.Add(model);
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the UI and populates RSSUI.
    /// </summary>
    void InstantiateUI()
    {

        // The flag is set before the load, so further fetches are blocked even if the prefab fails
        // to instantiate.
        isRSSUIOpen = true;
        GameObject rssui_gameobject = Instantiate (Resources.Load ("RSS/RoadsidePrefab")) as GameObject;
        if (rssui_gameobject != null) 
        {
            //gets controller
            RoadSideView view = rssui_gameobject.GetComponent<RoadSideView> ();
            // CloseRSSUI, passed as onCloseRSS, is the callback that clears isRSSUIOpen again.
            view.onCloseRSS = CloseRSSUI;
            // The dialog is parented to the camera tagged DialogCamera, whose Camera and UICamera
            // are switched on first. Unit scale and zero local position put it at that camera's
            // origin.
            GameObject dialogCamera = GameObject.FindWithTag ("DialogCamera");
            dialogCamera.GetComponent<Camera> ().enabled = true;
            dialogCamera.GetComponent<UICamera>().enabled = true;
            rssui_gameobject.transform.parent = dialogCamera.transform;
            rssui_gameobject.transform.localScale = Vector3.one;
            rssui_gameobject.transform.localPosition = Vector3.zero;
        }

    }

    void CloseRSSUI()
    {
        isRSSUIOpen = false;
        // After a close, the sold marker is rebuilt from the current list, unless
        // isWaitForUpdateData was set, which is consumed here once.
        if(isWaitForUpdateData)
        {
            isWaitForUpdateData = false;
        }
        else
        {
            CheckForExclaimnationMark();
        }
        isFirstTimeRSSDataArrived = false;
        DeductionAnimation.instance.CleanMemoryAfterTime(1);
    }

    void AddZoomInOutAnim()
    {
        if(rssSold_DoneIcon != null)
        {
            // Scales the sold icon to 1.1 over 0.7 seconds with ping-pong looping, repeating until
            // RemoveZoomInOutAnim destroys the tween.
            Hashtable itweenSettings_local = iTween.Hash(
                "x", 1.1f,
                "y", 1.1f,
                "time", 0.7f,
                "looptype", iTween.LoopType.pingPong,
                "easetype", "linear");
            iTween.ScaleTo(rssSold_DoneIcon.gameObject, itweenSettings_local);
        }
    }

    void RemoveZoomInOutAnim()
    {
        if(rssSold_DoneIcon != null)
        {
            // Acts only when an iTween component is present. Scale is reset to one because
            // destroying the tween leaves the icon at its mid-loop size.
            iTween tween_ = rssSold_DoneIcon.GetComponent<iTween>();
            if(tween_ != null)
            {
                rssSold_DoneIcon.transform.localScale = Vector3.one;
                Destroy(tween_);
            }
        }
    }
}
