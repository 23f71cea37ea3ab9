/*
 * Holds the slot count and slot-unlock costs, starting at 2 diamonds, 5 friends and 5 slots. Its
 * JSON string leaves out cid, while the map used for saving includes it.
 */
using UnityEngine;

public class RSSModel  
{

	public int diamondsForNewSlot;

	public int friendsForNewSlot;

	public int slotsCount;

	public int cid;

	public RSSModel() 
	{
		diamondsForNewSlot = 2;
		friendsForNewSlot = 5;
		slotsCount = 5;
		cid = GameStateManager.Instance().getClientId();

	}

	public string getAsJson()
	{
		return "{\"diamondsForNewSlot\":"+diamondsForNewSlot+",\"friendsForNewSlot\":"+friendsForNewSlot+",\"slotsCount\":"+slotsCount+"}";
	}
	public ELMap getJsonMap()
	{
		var map = new ELMap();
		map.SetProperty("diamondsForNewSlot", diamondsForNewSlot);
		map.SetProperty("friendsForNewSlot", friendsForNewSlot);
		map.SetProperty("slotsCount", slotsCount);
		map.SetProperty ("cid", cid);
		return map;
	}
}
