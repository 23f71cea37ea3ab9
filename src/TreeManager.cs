/*
 * Shows one page of tree items from the shopItems XML in the store, four items per page.
 * GetShopItems, overridden from StoreManager, rebuilds the page. It destroys the previous
 * containers, clones emptyStoreContainer for each item whose index falls on the requested page,
 * and copies that item's child values into the clone's ButtonBuyPlaceTreeItem. storeContainerList
 * keeps the clones between calls, so RemoveAllShopItems and the next page change can destroy them.
 * If a page after the first ends up with nothing read, it steps back one page.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class TreeManager : StoreManager {
    public TextAsset shopItems;
    public GameObject emptyStoreContainer;
    public List<GameObject> storeContainerList = new List<GameObject>();

    public override void GetShopItems(int pageID) {
        GetTreeItems(pageID);
    }

    /// <summary>
    /// Destroys the cloned containers; the list itself keeps its entries until GetTreeItems
    /// replaces it.
    /// </summary>
    public override void RemoveAllShopItems() {
        for (int i = 0; i < this.storeContainerList.Count; i++) {
            Destroy(storeContainerList[i].gameObject);
        }
    }

    private void GetTreeItems(int pageId) {
        // The XML is parsed again on every page change.
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(shopItems.text);

        int index = 0;
        int targetPage = pageId;			// page to display

        //Store the last created page number for Next/Prev buttons
        int iscount = 0;
        //Store the current page
        this.currentPage = targetPage;

        for (int i = 0; i < this.storeContainerList.Count; i++) {
            Destroy(storeContainerList[i].gameObject);
        }
        // A new list replaces the old one after the old entries have been destroyed.
        this.storeContainerList = new List<GameObject>();
        //------------------get items here, 
        XmlNodeList itemList = xmldoc.GetElementsByTagName("item");
        foreach (XmlNode node in itemList) //using for each loop because its an xml node list
        {
            // Page p covers indexes (p-1)*4 to p*4-1; for example, page 2 shows items 4 to 7.
            if (index < (targetPage * 4) && index >= ((targetPage - 1) * 4)) {
                GameObject threeItem = (GameObject)Instantiate(emptyStoreContainer);
                
                threeItem.transform.parent = emptyStoreContainer.transform.parent;
                // Lays slots out left to right, 100 units apart from x=-150; on page 2, item 5 is
                // slot 1 and lands at x=-50, y=79.
                threeItem.transform.localPosition = new Vector3(-150 + (100 * (index - ((targetPage - 1) * 4))), 79f, 5f);
                threeItem.transform.localScale = emptyStoreContainer.transform.localScale;
                ButtonBuyPlaceTreeItem itemManager = threeItem.GetComponent<ButtonBuyPlaceTreeItem>();



                this.storeContainerList.Add(threeItem);
                // The item name comes from the first attribute of the item element, whatever that
                // attribute is called.
                string itemName = node.Attributes[0].InnerText;
                itemManager.Name = itemName;

                XmlNodeList itemchildList = node.ChildNodes;
                foreach (XmlNode item in itemchildList) {
                    // Counts the child elements of items on this page, so it stays 0 when no item
                    // with children fell on the page.
                    iscount++;
                    if (item.Name == "level") {
                        // int.Parse throws on non-numeric text, which stops the page build part
                        // way through.
                        itemManager.level = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "spriteName") {
                        itemManager.spriteName = item.InnerXml;
                    }
                    if (item.Name == "iconSpriteName") {
                        itemManager.iconSpriteName = item.InnerXml;
                    }
                    if (item.Name == "cashCost") {
                        itemManager.cashCost = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "diamondCost") {
                        itemManager.diamondCost = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "expOnPlace") {
                        itemManager.expOnPlace = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "expOnHarvest") {
                        itemManager.expOnHarvest = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "harvestItemName") {
                        itemManager.harvestItemName = item.InnerXml;
                    }
                    if (item.Name == "harvestItemVal1") {
                        itemManager.harvestItemVal1 = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "harvestItemVal2") {
                        itemManager.harvestItemVal2 = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "harvestItemVal3") {
                        itemManager.harvestItemVal3 = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "harvestItemVal4") {
                        itemManager.harvestItemVal4 = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "HoursToComplete") {
                        itemManager.HoursToComplete = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "MinutesToComplete") {
                        itemManager.MinutesToComplete = int.Parse(item.InnerXml);
                    }
                    if (item.Name == "numberOfSprites") {
                        itemManager.numberOfSprites = int.Parse(item.InnerXml);
                    }

                }

            }
            index++;
        }
        //If the count is 0, its out of bounds, this doesn't work with big indexes.
        if (iscount < 1 && targetPage > 1) {
            // Retries one page earlier; with 6 items, a request for page 5 recurses to pages 4, 3
            // and then 2, which shows items 4 and 5 and sets currentPage to 2.
            GetShopItems(targetPage - 1);
        }
    }

}
