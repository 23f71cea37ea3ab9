/*
 * Rebuilds the machine input dictionary from the "MachinesInput" XML resource. Each child of every
 * machinesInput element becomes a MachineInputModel keyed by its element name. The hours, minutes,
 * output and level sub-elements fill fixed fields. Every other sub-element is taken as an
 * ingredient: its tag is the item and its text is the amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public static class MachineInputDefinationData  {
	
	private const string ITEMNODE = "machinesInput";
	private const string FILENAME = "MachinesInput";
	private const string HOURS = "hours";
	private const string MINUTES= "minutes";
	private const string OUTPUT = "output";
	private const string LEVEL = "level";

	
	public static void ReLoad()
	{
		MachineInputManager.machineInputDic.Clear();
		XmlDocument doc = new XmlDocument();
		
		TextAsset xmlAsse = Resources.Load(FILENAME) as TextAsset;
		
		doc.LoadXml(xmlAsse.text);
		
		XmlNodeList itemNodes = doc.GetElementsByTagName(ITEMNODE);
		
		foreach (XmlNode itemLevl in itemNodes)
		{
			XmlNodeList itemContent = itemLevl.ChildNodes;
			
			
			foreach (XmlNode item in itemContent) 
			{
				
				MachineInputModel model = new MachineInputModel(); 
				
				model.name = item.Name;
				
				XmlNodeList content = item.ChildNodes;
				// A fresh list for each machine keeps ingredients from carrying over between
				// entries.
				List<MachineInputItemModel> itemModelList = new List<MachineInputItemModel>();
				foreach (XmlNode nodeItem in content) 
				{
					
					if (nodeItem.Name.Equals(HOURS)) 
					{
						model.hours = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(MINUTES)) 
					{
						model.minutes = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(OUTPUT)) 
					{
						model.output = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(LEVEL)) 
					{
						model.level = int.Parse(nodeItem.InnerText);
					}
					else 
					{

						// Example: <wheat>3</wheat> under a machine adds item wheat with amount 3.
						// Any unexpected tag is treated the same way, and non-numeric text throws.
						MachineInputItemModel machineItemModel = new MachineInputItemModel(); 
						

						machineItemModel.itemName = nodeItem.Name ;
						machineItemModel.itemAmount = int.Parse(nodeItem.InnerText);

						itemModelList.Add(machineItemModel);
					}
				}

				model.items = itemModelList;

				// A repeated machine name makes Add throw an ArgumentException and ends the reload
				// partway.
				MachineInputManager.machineInputDic.Add(model.name,model);
			}
		}
		Debug.Log("Total Machine Input read are : "+ MachineInputManager.machineInputDic.Count);
		
	}
}
