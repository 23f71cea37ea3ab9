/*
 * Rebuilds the shared field dictionary from the "fields" XML text resource. Every child of each
 * fields element becomes one FieldModel keyed by its element name, with price, level, type and
 * deeds read from its sub-elements.
 */
using UnityEngine;
using System.Xml;

public static class FieldsDefinationData  {

	private const string ITEMNODE = "fields";
	private const string FILENAME = "fields";
	private const string LEVEL= "level";
	private const string NAME= "name";
	private const string PRICE= "price";
	private const string TYPE= "type";
	private const string DEEDS= "deeds";
	

	public static void ReLoad()
	{
		// Clearing first makes a second call a full reload; without it, Add would throw on the
		// first name already present.
		FieldsManger.fieldsDic.Clear();
		XmlDocument doc = new XmlDocument();
		
		TextAsset xmlAsse = Resources.Load(FILENAME) as TextAsset;
		
		// If the resource is missing, the cast above yields null and this line throws.
		doc.LoadXml(xmlAsse.text);
		
		XmlNodeList itemNodes = doc.GetElementsByTagName(ITEMNODE);
		
		foreach (XmlNode itemLevl in itemNodes)
		{
			XmlNodeList itemContent = itemLevl.ChildNodes;
			
			
			foreach (XmlNode item in itemContent) 
			{
				FieldModel fieldModel = new FieldModel();
				fieldModel.name = item.Name;

				
				XmlNodeList content = item.ChildNodes;
				foreach (XmlNode nodeItem in content) 
				{
					// Sub-elements with other names are ignored and leave their field at its
					// default; non-numeric text makes int.Parse throw and stops the load partway.
					if (nodeItem.Name.Equals(PRICE)) 
					{
						fieldModel.price = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(LEVEL))
					{
						fieldModel.level = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(TYPE))
					{
						fieldModel.type = nodeItem.InnerText;
					}
					else if (nodeItem.Name.Equals(DEEDS))
					{
						fieldModel.deeds = int.Parse(nodeItem.InnerText);
					}
				}
				
				// A duplicate element name makes Add throw an ArgumentException, which ends the
				// reload with the dictionary partly filled.
				FieldsManger.fieldsDic.Add(fieldModel.name,fieldModel);
			}
	}
		Debug.Log("Total Fields  read are : "+ FieldsManger.fieldsDic.Count);
			
	}
}
