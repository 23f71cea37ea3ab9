using System.Collections.Generic;
using UnityEngine;
public class MachineManagerXML
{
    /// <summary>
    /// Keyed by machine name and filled by MachineDefinationData.ReLoad.
    /// </summary>
    public static Dictionary<string, MachineModelXML> machinesXMLDic = new Dictionary<string, MachineModelXML>();
	//This function will store the Values Based on the MachinesDefinition.XML
	public static void PopulateMachines()
	{
		MachineDefinationData.ReLoad();
	}

	//Function to Get the XML values for UnlockingCost.
	public static int GetUnlockingCost(string machineName)
	{
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.unlockingCost;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}

	//Function to Get the XML values for UnlockingLevel.
	public static int GetUnlockingLevel(string machineName)
	{
		// A missing machine gives unlocking level 0, which no level check will block.
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.unlockingLevel;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}
	
	//Function to Get the XML values for UnlockingHours.
	public static int GetUnlockingHours(string machineName)
	{
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.unlock_Hours;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}


	//Function to Get the XML values for UnlockingMinutes.
	public static int GetUnlockingMinutes(string machineName)
	{
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.unlock_Minutes;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}


	//Function to Get the XML values for UpgradingHours.
	public static int GetUpgradingHours(string machineName)
	{
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.upgrade_Hours;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}
	
	
	//Function to Get the XML values for UpgradingMinutes.
	public static int GetUpgradingMinutes(string machineName)
	{
		MachineModelXML model = new MachineModelXML();
		
		bool evaluation = machinesXMLDic.TryGetValue(machineName, out model);
		if(evaluation)
		{
			return model.upgrade_Minutes;
		}
		else
		{
			Debug.LogError("MACHINE doesn't exist, check the Machines_New.XML for " + machineName);
			return 0;
		}
	}

}
