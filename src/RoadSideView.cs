/*
 * Builds and fills a grid of roadside sale slots for either the player's own stand or a friend's
 * stand. Start caches the shared item list from RSSManager, picks the own or friend population
 * path, then calls GridMovement.DisableTouchesCount and shows the farm name popup. Both paths
 * instantiate slot prefabs under the grid parent and append their views to slotList, so a slot's
 * list position is its slot id. They then push item models into those slots and flag the grid to
 * reposition. Public methods let other code update, clear or append slots afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadSideView : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private GameObject roadSideItemPrefab;
    [SerializeField]
    private GameObject roadSideAddFriendsCellPrefab;
    [SerializeField]
    private GameObject roadSideDiamodsCellPrefab;
    [SerializeField]
    private CloseAndScaleButton closeAndScaleButton;

    private bool isItemPutOnSale = false;

    //Reference to Grid
    [SerializeField]
    Transform roadsideItemParent;

    //List to store Slots
    List<RoadSideItemView> slotList;

    //List to store Rss Items
    List<RSSItemModel> itemlist;

    // Type of delegate
    public delegate void OnCloseRSS();

    // Raised when the view is destroyed
    public OnCloseRSS onCloseRSS;

    [SerializeField] private UILabel roadSideNameLabel; 
    #endregion 

    #region UnityMethods
    // Use this for initialization
    void Start()
    {
        itemlist = RSSManager.getInstance().RssItemsList;

        if (!GameController.GetGameDataController().IsOnFriend)
        {
            PopulateRSSItems();
        }
        else
        {
            PopulateRSSItemOfFriend();
        }

        DisableTouches();
        GFUtil.ShowFarmNamePopup();
    }
    #endregion 

    #region Other Method
    void DisableTouches()
    {
        GameController.GridMovement.DisableTouchesCount();
    }


    /// <summary>
    /// Keeps only the first word of the name. For example, "Ann Lee" splits into "Ann", which gives
    /// "Ann's Dispensary". A null name, a name of two characters or fewer, or a one-letter first
    /// word yields " Dispensary" with a leading space, the same text the catch sets.
    /// </summary>
    void ShowFarmName(string fname)
    {
        try
        {
            string finalName = string.Empty;
            if (fname != null && fname.Length > 2)
            {
                string[] firstName = fname.Split(' ');
                if (firstName != null && firstName.Length > 0 && firstName[0].Length > 1)
                {
                    finalName = firstName[0] + "'s";
                }
            }
            roadSideNameLabel.text = finalName+" Dispensary";
        }
        catch (Exception ex)
        {
            roadSideNameLabel.text = " Dispensary";
        }
    }

    /// <summary>
    /// Maps items to slots by their order in the list, not by their index field, so slotList must
    /// hold at least as many views as there are items.
    /// </summary>
    void UpdateViewOfSlotsOnFriend()
    {
        int index = 0;
        foreach (RSSItemModel rsd in RSSManager.getInstance().RssItemsList)
        {
            RoadSideItemView rsdView = slotList[index++];
            rsdView.UpdateView(rsd);

        }
    }

    void PopulateRSSItemOfFriend()
    {

        ShowFarmName(GameController.FRIEND_FACEBOOK_NAME);
        // CREATE New model if not exist
        if (RSSManager.getInstance().GetRSSModel() == null)
        {
            RSSManager.getInstance().CreateNewRSSModel();
        }

        slotList = new List<RoadSideItemView>();
       
        //ADD items kept on Road side

        if (RSSManager.getInstance().RssItemsList != null)
        {
            for (int i = 0; i < RSSManager.getInstance().RssItemsList.Count; i++)
            {
                AddItem();
            }

            // Pads the friend's stand with empty slots. The loop runs from count to 5 inclusive,
            // so 3 items get 3 more slots (6 in all) and 0 items get 6. Exactly 5 or more items
            // get no padding.
            int count = RSSManager.getInstance().RssItemsList.Count;
            if (count < 5)
            {
                for (; count <= 5; count++)
                {
                    AddItem();
                }
            }
        }
        else
        {
            Debug.LogError("RSS Cloud items list is null");
        }

        UpdateViewOfSlotsOnFriend();
        RepositionNow();
    }

    void PopulateRSSItems()
    {

       
        // CREATE New model if not exist
        if (RSSManager.getInstance().GetRSSModel() == null)
        {
            RSSManager.getInstance().CreateNewRSSModel();
        }

        slotList = new List<RoadSideItemView>();

        //ADD default slot
        if (RSSManager.getInstance().RssItemsList != null)
        {
            // Own stands get the number of slots the model records. The friends and diamonds cells
            // added after them are not put in slotList, so slot ids stay aligned with the sale
            // slots only.
            for (int i = 0; i < RSSManager.getInstance().GetRSSModel().slotsCount; i++)
            {
                AddItem();
            }
            AddFriendsCell();
            AddDiamondsCell();
            // The name label is set only when the list exists; otherwise it keeps its prefab text.
            ShowFarmName(GameStateManager.Instance().User.UserName);
        }
        else
        {
            Debug.LogError("RSS items list is null");
        }

        UpdateViewOfSlots();
        RepositionNow();
    }

    void AddFriendsCell()
    {
        GameObject roadSidCellUI = Instantiate(roadSideAddFriendsCellPrefab) as GameObject;
        if (roadSidCellUI != null)
        {
            roadSidCellUI.transform.parent = roadsideItemParent;
            // Z scale is set to 0, which is harmless for flat UI widgets.
            roadSidCellUI.transform.localScale = new Vector3(1.2f, 1.2f, 0);
            roadSidCellUI.transform.localPosition = Vector3.zero;
        }
    }

    void AddDiamondsCell()
    {
        GameObject roadSidCellUI = Instantiate(roadSideDiamodsCellPrefab) as GameObject;
        if (roadSidCellUI != null)
        {
            roadSidCellUI.transform.parent = roadsideItemParent;
            roadSidCellUI.transform.localScale = new Vector3(1.2f, 1.2f, 0);
            roadSidCellUI.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Counts slots created over the view's lifetime and names each slot GameObject. It increases
    /// only when instantiation succeeds, so names match slotList positions.
    /// </summary>
    int index = 0;
    void AddItem()
    {
        GameObject rsd = Instantiate(roadSideItemPrefab) as GameObject;
        if(rsd != null)
        {
            rsd.transform.parent = roadsideItemParent;
            rsd.transform.localScale = new Vector3(1.2f, 1.2f, 0);
            rsd.transform.localPosition = Vector3.zero;
            rsd.name = index+string.Empty;
            RoadSideItemView rsdView = rsd.GetComponent<RoadSideItemView>();
            slotList.Add(rsdView);
            index++;
         }

    }

    /// <summary>
    /// Each model is placed by its own index field. Models whose index is past the last slot are
    /// skipped rather than throwing.
    /// </summary>
    void UpdateViewOfSlots()
    {
        Debug.LogError("cout of items" + RSSManager.getInstance().RssItemsList.Count);
        foreach (RSSItemModel rsd in RSSManager.getInstance().RssItemsList)
        {        
            int index = rsd.index;
            if (index < slotList.Count)
            {
                RoadSideItemView rsdView = slotList[index];
                rsdView.UpdateView(rsd);
            }
        }

    }

    public void UpdateSlot(int slotId, RSSItemModel rssItemModel)
    {
        int index = slotId;
        // slotId must be a valid slotList position, or the indexer throws
        // ArgumentOutOfRangeException.
        RoadSideItemView rsdView = slotList[index];
        // The sale flag is set before UpdateView runs, so the view already carries it while
        // refreshing.
        rsdView.isCameFromSale =true;
        rsdView.UpdateView(rssItemModel);
        isItemPutOnSale = true;
    }

    public void RemoveItemFromSlot(int slotId)
    {
        int index = slotId;
        RoadSideItemView rsdView = slotList[index];
        // Clearing a slot means rendering it with a freshly constructed default model.
        rsdView.UpdateView(new RSSItemModel());
    }

    /// <summary>
    /// Adding new slot
    /// </summary>
    public void AddNewSlot()
    {
        // The new slot's id equals the slot count before the call, because AddItem appends to
        // slotList.
        AddItem();
        RepositionNow();
    }

    /// <summary>
    /// Updating Grid according to new slot addition
    /// </summary>
    void RepositionNow()
    {
        UIGrid rsGrid = roadsideItemParent.GetComponent<UIGrid>();
        if (rsGrid != null)
        {
            // NGUI's UIGrid lays out its children on its next update when this flag is set. The
            // flag is needed so that newly parented cells, which are all placed at the origin, get
            // spread out.
            rsGrid.repositionNow = true;
        }

    }

    public void CloseRSSUI()
    {
        closeAndScaleButton.Close(); 
    }

    public void OnDestroy()
    {
        onCloseRSS();
    }
    #endregion
}
