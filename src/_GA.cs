/*
 * Maps store product ids to diamond packs, where each id carries an enum value, a diamond quantity
 * and a cost in cents. The static constructor fills the private table once, before first use. The
 * getters look an id up there; when it is absent they log an error and return Unknown, 0 or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class _GA
{
    public enum Diamonds
    {
        Unknown = 0,
        Diamonds_50,
        Diamonds_130,
        Diamonds_275,
        Diamonds_570,
        Diamonds_1500,
        Diamonds_3750,
        Diamonds_570_40,
        Diamonds_130_40,
        Diamonds_275_40,
        Diamonds_570_30,
        Diamonds_1500_30,
        Diamonds_3750_30,
    };

    public static Dictionary<string, string> DiamondsPriceFromGoogle = new Dictionary<string, string>();

    private static Dictionary<string, DiamondsData> DiamondsPriceList = new Dictionary<string, DiamondsData>();

    public static string currency = String.Empty;

    /// <summary>
    /// Each product id may appear only once, because Dictionary.Add throws on a duplicate key and
    /// that would fail the type initializer. The enum's declaration order differs from this
    /// registration order, but lookups go by the string id only.
    /// </summary>
    static _GA()
    {
        // Diamonds
        _add(Diamonds.Diamonds_50, "diamond001", 50, 179);
        _add(Diamonds.Diamonds_130, "diamond002", 130, 449);
        _add(Diamonds.Diamonds_275, "diamond003", 275, 899);
        _add(Diamonds.Diamonds_570, "diamond004", 570, 1799);
        _add(Diamonds.Diamonds_1500, "diamond005", 1500, 3599);
        _add(Diamonds.Diamonds_3750, "diamond006", 3750, 8999);
        _add(Diamonds.Diamonds_130_40, "discount01_40", 130, 270);
        _add(Diamonds.Diamonds_275_40, "discount02_40", 275, 540);
        _add(Diamonds.Diamonds_570_40, "discount03_40", 570, 1079);
        _add(Diamonds.Diamonds_570_30, "discount04_30", 570, 1259);
        _add(Diamonds.Diamonds_1500_30, "discount05_30", 1500, 2519);
        _add(Diamonds.Diamonds_3750_30, "discount06_30", 3750, 6299);
    }

    private static void _add(Diamonds id, String strId, int quantity, int costInCents)
    {
        DiamondsPriceList.Add(strId, new DiamondsData(id, strId, quantity, costInCents));
    }

    /// <summary>
    /// Returns the enum member's name, such as "Diamonds_275" for Diamonds.Diamonds_275, not the
    /// product id "diamond003".
    /// </summary>
    public static string _s(Diamonds id)
    {
        return id.ToString();
    }

    /// <summary>
    /// For example, "diamond003" gives Diamonds_275, while an unknown id gives Unknown after the
    /// error log.
    /// </summary>
    public static Diamonds _getId(string strId)
    {
        DiamondsData data = _getData(strId);
        Diamonds result = Diamonds.Unknown;
        if (data != null)
            result = data.Id;

        return result;
    }

    /// <summary>
    /// Cost is in cents: "discount02_40" gives 540, and an unknown id gives 0.
    /// </summary>
    public static int _getCost(string strId)
    {
        DiamondsData data = _getData(strId);
        int result = 0;
        if (data != null)
            result = data.Cost;

        return result;
    }

    /// <summary>
    /// Lookup shared by the getters. A null strId makes TryGetValue throw ArgumentNullException
    /// instead of logging.
    /// </summary>
    public static DiamondsData _getData(string strId)
    {
        DiamondsData result = null;

        if (!DiamondsPriceList.TryGetValue(strId, out result))
        {
            Debug.LogError("Wrong data: can't found data for " + strId);
        }

        return result;
    }

    /// <summary>
    /// For example, "diamond005" gives 1500.
    /// </summary>
    public static int _getQuantity(string strId)
    {
        DiamondsData data = _getData(strId);
        int result = 0;
        if (data != null)
            result = data.Quantity;

        return result;
    }

    public static void PurchasedDiamonds(string strId)
    {
    }

    /// <summary>
    /// Plain holder. Cost keeps the costInCents argument unchanged, so its value is in cents.
    /// </summary>
    public class DiamondsData
    {
        public Diamonds Id;
        public String StrId;
        public int Quantity;
        public int Cost;

        public DiamondsData(Diamonds id, String strId , int quantity, int costInCents)
        {
            Id = id;
            StrId = strId;
            Quantity = quantity;
            Cost = costInCents;
        }
    }
}
