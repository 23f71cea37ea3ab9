/*
 * Builds one page of the decoration shop from an XML text asset. A page shows up to four "item"
 * elements, each cloned from a template container, placed in a row and filled from the item's
 * child elements. Each rebuild first destroys the clones from the previous page. A page with no
 * items retries the page before it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class DecorationManager : StoreManager
{	
	public TextAsset decorationItems;
	public GameObject emptyDecorationContainer;
	public List<GameObject> decorationContainerList = new List<GameObject>();
	
	public override void GetShopItems(int pageID)
	{
		GetDecorationItems(pageID);
	}

	public override void RemoveAllShopItems()
	{
		// Destroys the clones but does not empty the list; GetDecorationItems replaces the list on
		// its next call.
		for (int i = 0; i < decorationContainerList.Count; i++)
		{
			Destroy(decorationContainerList[i].gameObject);
		}
	} 
	
	private void GetDecorationItems(int pageId)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(decorationItems.text);
		int index = 0;
		int nodeCount = 0;
		currentPage = pageId;
		for (int i = 0; i < decorationContainerList.Count; i++)
		{
			Destroy(decorationContainerList[i].gameObject);
		}
		decorationContainerList = new List<GameObject>();
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("item");
		foreach (XmlNode item in elementsByTagName)
		{
			// Pages are 1-based and hold four items each: page N takes item indexes (N-1)*4
			// through N*4-1, so page 2 shows indexes 4 to 7.
			if (index < pageId * 4 && index >= (pageId - 1) * 4)
			{
				GameObject gameObject = Object.Instantiate(emptyDecorationContainer) as GameObject;
				gameObject.transform.parent = emptyDecorationContainer.transform.parent;
				// Slots sit 100 units apart starting at x = -150, so the third item on a page
				// (offset 2) lands at x = 50.
				gameObject.transform.localPosition = new Vector3(-150f + 100f * (index - (pageId - 1) * 4), 79f, 5f);
				gameObject.transform.localScale = emptyDecorationContainer.transform.localScale;
				ButtonBuyPlaceDecorationItem component = gameObject.GetComponent<ButtonBuyPlaceDecorationItem>();
				decorationContainerList.Add(gameObject);
				XmlNodeList childNodes = item.ChildNodes;
				foreach (XmlNode node in childNodes)
				{
					// Only child nodes of items on this page are counted, so the count stays 0
					// when the page range contains no item elements.
					nodeCount++;
					if (node.Name == "level")
					{
						component.level = node.InnerXml;
					}
					if (node.Name == "decorationName")
					{
						component.storeName = node.InnerXml;
					}
					if (node.Name == "spriteName")
					{
						component.spriteName = node.InnerXml;
					}
					if (node.Name == "iconSpriteName")
					{
						component.iconSpriteName = node.InnerXml;
					}
					if (node.Name == "cashCost")
					{
						// int.Parse throws on non-integer text, and the exception stops the rest
						// of the page build.
						component.cashCost = int.Parse(node.InnerXml);
					}
					if (node.Name == "diamondCost")
					{
						component.diamondCost = int.Parse(node.InnerXml);
					}
					if (node.Name == "expOnPlace")
					{
						component.expOnPlace = int.Parse(node.InnerXml);
					}
					if (node.Name == "amount")
					{
						component.amount = node.InnerXml;
					}
					// Searches the whole item's markup, not just this child, so "animated"
					// anywhere inside the item sets the flag.
					if (item.OuterXml.Contains("animated"))
					{
						component.isAnimated = true;
					}
				}
			}
			index++;
		}
		// An empty page falls back to the previous one. Page 1 and lower do not fall back any
		// further.
		if (nodeCount < 1 && pageId > 1)
		{
			GetDecorationItems(pageId - 1);
		}
	}

	/// <summary>
	/// Counts the server decoration entries whose Name equals decoName, and returns 0 when the
	/// "decorations" list is absent.
	/// </summary>
	private int GetDecorationInventoryAmount(string decoName)
	{
		int result = 0;
		System.Collections.IList ilist = ServerGameManager.getInstance().DecorationsMap.GetIList("decorations");
		if (ilist != null)
		{
			foreach (ELMap item in ilist)
			{
				Decoration decoration = new Decoration(item);
				if (decoration.Name.Equals(decoName))
				{
					result++;
				}
			}
		}
		return result;
	}
}
