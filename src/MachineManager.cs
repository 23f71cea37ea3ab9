/*
 * Builds the machine store page by page from the machineItems XML. For each item on the page it
 * clones emptyMachineContainer and fills the clone's ButtonBuyPlaceMachineItem from that item's
 * child elements. GetShopItems is the StoreManager entry point, and earlier clones are destroyed
 * before each rebuild.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class MachineManager : StoreManager {

	public TextAsset machineItems;
	public GameObject emptyMachineContainer;
	
	/// <summary>
	/// Clones of the current page; RemoveAllShopItems destroys them but keeps the list, which
	/// GetMachineItems replaces.
	/// </summary>
	public List<GameObject> machineContainerList = new List<GameObject>();

	public override void GetShopItems(int pageID)
	{
		GetMachineItems(pageID);
	}

	public override void RemoveAllShopItems()
	{
		for (int i = 0; i < machineContainerList.Count; i++)
		{
			Destroy(machineContainerList[i].gameObject);
		}
	}

	void GetMachineItems(int pageId)
	{
		XmlDocument machineItemXML = new XmlDocument();
		machineItemXML.LoadXml(machineItems.text);

		int i = 0;
		
		//Get the current page
		int storeContainerNum = pageId;
		int peopleCount = 0;
		
		currentPage = pageId;

		for(int k= 0 ; k< machineContainerList.Count ; k++)
		{
			Destroy(machineContainerList[k].gameObject);
		}
		machineContainerList = new List<GameObject>();
		
		XmlNodeList NodeList = machineItemXML.GetElementsByTagName("item");
		foreach (XmlNode n in NodeList)
		{
			// Pages start at 1 and hold four items each: page 2 takes items 4 to 7, and i counts
			// every item, shown or not.
			if (i < storeContainerNum * 4 && i >= (storeContainerNum - 1) * 4)
			{
				GameObject storeContainer = GameObject.Instantiate(emptyMachineContainer) as GameObject;
				storeContainer.transform.parent = emptyMachineContainer.transform.parent;
				// Slots 0 to 3 sit at x -150, -50, 50 and 150, so item 4 (page 2, slot 0) lands at
				// -150.
				storeContainer.transform.localPosition = new Vector3(-150 + 100 * (i  - (storeContainerNum - 1) * 4), 79, 5);
				storeContainer.transform.localScale = emptyMachineContainer.transform.localScale;
				ButtonBuyPlaceMachineItem buyItemScript = storeContainer.GetComponent<ButtonBuyPlaceMachineItem>();
				machineContainerList.Add(storeContainer);
				
				//Loop each item to get the details
				
				XmlNodeList nodeList = n.ChildNodes;
				foreach (XmlNode node in nodeList)
				{
					// Counts child elements of items on this page; it stays 0 when the page has no
					// items or only empty ones.
					peopleCount++;
					if (node.Name == "level")
					{
						buyItemScript.level = node.InnerXml;
					}
					
					if (node.Name == "machineName")
					{
						buyItemScript.storeName = node.InnerXml;
					}
					
					if (node.Name == "spriteName")
					{
						buyItemScript.spriteName = node.InnerXml;
					}
					
					if (node.Name == "iconSpriteName")
					{
						buyItemScript.iconSpriteName = node.InnerXml;
					}
					
					if (node.Name == "cashCost")
					{
						// int.Parse throws on text that isn't an integer, leaving the page partly
						// built.
						buyItemScript.cashCost = int.Parse(node.InnerXml);
					}

					if (node.Name == "diamondCost")
					{
						buyItemScript.diamondCost = int.Parse(node.InnerXml);
					}
					
					if (node.Name == "amount")
					{
						buyItemScript.amount = node.InnerXml;
					}
					
					if (node.Name == "unlockingHours")
					{
						buyItemScript.unlockingHours = int.Parse(node.InnerXml);
					}
					if (node.Name == "unlockingMinutes")
					{
						buyItemScript.unlockingMinutes = int.Parse(node.InnerXml);
					}
					
					if (node.Name == "upgradingHours")
					{
						buyItemScript.upgradingHours = int.Parse(node.InnerXml);
					}
					if (node.Name == "upgradingMinutes")
					{
						buyItemScript.upgradingMinutes = int.Parse(node.InnerXml);
					}

					if (node.Name == "expOnPlace")
					{
						buyItemScript.expOnPlace = int.Parse(node.InnerXml);
					}
				}
			}
			i++;
		}
		//Because the last few doesnt have items and not deselecting
		if (peopleCount < 1)
		{
			// An empty page falls back to the one before it: with 9 items, page 4 shows page 3.
			GetMachineItems(storeContainerNum - 1);
		}
	}
}
