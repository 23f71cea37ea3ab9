/*
 * Holds a static name-keyed MachineInputModel dictionary and hands reloading off; both lookups
 * return 0 for any name.
 */
using System.Collections.Generic;
using UnityEngine;
public class MachineInputManager
{
	public static Dictionary<string,MachineInputModel> machineInputDic = new Dictionary<string, MachineInputModel>();
	
	public static void PopulateFields()
	{
		MachineInputDefinationData.ReLoad();
	}
	public static int GetPrice(string name)
	{
		return 0;
	}
	
	public static int GetLevel(string name)
	{
		return 0;
	}
}
