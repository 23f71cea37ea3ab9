/*
 * Stores itself in a static field on Awake and Start, exposed through Instance.
 */
using UnityEngine;

public class MachinesLoader : MonoBehaviour
{
	private static MachinesLoader instance = null;
	
	void Start ()
	{
		instance = this;
	}
	
	void Awake()
	{
		instance = this;	
	}
	
	public static MachinesLoader Instance
	{
		get{return instance;}
	}
	
	public void LoadAlreadyPlacedMachines()
	{
	}
}
