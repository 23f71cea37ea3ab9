/*
 * Rebuilds the shared machine dictionary from the "Machines" XML text resource. Each child of
 * every machines element becomes a MachineModelXML keyed by its element name. Unlocking cost and
 * level, plus unlock and upgrade durations in hours and minutes, are parsed as integers. A child
 * named upgradingNeeds is skipped.
 */
using UnityEngine;
using System.Xml;

public static class MachineDefinationData  {

	private const string ITEMNODE = "machines";
	private const string FILENAME = "Machines";
	private const string UNLOCKING_LEVEL= "unlockingLevel";
	private  const string UNLOCKING_COST = "unlockingCost";
	private const string UNLOCKING_HOURS = "unlockingHours";
	private const string UNLOCKING_MINUTES= "unlockingMinutes";
	private const string UPGRADING_HOURS= "upgradingHours";
	private const string UPGRADING_MINUTES= "upgradingMinutes";
	private const string UPGRADING_NEEDS = "upgradingNeeds";
	

	public static void ReLoad()
	{
		// Clearing first lets ReLoad run again without Add throwing on names that are already
		// loaded.
		MachineManagerXML.machinesXMLDic.Clear();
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

				MachineModelXML model = new MachineModelXML(); 
				
				model.name = item.Name;
				// An element named upgradingNeeds at this level gets no dictionary entry at all.
				if (model.name.Equals(UPGRADING_NEEDS))
					continue;

				XmlNodeList content = item.ChildNodes;
				// Sub-elements with other names are ignored and leave their field at its default;
				// non-numeric text makes int.Parse throw and aborts the reload with the dictionary
				// partly filled.
				foreach (XmlNode nodeItem in content) 
				{

					if (nodeItem.Name.Equals(UNLOCKING_COST)) 
					{
						model.unlockingCost = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(UNLOCKING_LEVEL)) 
					{
						model.unlockingLevel = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(UPGRADING_HOURS)) 
					{
						model.upgrade_Hours  = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(UPGRADING_MINUTES)) 
					{
						model.upgrade_Minutes  = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(UNLOCKING_HOURS)) 
					{
						model.unlock_Hours  = int.Parse(nodeItem.InnerText);
					}
					else if (nodeItem.Name.Equals(UNLOCKING_MINUTES)) 
					{
						model.unlock_Minutes = int.Parse(nodeItem.InnerText);
					}
				}

				// A repeated machine name makes Add throw an ArgumentException.
				MachineManagerXML.machinesXMLDic.Add(model.name,model);
			}
		}
		Debug.Log("Total Machines read are : "+ MachineManagerXML.machinesXMLDic.Count);

	}
}
