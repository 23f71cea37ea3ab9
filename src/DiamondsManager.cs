/*
 * Converts coins, deeds and remaining production time into a gem (diamond) price, using only
 * static methods. GetDiamondsForSpeedUp asks getItemSecondsToComplete for an item's remaining
 * seconds. That method dispatches by item type to the crop and tree lookups, which load and scan
 * an XML text asset from Resources, or to the product lookup, which sums the times of a machine
 * recipe's inputs and recurses into nested products. No state is kept between calls, so each XML
 * lookup parses its file again.
 */
using System;
using System.Xml;
using UnityEngine;

public class DiamondsManager
{
    public DiamondsManager()
    {
    }

    const string SHOPITEM_XML = "ShopItems";
    const string TREEITEM_XML = "TreeItems";


    /// <summary>
    /// Tiered price. Up to 5000 coins costs 1 gem per 10 coins with a floor of 1, so 5 coins, zero
    /// or a negative amount give 1, and 5000 gives 500.
    /// </summary>
    public static int GetDiamondsAgainstCoins(int quantity)
    {
        int diamond = 0;
        int coins = quantity;
        if (coins <= 5000)
        {
            diamond = coins / 10;
            if (diamond < 1)
            {
                diamond = 1;
            }
            return diamond;
        }

        // Above 5000 coins the first 5000 cost a flat 500 gems, and the excess is priced at
        // 1 per 50 or 1 per 100 below. For example, 8000 coins gives 500 + 60 = 560 gems.
        diamond = 5000 / 10;
        coins = coins - 5000;

        if (coins <= 10000)
        {
            // Integer division drops the remainder, so 5049 coins gives 500 + 0 = 500.
            diamond += coins / 50;
            return diamond;
        }
        // Past 15000 coins only the part beyond 15000 is priced at 1 per 100. So 15000 coins gives
        // 500 + 200 = 700 gems, and 15100 gives 500 + 200 + 1 = 701.
        diamond += 10000 / 50 + (coins - 10000) / 100;
        return diamond;
    }

    /// <summary>
    /// A flat 5 gems per deed, so 3 deeds cost 15, with no floor or cap.
    /// </summary>
    public static int GetDiamondsAgainstDeeds(int quantity)
    {
        int dimaond = 0;
        int deeds = quantity;

        dimaond += deeds * 5;

        return dimaond;
    }

    /// <summary>
    /// The time price is multiplied by the quantity (a tenth of it for crops) and raised by 30%.
    /// For example, 7200 seconds gives 12 + ceil(3600 / 600) = 18, and 20 crops make that 18 × 2 ×
    /// 1.3 = 46.8, returned as 47.
    /// </summary>
    public static int GetDiamondsForSpeedUp(string itemName, int quantity, string itemType)
    {
        int diamond = 0;
        long secondsToComplete = getItemSecondsToComplete(itemName, GFConstants.GetItemTypeFromString(itemType));
        // Up to and including one hour, 1000 seconds costs ceil(1000 / 300) = 4 gems, and exactly
        // 3600 stays in this branch and costs 12, which matches the first-hour price.
        if (secondsToComplete > 3600) //if greater than an hour
        {
            // then first 1 hour = 12 diamonds
            // and then 10 minutes = 1 diamond 
            long extraSeconds = secondsToComplete - 3600;

            //convert seconds into number of diamonds
            diamond = Mathf.CeilToInt(12);

            diamond += Mathf.CeilToInt(extraSeconds / (float)600);
        }
        else
        {
            //5 minutes = 1 diamond
            diamond = Mathf.CeilToInt(secondsToComplete / (float)300);
        }

        //crop quantity is divided by 10, other items use the quantity directly
        float itemQuantity = 0;
        if (itemType.Equals(GFConstants.ItemType.Crop.ToString()))
        {
            itemQuantity = quantity / (float)10;
        }
        else
        {
            itemQuantity = quantity;
        }
        float returnDiamonds = diamond * itemQuantity;
        //taxes and fee = 30%
        returnDiamonds = returnDiamonds + (returnDiamonds * 0.30f);
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even neighbour,
        // rather than truncating.
        return Convert.ToInt32(returnDiamonds);
    }

    /// <summary>
    /// Any type other than crop, product or plant gives 0 seconds, which prices the speed-up at 0
    /// gems.
    /// </summary>
    static long getItemSecondsToComplete(string itemName, GFConstants.ItemType itemType)
    {
        switch (itemType)
        {
            case GFConstants.ItemType.Crop:
                return GetCropCompleteTimeInSeconds(itemName);

            case GFConstants.ItemType.Product:
                return GetProductCompleteTimeInSeconds(itemName);

            case GFConstants.ItemType.Plant:
                return GetTreeCompleteTimeInSeconds(itemName);
        }
        return 0;
    }

    /// <summary>
    /// Sums the production time of every input of the machine recipe named itemName. Crop and tree
    /// inputs count their time times a tenth of their amount, rounded up, so 5 crops taking 600
    /// seconds add ceil(600 × 0.5) = 300. Product inputs recurse and count their time times the
    /// whole amount. A name absent from machineInputDic gives 0, and inputs of other types add
    /// nothing.
    /// </summary>
    static long GetProductCompleteTimeInSeconds(string itemName)
    {
        long timeInSeconds = 0;
        MachineInputModel model = null;

        MachineInputManager.machineInputDic.TryGetValue(itemName, out model);

        if (model != null)
        {
            foreach (MachineInputItemModel inModel in model.items)
            {
                string internalItemType;
                // The input's type is read as a string from LevelUpManager's table and compared
                // against the enum names.
                internalItemType = (string)LevelUpManager.getInstance().hashtableForItemType[inModel.itemName];
                if (internalItemType.Equals(GFConstants.ItemType.Crop.ToString()))
                {
                    long inTimeInSeconds = GetCropCompleteTimeInSeconds(inModel.itemName);
                    float itemQty = (inModel.itemAmount / (float)10);
                    timeInSeconds += Mathf.CeilToInt(inTimeInSeconds * itemQty);
                }
                else if (internalItemType.Equals(GFConstants.ItemType.Product.ToString()))
                {
                    timeInSeconds += GetProductCompleteTimeInSeconds(inModel.itemName) * inModel.itemAmount;
                }
                else if (internalItemType.Equals(GFConstants.ItemType.Plant.ToString()))
                {
                    long inTimeInSeconds = GetTreeCompleteTimeInSeconds(inModel.itemName);
                    float itemQty = (inModel.itemAmount / (float)10);
                    timeInSeconds += Mathf.CeilToInt(inTimeInSeconds * itemQty);
                }
            }
        }

        return timeInSeconds;
    }

    /// <summary>
    /// Returns HoursToComplete × 3600 + MinutesToComplete × 60 for the ShopItems entry whose
    /// harvestItemName matches, so 1 hour 30 minutes gives 5400. It returns as soon as both fields
    /// are found. When nothing matches, it logs an error and returns 0.
    /// </summary>
    static long GetCropCompleteTimeInSeconds(string itemName)
    {
        string itemTimeInXmlName = string.Empty;

        int hours = 0;
        int minutes = 0;
        bool gotHours = false;
        bool gotMinutes = false;

        XmlDocument doc = null;
        TextAsset xmlFile = Resources.Load(SHOPITEM_XML) as TextAsset;
        doc = new XmlDocument();
        // A null resolver keeps the parser from fetching external entities or DTDs.
        doc.XmlResolver = null;
        doc.LoadXml(xmlFile.text);
        XmlNodeList nodes = doc.GetElementsByTagName("item");

        foreach (XmlNode node in nodes)
        {
            XmlNodeList childNodes = node.ChildNodes;
            foreach (XmlNode childNode in childNodes)
            {
                // The remembered name is the latest harvestItemName seen, so time fields count for
                // an item only when they come after its name element.
                if (childNode.Name == "harvestItemName")
                {
                    itemTimeInXmlName = childNode.InnerXml;
                }
                if (itemTimeInXmlName.Equals(itemName))
                {
                    if (childNode.Name == "HoursToComplete")
                    {
                        // int.Parse throws on a non-numeric value, so a malformed entry ends the
                        // lookup with an exception rather than 0.
                        hours = int.Parse(childNode.InnerXml);
                        gotHours = true;
                    }
                    if (childNode.Name == "MinutesToComplete")
                    {
                        minutes = int.Parse(childNode.InnerXml);
                        gotMinutes = true;
                    }

                    if (gotHours && gotMinutes)
                    {
                        return ((hours * 3600) + (minutes * 60));
                    }
                }
            }
        }

        Debug.LogError("Crop not find man" + itemName);
        return 0;
    }

    /// <summary>
    /// Runs the same scan as the crop lookup, over the TreeItems resource instead.
    /// </summary>
    static long GetTreeCompleteTimeInSeconds(string itemName)
    {
        string itemTimeInXmlName = string.Empty;

        int hours = 0;
        int minutes = 0;
        bool gotHours = false;
        bool gotMinutes = false;

        XmlDocument doc = null;
        TextAsset xmlFile = Resources.Load(TREEITEM_XML) as TextAsset;
        doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xmlFile.text);
        XmlNodeList nodes = doc.GetElementsByTagName("item");

        foreach (XmlNode node in nodes)
        {
            XmlNodeList childNodes = node.ChildNodes;
            foreach (XmlNode childNode in childNodes)
            {
                if (childNode.Name == "harvestItemName")
                {
                    itemTimeInXmlName = childNode.InnerXml;
                }
                if (itemTimeInXmlName.Equals(itemName))
                {
                    if (childNode.Name == "HoursToComplete")
                    {
                        hours = int.Parse(childNode.InnerXml);
                        gotHours = true;
                    }
                    if (childNode.Name == "MinutesToComplete")
                    {
                        minutes = int.Parse(childNode.InnerXml);
                        gotMinutes = true;
                    }

                    if (gotHours && gotMinutes)
                    {
                        return ((hours * 3600) + (minutes * 60));
                    }
                }
            }
        }
        Debug.LogError("TREE not find man" + itemName);
        return 0;
    }

}
