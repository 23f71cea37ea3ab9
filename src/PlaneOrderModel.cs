/*
 * Holds one plane order and converts it to and from the map form used for storage. populate reads
 * an ELMap and falls back to defaults for missing keys. getMap goes the other way: it builds a
 * JSON string by hand, decodes it into a Hashtable and wraps that in a new ELMap. getJsonString
 * and populate must therefore agree on key names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Utils;

public class PlaneOrderModel
{
    public bool isComplete;
    public string clientName;
    public int expEarn;
    public int coinsEarn;
    public List<PlaneItemModel> products;
    public int cid;
    public double discardTimeSetAt;
    public double remainingDiscardTime;
   
    private const string KEY_IS_COMPELTE = "isComplete";
    private const string KEY_CLIENT_NAME="clientName";	
	private const string KEY_EXP_EARN="expEarn";
	private const string KEY_COINS_EARN="coinsEarn";
	private const string KEY_PRODUCTS="products";
    private const string KEY_DISCARD_TIME = "discardTimeSetAt";
    private const string KEY_REMAINING_TIME = "remainingDiscardTime";
    private const string C_ID = "cid";

    /// <summary>
    /// Makes a blank order: cid comes from the game state's client id, and products starts empty so
    /// CreateNewOrder can clear and fill it.
    /// </summary>
    public PlaneOrderModel()
    {
        clientName = string.Empty;
        expEarn = 0;
        coinsEarn = 0;
        isComplete = false;
        this.products = new List<PlaneItemModel>();
        this.discardTimeSetAt = 0;
        this.remainingDiscardTime = 0;
        cid = GameStateManager.Instance().getClientId();
    }

    public PlaneOrderModel(ELMap infoMap)
    {
        populate(infoMap);
    }

    public string getJsonString()
    {
        // isComplete is written as 1 or 0 and discardTimeSetAt as a quoted string; the other
        // numbers are written bare.
        return "{\"isComplete\":" + (isComplete ? 1 : 0) + ",\"clientName\":\"" + clientName + "\",\"expEarn\":" + expEarn + ",\"cid\":" + cid + ",\"coinsEarn\":" + coinsEarn + ",\"products\":"
            + productsJson() +",\"discardTimeSetAt\":\""+ discardTimeSetAt + "\",\"remainingDiscardTime\":" + remainingDiscardTime  +"}";
    }

    private string productsJson()
    {
        string res = "[";
        if (products != null)
        {
            foreach (PlaneItemModel itemModel in products)
            {
                res = res + itemModel.getJsonString() + ",";
            }
        }
        // Strips the comma after the last item, so an empty or null list yields "[]".
        if (res.EndsWith(","))
            res = res.Remove(res.Length-1);
        res = res + "]";
        return res;
    }
	
	public ELMap getMap(){
		string str=getJsonString();
		return new ELMap(JsonSerializer.Decode(str) as System.Collections.Hashtable);
	}

    void populate(ELMap map)
    {
        isComplete = map.GetBoolValueForKey(KEY_IS_COMPELTE, false);
        clientName = map.GetStringValueForKey(KEY_CLIENT_NAME, string.Empty);
        expEarn = map.GetIntValueForKey(KEY_EXP_EARN, 0);
        coinsEarn = map.GetIntValueForKey(KEY_COINS_EARN, 0);
        discardTimeSetAt = map.GetDoubleValueForKey(KEY_DISCARD_TIME, 0);
        remainingDiscardTime = map.GetDoubleValueForKey(KEY_REMAINING_TIME, 0);
        // A missing cid falls back to this client's id. products is rebuilt from scratch, so a
        // missing list gives an empty list rather than null.
        cid = map.GetIntValueForKey(C_ID, GameStateManager.Instance().getClientId());
        products = new List<PlaneItemModel>();
        IList list = map.GetIList(KEY_PRODUCTS);
        if (list != null)
        {
            foreach (ELMap aMap in list)
            {
                PlaneItemModel itemModel = new PlaneItemModel(aMap);
                products.Add(itemModel);
            }
        }
    }
}
