using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class DecorationManager : StoreManager
{	
	public TextAsset decorationItems;
	public GameObject emptyDecorationContainer;
	public List<GameObject> decorationContainerList = new List<GameObject>();
	
	/// <summary>
	/// pageID is 1-based; page n holds items (n-1)*4 through n*4-1.
	/// </summary>
	public override void GetShopItems(int pageID)
	{
		GetDecorationItems(pageID);
	}

	/// <summary>
	/// Destroys the containers but keeps the stale references in the list.
	/// </summary>
	public override void RemoveAllShopItems()
	{
		for (int i = 0; i < decorationContainerList.Count; i++)
		{
			Destroy(decorationContainerList[i].gameObject);
		}
	} 
	
	private void GetDecorationItems(int pageId)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// No resolver, so external entities and DTDs in the XML are not fetched.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(decorationItems.text);
		int num = 0;
		int num2 = pageId;
		int num3 = 0;
		currentPage = num2;
		for (int i = 0; i < decorationContainerList.Count; i++)
		{
			Destroy(decorationContainerList[i].gameObject);
		}
		decorationContainerList = new List<GameObject>();
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("item");
		foreach (XmlNode item in elementsByTagName)
		{
			// Four items per page. For page 2, items 4 to 7 are placed at x = -150, -50, 50 and
			// 150.
			if (num < num2 * 4 && num >= (num2 - 1) * 4)
			{
				GameObject gameObject = Object.Instantiate(emptyDecorationContainer) as GameObject;
				gameObject.transform.parent = emptyDecorationContainer.transform.parent;
				gameObject.transform.localPosition = new Vector3(-150f + 100f * (num - (num2 - 1) * 4), 79f, 5f);
				gameObject.transform.localScale = emptyDecorationContainer.transform.localScale;
				ButtonBuyPlaceDecorationItem component = gameObject.GetComponent<ButtonBuyPlaceDecorationItem>();
				decorationContainerList.Add(gameObject);
				XmlNodeList childNodes = item.ChildNodes;
				foreach (XmlNode item2 in childNodes)
				{
					// Counts child nodes of items placed on this page; zero means the page was
					// empty.
					num3++;
					if (item2.Name == "level")
					{
						component.level = item2.InnerXml;
					}
					if (item2.Name == "decorationName")
					{
						component.storeName = item2.InnerXml;
					}
					if (item2.Name == "spriteName")
					{
						component.spriteName = item2.InnerXml;
					}
					if (item2.Name == "iconSpriteName")
					{
						component.iconSpriteName = item2.InnerXml;
					}
					if (item2.Name == "cashCost")
					{
						// int.Parse throws FormatException on non-numeric costs or experience,
						// leaving this page half built.
						component.cashCost = int.Parse(item2.InnerXml);
					}
					if (item2.Name == "diamondCost")
					{
						component.diamondCost = int.Parse(item2.InnerXml);
					}
					if (item2.Name == "expOnPlace")
					{
						component.expOnPlace = int.Parse(item2.InnerXml);
					}
					if (item2.Name == "amount")
					{
						component.amount = item2.InnerXml;
					}
					// Matches "animated" anywhere in the item's XML, including inside other
					// values.
					if (item.OuterXml.Contains("animated"))
					{
						component.isAnimated = true;
					}
				}
			}
			num++;
		}
		// An empty page falls back to the previous one. Page 1 and lower do not fall back any
		// further.
		if (num3 < 1 && num2 > 1)
		{
			GetDecorationItems(num2 - 1);
		}
	}

	/// <summary>
	/// Counts how many placed decorations carry this exact name; a missing list gives 0.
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
