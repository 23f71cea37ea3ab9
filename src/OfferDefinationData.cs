/*
 * Loads offer definitions from the Offers_New text resource and fills three shared tables on
 * GameController, each keyed by an offer's offerChance value. For each offer element, ReLoad reads
 * the child values in a fixed order through the Read helpers. It then stores the offer itself, its
 * order quantities and its plane quantities. The three tables are cleared first, so a repeat call
 * replaces their contents instead of adding to them; an offerChance already present keeps its
 * first entry in all three tables.
 */
using System.Xml;
using UnityEngine;
using System.IO;
using System;

public static class OfferDefinationData {

    const string ITEMNODE = "offer";
    const string FILENAME = "Offers_New";
    const string LEVEL = "level";


    //The following values will be read from xml
    const string OFFERCHANCE = "offerChance";
    const string OFFER_ITEM = "item";
    const string OFFER_TYPE = "type";
    const string OFFER_PRICE = "price";
    const string OFFER_EXP = "exp";

    // each level will have some quantity values. It represents no.of products per as offer, trucks per plane offer etc.
    const string MAX_OFFER_QTY_CROP = "maxOfferQtyT1";
    const string MAX_OFFER_QTY_PRODUCT = "maxOfferQtyT2";
    const string MAX_PLANE_QTY_CROP = "maxPlaneQtyT1";
    const string MAX_PLANE_QTY_PRODUCT = "maxPlaneQtyT2";

    const string PRODUCTS_IN_PLANE_OFFER = "productsInOffer";
    const string ICON_NAME = "iconname";

    #region private read methods
    /// <summary>
    /// Moves forward to the next element with this name anywhere after the current position and
    /// reads its text; if none is found, the output is null and false is returned. The search only
    /// runs forward, so each offer must list its children in the order ReLoad asks for them, or a
    /// read can land on a later element.
    /// </summary>
    private static bool Read(XmlReader reader, string nodeId, out string destignation)
    {
        bool result = reader.ReadToFollowing(nodeId);
        destignation = null;
        if (result)
        {
            destignation = reader.ReadElementContentAsString();
        }
        return result;

    }

    /// <summary>
    /// Same forward search; the output is 0 when the element is absent, and ReadElementContentAsInt
    /// throws if its text is not an integer.
    /// </summary>
    private static bool Read(XmlReader reader, string nodeId, out int destignation)
    {
        bool result = reader.ReadToFollowing(nodeId);
        destignation = 0;
        if (result)
        {
            destignation = reader.ReadElementContentAsInt();
        }
        return result;
    }

    /// <summary>
    /// Float version, used for the offer price; also 0 when the element is absent.
    /// </summary>
    private static bool Read(XmlReader reader, string nodeId, out float destignation)
    {
        bool result = reader.ReadToFollowing(nodeId);
        destignation = 0;
        if (result)
        {
            destignation = reader.ReadElementContentAsFloat();
        }
        return result;
    }
    #endregion
    public static void ReLoad()
    {

        // The as-cast yields null if no TextAsset named Offers_New loads, and reading text from it
        // then throws.
        TextAsset staticInfoAsset = (Resources.Load(FILENAME) as TextAsset);
        using (XmlReader reader = XmlReader.Create(new StringReader(staticInfoAsset.text)))
        {

        // Clearing before reading lets ReLoad be called again without leaving stale or duplicate
        // entries.
        GameController.GlobalCustomerData.offerList.Clear();                
        GameController.GlobalCustomerData.levelList.Clear(); // Single level will have some quantity values.
        GameController.GlobalPlaneData.planeQuantityList.Clear();
        while(reader.Read())   
        {

        
         
                // Jumps to the first offer element; the do-while below then repeats for as long as
                // ReadToNextSibling finds another offer element.
                if (reader.ReadToFollowing(ITEMNODE))
                {
                    
                        do
                        {        
                            
                            // Fresh objects per offer: the level model takes the order crop and
                            // product caps, the plane model takes the plane caps.
                            OffersModel modelItem = new OffersModel();
                            OffersQuantityModel modelItemLevel = new OffersQuantityModel();                        
                            OffersQuantityModel modelItemPlane = new OffersQuantityModel();                            
                            // The order of these calls must match the element order inside each
                            // offer, because every Read searches forward from where the last one
                            // stopped.
                            Read(reader, OFFERCHANCE, out modelItem.offerChance);                            
                            Read(reader, OFFER_ITEM, out modelItem.name);                            
                            Read(reader, OFFER_TYPE, out modelItem.type);                            
                            Read(reader, MAX_OFFER_QTY_CROP, out modelItemLevel.cropQuantity);                            
                            Read(reader, MAX_OFFER_QTY_PRODUCT, out modelItemLevel.productQuantity);                            
                            Read(reader, MAX_PLANE_QTY_CROP, out modelItemPlane.cropQuantity);                            
                            Read(reader, MAX_PLANE_QTY_PRODUCT, out modelItemPlane.productQuantity);                            
                            Read(reader, OFFER_PRICE, out modelItem.offerReward);    
                            Read(reader, OFFER_EXP, out modelItem.xp);                    
                            Read(reader, ICON_NAME, out modelItem.iconname);
                            Read(reader, PRODUCTS_IN_PLANE_OFFER, out modelItem.productsInPlaneOffers);
                            // offerChance is the shared key; for example, two offers that both
                            // have offerChance 3 leave only the first offer's data in all three
                            // tables.
                            if (!GameController.GlobalCustomerData.offerList.ContainsKey(modelItem.offerChance))
                            {
                                GameController.GlobalCustomerData.offerList.Add(modelItem.offerChance, modelItem);
                            }

                            if (!GameController.GlobalCustomerData.levelList.ContainsKey(modelItem.offerChance))
                            {//adding into list level quantity info for each level as key
                                GameController.GlobalCustomerData.levelList.Add(modelItem.offerChance, modelItemLevel);
                            }

                            if (!GameController.GlobalPlaneData.planeQuantityList.ContainsKey(modelItem.offerChance))
                            {//adding into list plane quantity info for each level as key
                                GameController.GlobalPlaneData.planeQuantityList.Add(modelItem.offerChance, modelItemPlane);
                            }

                        }

                        while (reader.ReadToNextSibling(ITEMNODE));                        
                    
                }
        }

        // Logs the number of distinct offerChance keys stored, which is lower than the number of
        // offer elements when keys repeat.
        Debug.Log("Total offers read  " + GameController.GlobalCustomerData.offerList.Count);
        }
    }
}
