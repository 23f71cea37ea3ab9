/// <summary>
/// RSS item model.
/// This item model is used to hold all properties of a rss item.
/// </summary>
public class RSSItemModel 
{
    /// <summary>
    /// These keys are used both to read server maps and to write getAsJson, so renaming one changes
    /// both directions. cid uses a literal key in both places.
    /// </summary>
    private const string USER_ID = "user_id";
    private const string USERNAME = "user_name";
    private const string ITEM_ID = "item_id";
    private const string STATUS = "status";
    private const string QUANTITY = "quantity";
    private const string PRICE = "price";
    private const string IS_FEATURED = "is_featured";
    private const string BUYER_ID = "buyer_id";
    private const string BUYER_NAME = "buyer_name";
    private const string INDEX = "position";
    private const string IS_NEED_HELP = "isNeedHelp";

    //parameters 
    public int cid;
    public string userId;
    public string userName;
    public string itemId;
    /// <summary>
    /// RSSController treats an item with status 2 as the trigger for rssSold_DoneIcon.
    /// </summary>
    public int status;
    public int quantity;
    public int price;
    public bool isFeatured;
    public string buyerId;
    public string buyerName;
    /// <summary>
    /// Slot position. It is -1 from the empty constructor but 0 when absent from a server map.
    /// </summary>
    public int index;
    public bool isNeedHelp;

    /// <summary>
    /// Defaults are empty strings, zeros, false flags, index -1 and the current client id.
    /// </summary>
    public RSSItemModel()
    {
        userId = string.Empty;
        userName = string.Empty;
        itemId = string.Empty;
        status = 0;
        quantity = 0;
        price = 0;
        isFeatured = false;
        buyerId = string.Empty;
        buyerName = string.Empty;
        index = -1;
        isNeedHelp = false;
        cid = GameStateManager.Instance().getClientId();
    }

    /// <summary>
    /// Missing keys fall back to the given defaults, and cid falls back to the current client id.
    /// </summary>
    public RSSItemModel(ELMap map)
    {
        userId = map.GetStringValueForKey(USER_ID,string.Empty);
        buyerId = map.GetStringValueForKey(BUYER_ID,string.Empty);
        buyerName = map.GetStringValueForKey(BUYER_NAME,string.Empty);
        userName = map.GetStringValueForKey(USERNAME,string.Empty);
        itemId = map.GetStringValueForKey(ITEM_ID,string.Empty);
        status = map.GetIntValueForKey(STATUS,0);
        quantity = map.GetIntValueForKey(QUANTITY,0);
        price = map.GetIntValueForKey(PRICE,0);
        index = map.GetIntValueForKey(INDEX,0);
        cid = map.GetIntValueForKey("cid", GameStateManager.Instance().getClientId());
        isFeatured = map.GetBoolValueForKey(IS_FEATURED,false);
        isNeedHelp = map.GetBoolValueForKey(IS_NEED_HELP,false);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RSSItemModel"/> class.
    /// </summary>
    /// <param name="facebookId">Facebook identifier.</param>
    /// <param name="username">Username.</param>
    /// <param name="itemName">Item name.</param>
    /// <param name="itemQuantity">Item quantity.</param>
    /// <param name="itemPrice">Item price.</param>
    /// <param name="item_status">Item status.</param>
    /// <param name="isfeatured">If set to <c>true</c> isfeatured.</param>
    /// <param name="listIndex">List index.</param>
    /// <param name="gameversion">Gameversion.</param>
    public RSSItemModel(string facebookId, string username, string itemName,int itemQuantity,int itemPrice,int item_status,bool isfeatured,int listIndex,string gameversion,bool isneedhelp)
    {
        userId = facebookId;
        userName = username;
        itemId = itemName;
        quantity = itemQuantity;
        price = itemPrice;
        isFeatured = isfeatured;
        index = listIndex;
        status = item_status;
        isNeedHelp = isneedhelp;
        cid = GameStateManager.Instance().getClientId();
    }

    /// <summary>
    /// Writes one object with the keys the map constructor reads. For example, quantity 4 and
    /// isFeatured true appear as "quantity":4 and "is_featured":1, and index is written even when
    /// it is -1.
    /// </summary>
    public string getAsJson()
    {
        // Built by hand with string values escaped; booleans are written as 1 or 0.
        return "{\"" + USER_ID + "\":\"" + Utils.JsonSerializer.Escape(userId) + 
            "\",\"" + USERNAME + "\":\"" + Utils.JsonSerializer.Escape(userName) + 
            "\",\"" + ITEM_ID + "\":\"" + Utils.JsonSerializer.Escape(itemId) +
            "\",\"" + STATUS + "\":" + status + 
            ",\"" + QUANTITY +"\":" + quantity + 
            ",\"" + PRICE + "\":" + price +
            ",\"" + "cid" + "\":" + cid +
            ",\"" + IS_FEATURED + "\":" + (isFeatured?1:0) + 
            ",\"" + BUYER_ID + "\":\"" + Utils.JsonSerializer.Escape(buyerId) + 
            "\",\"" + BUYER_NAME + "\":\"" + Utils.JsonSerializer.Escape(buyerName) + 
            "\",\"" + INDEX + "\":" + index + 
            ",\"" + IS_NEED_HELP + "\":" + (isNeedHelp?1:0) + 
            "}";
    }
}
