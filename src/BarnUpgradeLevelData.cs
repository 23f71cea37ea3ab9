/*
 * Loads one storage upgrade level from the Storage XML resource: its bolt, plank and tape costs,
 * the new item limit and a sprite name. It copies the three costs into a hashtable for the upgrade
 * dialog and passes the limit to GameController.
 */
using UnityEngine;
using System.Xml;
using ExtensionsNs;
using LitJson;
using System.Collections;
public class BarnUpgradeLevelData
{
	public int levelID;
	public int bolts;
	public int planks;
	public int tapes;
	public int limit;
	public string sprite = "";
	public Hashtable parameterForDialog = new Hashtable();


	public void RefillFromFile(int levelId)
	{
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;

		TextAsset file = Resources.Load("Storage") as TextAsset;
		document.LoadXml(file.text);

		XmlNode root = document.DocumentElement;


		// Finds the level element whose id attribute equals levelId. If there is none, the method
		// returns early and every field keeps its previous value.
		XmlNode node = root.SelectSingleNode(string.Format("/storage/level[@id='{0}']", levelId));
		if(node == null)
		{
			Debug.LogWarning("level "+levelId+" is not defined in Storage.XML");
			return;
		}
		levelID = levelId;

		node.TryGetInt("tapes", out tapes);	
		node.TryGetInt("bolts", out bolts);	
		node.TryGetInt("planks", out planks);	
		node.TryGetInt("limit", out limit);	
		node.TryGetString("sprite", out sprite);

		parameterForDialog .Add("tape", tapes);
		parameterForDialog .Add("bolt", bolts);
		parameterForDialog .Add("plank",  planks);
		GameController.newInventoryAmount = limit;
	}
}
