/*
 * Holds one boat's timing, state and experience values, built either with defaults or from an
 * ELMap, and turns itself back into JSON text or an ELMap. Both constructors take cid from the
 * current GameStateManager client id, never from the map.
 */
using System.Collections;

public class BoatModel 
{
	
	private const string KEY_ARRIVAL_TIME = "arrivalTime";
	private const string KEY_DEPARTURE_TIME = "departureTime";
	private const string KEY_INTERVAL = "interval";
	private const string KEY_STATE = "state";
	private const string KEY_EXPERIENCE_EARN = "experienceEarn";
	/**
	 * Arrival time in milliseconds
	 */
	public long arrivalTime;
	
	/**
	 * Departure time in milliseconds
	 */
	public long departureTime;
	
	/**
	 * Interval between boats in milliseconds
	 */
	public long interval; 
	
	/**
	 * State of the boat
	 */
	public int state;
	
	public int experienceEarn;
	public int cid;

	public BoatModel(ELMap infoMap)
	{
		populate(infoMap);
	}
	
	public BoatModel()
	{
		arrivalTime = 0;
		departureTime = 0;
		interval = 0;
		// State defaults to 1, the same fallback populate uses when the key is missing.
		state = 1;
		experienceEarn = 0;
		cid = GameStateManager.Instance().getClientId();
	}
	
	/// <summary>
	/// Builds the JSON by string concatenation and includes cid; every field is numeric, so no
	/// escaping is needed.
	/// </summary>
	public string getJsonString()
	{
		return "{\"arrivalTime\":" + arrivalTime
			+ ",\"departureTime\":" + departureTime
				+ ",\"interval\":" + interval
				+ ",\"state\":" + state
					 + ",\"cid\":" + cid
					+ ",\"experienceEarn\":" + experienceEarn
					+ "}";
	}
	
	/// <summary>
	/// Produces a map by round-tripping through getJsonString and the JSON decoder.
	/// </summary>
	public ELMap getMap()
	{
		return new ELMap(Utils.JsonSerializer.Decode(getJsonString()) as Hashtable);
	}

	private void populate(ELMap map)
		{
				arrivalTime = map.GetLongValueForKey (KEY_ARRIVAL_TIME, 0);
				departureTime = map.GetLongValueForKey (KEY_DEPARTURE_TIME, 0);
				interval = map.GetLongValueForKey (KEY_INTERVAL, 0);
				state = map.GetIntValueForKey (KEY_STATE, 1);
				
				experienceEarn = map.GetIntValueForKey (KEY_EXPERIENCE_EARN, 0);
				cid = GameStateManager.Instance().getClientId();

		}
	}
