/*
 * ReLoad empties the regular dictionary in UnlockItemsManager and fills both dictionaries by
 * parsing the same XML resource twice, once for each element name. Regular sets are keyed by level
 * and special sets by occurence. Each set holds its unlock models in document order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
/**
 * Reads the level unlock items, regular and special, from the LevelUnlockItems resource.
 * Each item set is tied to a level (or occurence) and holds the items given out for it.
 */
public static class UnlockItemDefinationData {	
	const string specialItemDefines = "specialItems";
	const string itemDefines = "unlockItems";
	const string filename = "LevelUnlockItems";
	const string INTERNAL_ITEM_NODE = "item";
	const string LEVEL = "level";
	const string OCCURENCE = "occurence";
	const string NAME = "name";
	const string ICON = "iconName";
	const string TYPE = "type";
	const string QUANTITY = "quantity";
	/// <summary>
	/// Only the regular dictionary is cleared. Special sets already present stay, because ReadItems
	/// skips keys that the special dictionary already has.
	/// </summary>
	public static void ReLoad(){
		UnlockItemsManager.unlockedItemDic.Clear();
		ReadItems(itemDefines);
		ReadItems(specialItemDefines);
		Debug.Log("Total Regular Items read are : "+UnlockItemsManager.unlockedItemDic.Count);
		Debug.Log("Total Special Items read are : " + UnlockItemsManager.specialItemDic.Count);
	}
	
	private static void ReadItems(string itemNode){
		XmlDocument xmlDocument = new XmlDocument();
		TextAsset textAsset = Resources.Load(filename) as TextAsset;
		xmlDocument.LoadXml(textAsset.text);
		XmlNodeList itemsNode = xmlDocument.GetElementsByTagName(itemNode);
		
		// Each matching element becomes one set. A level or occurence child gives its key, and
		// every other child is read as one item.
		foreach(XmlNode itemNodes in itemsNode){
			XmlNodeList innerItemNodeChildNodes = itemNodes.ChildNodes;
			
			UnlockedItemModel unlockedItemModel = new UnlockedItemModel();
			unlockedItemModel.listUnlockItems = new List<UnlockModel>();		
			UnlockModel unlockModel = new UnlockModel();
			foreach (XmlNode innerItemNode in innerItemNodeChildNodes) {
				XmlNodeList childOfItemNode = innerItemNode.ChildNodes;
				if(innerItemNode.Name.Equals("level") || innerItemNode.Name.Equals("occurence")){
					unlockedItemModel.level = int.Parse(innerItemNode.InnerText);
				}
				else{
					// Item fields are matched by child name and unknown children are ignored. A
					// quantity that is not an integer makes int.Parse throw.
					foreach (XmlNode node in childOfItemNode) {
						if(node.Name.Equals("name"))
							unlockModel.itemName = node.InnerText;
						else if(node.Name.Equals("iconName"))
							unlockModel.itemIconName = node.InnerText;
						else if(node.Name.Equals("type"))
							unlockModel.itemType = node.InnerText;
						else if(node.Name.Equals("quantity"))
							unlockModel.itemQuantity = int.Parse(node.InnerText);
					}
					unlockedItemModel.listUnlockItems.Add(unlockModel);
					// A fresh model for each item keeps the list entries from sharing one object.
					unlockModel = new UnlockModel();		
				}	
			}
			
			if(itemNode.Equals(itemDefines)){
				// For example, a level of 5 with one item of quantity 2 stores key 5. Add throws
				// on a repeated level, while a repeated special key keeps the first set.
				UnlockItemsManager.unlockedItemDic.Add(unlockedItemModel.level,unlockedItemModel);
			}else if(itemNode.Equals(specialItemDefines)){
				if(!UnlockItemsManager.specialItemDic.ContainsKey(unlockedItemModel.level)){
					UnlockItemsManager.specialItemDic.Add(unlockedItemModel.level,unlockedItemModel);
				}
			}
		}	
	}
}
