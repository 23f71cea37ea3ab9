/*
 * Keeps the one shared boat model and its voyage state (Locked, Arrived, Departed, stored as 1 to
 * 3) and saves every change through DeltaManager. LoadBoatModel must run before SetBoatState,
 * which reads the model without a null check. GetBoatState reports Locked when no model is loaded.
 * The docked-to-away change is the point where the next order set is created.
 */
using UnityEngine;

public class BoatManager {

	public enum BoatState
	{
		Locked,
		Arrived,
		Departed
	}

	public const string BOAT_STATE_KEY = "GF_Boat_State";
	public BoatModel boatModel;
	static BoatManager sharedInstance;

	private BoatManager()
	{
	}

	public void SetBoatState(BoatState state)
	{
		Debug.Log("SetBoatStateCalled" + state);
		// Orders are created only on the Arrived to Departed change, and the flag stops
		// ShowBoatAfterExpiry from creating them a second time.
		if(state == BoatState.Departed && boatModel.state == StateToInteger(BoatState.Arrived))
		{
			Debug.Log("While Changing StATE" + state);
            BoatOrderManager.getInstance().PopulateBoatOrders();
            PlayerPrefs.SetInt("NewBoatOrderCreated",1);    //To avoid doublic Boat Order Creation on Data Load, as its already created during state change
		}
		boatModel.state = StateToInteger(state);
		SaveBoatModel();
	}

    public BoatState GetBoatState()
	{
		if(boatModel != null)
			return IntergerToState(boatModel.state);
		return BoatState.Locked;
	}
	
	public void SetBoatExperience(int experience)
	{
		if(boatModel != null)
		{
			boatModel.experienceEarn = experience;
			SaveBoatModel();
		}
	}

	/// <summary>
	/// Created lazily on first use and kept for the rest of the session.
	/// </summary>
	public static BoatManager getInstance()
	{
		if(sharedInstance == null)
		{
			sharedInstance = new BoatManager();
		}
		return sharedInstance;
	}
	
	private int GetQuantityFromInventory(string itemName)
	{
		return StashManager.getInstance().getItemCount(itemName);
	}


	#region helper methods

	/// <summary>
	/// Any value other than 1 to 3, such as 0, reads as Locked.
	/// </summary>
	private BoatState IntergerToState(int stateInt)
	{
		BoatState state = BoatState.Locked;
		switch (stateInt) 
		{
			case 1:
				state = BoatState.Locked;
				break;
			case 2:
				state = BoatState.Arrived;
				break;
			case 3:
				state = BoatState.Departed;
				break;
			default:
				break;
		}
		return state;
	}

	private int StateToInteger(BoatState state)
	{
		int stateInt = 0;
		switch (state) 
		{
			case BoatState.Locked:
				stateInt = 1;
				break;
			case BoatState.Arrived:
				stateInt = 2;
				break;
			case BoatState.Departed:
				stateInt = 3;
				break;
			default:
				break;
		}
		return stateInt;
	}

	#endregion

	#region local and cloud methods
	public void SaveBoatModel()
	{
        Debug.LogError("ASve voar is caled d---------------------------->>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        DeltaManager.sharedDeltaManager().UpdateObject(boatModel.getMap(), objectType.boatmodel, false);
	}

    public void UpdateBoatModelFromShipButton()
    {
        long arrivalTime = boatModel.arrivalTime;
        long departureTime = boatModel.departureTime;
        // The cycle is shortened by the docked time still left and the docked span is set to zero.
        // For example, 1000 s left on an 83220 s cycle leaves 82220.
        boatModel.interval = boatModel.interval - GFUtil.getRemainingTime(arrivalTime, departureTime);
        boatModel.departureTime = 0;
        SaveBoatModel();
    }

    public void LoadBoatModel(ELMap boatMap)
    {
        // A null map, or one whose text is under 20 characters, is treated as no saved boat and
        // gets a fresh model.
        if (boatMap == null || boatMap.ToString().Length < 20)
        {
            boatModel = new BoatModel();
        }
        else
        {
            boatModel = new BoatModel(boatMap);
        }
    }
    #endregion
}
