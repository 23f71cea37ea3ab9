/*
 * Rebuilds the machines from a map. It removes this object's children, then creates a
 * machinePrefab for each entry in the machines list and loads it with a MachineModel built from
 * that entry.
 */
using System;
using System.Collections;
using UnityEngine;

public class StoreMachineController : MonoBehaviour
{
	private static StoreMachineController instance;

	public static StoreMachineController Instance
	{
		get
		{
			return StoreMachineController.instance;
		}
	}

	private void Start()
	{
		StoreMachineController.instance = this;
	}

	/// <summary>
	/// Awake runs before any Start, so Instance is usable from other objects' Start methods; Start
	/// sets the same value again.
	/// </summary>
	private void Awake()
	{
		StoreMachineController.instance = this;
	}

	public void LoadMachines(ELMap mac)
	{
		this.RemoveAlreadyLoadedMachines();
		// A null map still clears the old machines but loads none.
		if (mac != null)
		{
			IList ilist = mac.GetIList("machines");
			if (ilist != null)
			{
				foreach (object obj in ilist)
				{
					ELMap map = (ELMap)obj;
					GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/machinePrefab")) as GameObject;
					MachineController component = gameObject.GetComponent<MachineController>();
					if (component != null)
					{
						component.LoadMachine(new MachineModel(map));
					}
				}
			}
		}
	}

	private void RemoveAlreadyLoadedMachines()
	{
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			GameObject gameObject = base.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
