using UnityEngine;

/// <summary>
/// One required item of a plane order, with its quantity and icon, serialized by hand to JSON.
/// </summary>
public class PlaneItemModel
{

    #region Fields

    private int offerId;

    public string itemName;
    public int quantityRequired;
    public string iconName;

    private int cid;

    #endregion
    
    /// <summary>
    /// Initializes a new instance of the <see cref="PlaneItemModel"/> class.
    /// </summary>
    public PlaneItemModel()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PlaneItemModel"/> class.
    /// </summary>
    /// <param name="offerid">Offerid.</param>
    /// <param name="itemname">Itemname.</param>
    /// <param name="quantityrequired">Quantityrequired.</param>
    /// <param name="iconname">Iconname.</param>
    public PlaneItemModel(int offerid, string itemname, int quantityrequired, string iconname)
    {
        offerId = offerid;
        itemName = itemname;
        quantityRequired = quantityrequired;
        iconName = iconname;
        this.cid = GameStateManager.Instance().getClientId();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PlaneItemModel"/> class.
    /// </summary>
    /// <param name="map">Map.</param>
    public PlaneItemModel(ELMap map)
    {
        offerId = map.GetIntValueForKey("planeOrderId", 0);
        itemName = map.GetStringValueForKey("itemName", string.Empty);
        quantityRequired = map.GetIntValueForKey("quantityRequired", 0);
        iconName = map.GetStringValueForKey("iconName", string.Empty);
        // The client id falls back to the current client id when the map has none.
        this.cid = map.GetIntValueForKey("cid", GameStateManager.Instance().getClientId());
    }

    /// <summary>
    /// Gets the json string.
    /// </summary>
    /// <returns>The json string.</returns>
    public string getJsonString()
    {
        // Built by string concatenation with no escaping. planeOrderId is written as a string,
        // while quantityRequired and cid are written as numbers.
        string _jsonString = string.Empty;
        _jsonString += "{\"planeOrderId\":\"" + offerId + "\",\"itemName\":\"" + itemName + "\",\"" +
            "quantityRequired\":" + quantityRequired + ",\"iconName\":\"" + iconName + "\",\"cid\":" + this.cid + "}";
        return _jsonString;
    }
}
