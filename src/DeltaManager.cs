/*
 * Collects the player's farm changes between saves into one delta that is exported as put and
 * delete sections. Callers pass changed models to the UpdateObject overloads, which send each
 * object type to a helper and raise deltaAvailable. Most helpers insert or replace the model by
 * its "cid" in the shared grid-objects map, and tree removals go to the delete map instead.
 * getGameStateDeltaR nests the grid objects and a fresh user snapshot into the put map and returns
 * both maps, and resetDelta swaps in empty maps to start the next delta.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArrayList = System.Collections.ArrayList;
using Hashtable = System.Collections.Hashtable;

public class DeltaManager
{
	
	/// <summary>
	/// Created lazily by sharedDeltaManager; the private constructor keeps other code from making a
	/// second instance.
	/// </summary>
	static DeltaManager sharedInstance_ = null;
	/// <summary>
	/// Put section of the exported delta, filled with "grid_objs" and "gameUser" only when
	/// getGameStateDeltaR runs.
	/// </summary>
	private ELMap putDataMap_;
	private ELMap deleteDataMap_;
	private ELMap gameStateDelta_;
	/// <summary>
	/// Static, yet replaced on every resetDelta call, so the map in use is the one made by the
	/// latest reset.
	/// </summary>
	private static ELMap gridOjectsMap_= new ELMap();
	
	/// <summary>
	/// Static and not cleared by resetDelta, so it holds the model from every AddTree call and
	/// feeds the "trees" section of getGameData.
	/// </summary>
	private static ArrayList treesList = new ArrayList();
	
	private bool postingState;
	private static int machineCount = 0;
	private static int treeCount = 0;
	/// <summary>
	/// Raised by every handled case of the string and map UpdateObject overloads and by
	/// UserChanged, and cleared by resetDelta.
	/// </summary>
	private bool deltaAvailable;
	
	
	/// <summary>
	/// Nulls the maps and lets resetDelta build fresh ones, which also zeroes
	/// GameController.planeDeliveryCount.
	/// </summary>
	private DeltaManager()
	{
		gameStateDelta_ = null;
		putDataMap_ = null;
		deleteDataMap_ = null;
		gridOjectsMap_ = null;
		deltaAvailable = false;
		resetDelta();
	}
	
	public static DeltaManager sharedDeltaManager ()
	{
		if (sharedInstance_ == null)	
			sharedInstance_ = new DeltaManager();
		return sharedInstance_;
	}
	/// <summary>
	/// Replaces the references with new empty maps, so a map already returned by getGameStateDeltaR
	/// is not modified by the reset.
	/// </summary>
	public void resetDelta()
	{
		gameStateDelta_ = new ELMap();
		putDataMap_ = new ELMap();
		deleteDataMap_ = new ELMap();
		gridOjectsMap_ = new ELMap();
		
		GameController.planeDeliveryCount = 0;
		deltaAvailable = false;
	}
	
	public void UserChanged()
	{
		deltaAvailable = true;
	}
	
	public bool IsDeltaAvailable()
	{
		return deltaAvailable;
	}
	
	/// <summary>
	/// Linear search for the entry whose "cid" equals clientId. A null list, no match or a clientId
	/// of -1 gives -1, so a model without a cid is always appended and never replaces anything.
	/// Example: cids 3, 8, 5 and clientId 8 give 1.
	/// </summary>
	int getArrayIndexOfObject(IList array, int clientId)
	{
		if (array != null)
		{
			int len = array.Count;
			for (int i = 0; i < len;i++)
			{
				ELMap temp = array[i] as ELMap;
				int index = temp.GetIntValueForKey("cid", -1);
				if (temp != null && index == clientId && index != -1)
				{
					return i;
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Inserts or replaces by cid in the "decorations" list, which is created on first use. The
	/// machine, field, plane order, store machine, tile and special offer helpers follow the same
	/// pattern under their own keys.
	/// </summary>
	void UpdateDecoration(ELMap decorationModel, bool removeObject)
	{
		IList decorationArray = gridOjectsMap_.GetIList("decorations");
		if (decorationArray == null)
		{
			decorationArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("decorations", decorationArray);
		}
		int clientId = decorationModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(decorationArray, clientId);
		if (existArrayIndex > -1)
		{
			decorationArray[existArrayIndex] = decorationModel;	
		}
		else
		{
			decorationArray.Add(decorationModel);
		}
	}
	
	void UpdateMachine(ELMap machineModel, bool removeObject)
	{
		IList machineArray = gridOjectsMap_.GetIList("alreadyPlacedMachines");
		if (machineArray == null)
		{
			machineArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("alreadyPlacedMachines", machineArray);
		}
		int clientId = machineModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(machineArray, clientId);
		if (existArrayIndex > -1)
		{
			machineArray[existArrayIndex] = machineModel;	
		}
		else
		{
			machineArray.Add(machineModel);
		}
	}
	
	/// <summary>
	/// The only helper here that reads removeObject: a removal becomes a { cid } marker in the
	/// delete map, and anything else is inserted or replaced by cid in the grid-objects "trees"
	/// list.
	/// </summary>
	void UpdateTrees(ELMap treeModel, bool removeObject)
	{
		if (removeObject == true)
		{
			IList machineArray = deleteDataMap_.GetIList("trees");
			if (machineArray == null)
			{
				machineArray = new ArrayList();
				deleteDataMap_.SetProperty<IList>("trees", machineArray);
			}
			int clientId = treeModel.GetIntValueForKey("cid", -1);
			ELMap machineDelModel = new ELMap();
			machineDelModel.SetProperty<int>("cid", clientId);
			deleteObject(machineArray, machineDelModel, clientId, "trees");
		}
		else
		{
			IList machineArray = gridOjectsMap_.GetIList("trees");
			if (machineArray == null)
			{
				machineArray = new ArrayList();
				gridOjectsMap_.SetProperty<IList>("trees", machineArray);
			}
			int clientId = treeModel.GetIntValueForKey("cid", -1);
			int existArrayIndex = getArrayIndexOfObject(machineArray, clientId);
			if (existArrayIndex > -1)
			{
				machineArray[existArrayIndex] = treeModel;	
			}
			else
			{
				machineArray.Add(treeModel);
			}
		}
	}
	
	/// <summary>
	/// If the cid is still in putDataMap_'s list for modelType, it is removed from there and no
	/// delete is recorded. Otherwise the marker replaces an earlier entry for that cid or is
	/// appended. Example: deleting cid 7 twice leaves one marker, not two.
	/// </summary>
	void deleteObject(IList modelArray, ELMap delMap, int clientId, string modelType)
	{
		//Check if this was added and then removed before synching.
		IList addArray = putDataMap_.GetIList(modelType);
		int index = getArrayIndexOfObject(addArray, clientId);
		int machineIndex = getArrayIndexOfObject(modelArray, clientId);
		
		if (index > -1)
		{
			addArray.RemoveAt(index);
		}
		else if (machineIndex > -1)
		{
			modelArray[machineIndex] = delMap;
		}
		else
		{
			modelArray.Add(delMap);
		}
	}
	
	void UpdateFields(ELMap fieldModel, bool removeObject)
	{
		
		IList fieldsArray = gridOjectsMap_.GetIList("fields");
		if (fieldsArray == null)
		{
			fieldsArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("fields", fieldsArray);
		}
		int clientId = fieldModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(fieldsArray, clientId);
		if (existArrayIndex > -1)
		{
			fieldsArray[existArrayIndex] = fieldModel;	
		}
		else
		{
			fieldsArray.Add(fieldModel);
		}
	}
	
	/// <summary>
	/// Achievements, boat orders and mystery box are stored as whole JSON strings, so each call
	/// overwrites the last value and nothing is merged.
	/// </summary>
	void UpdateAchievements(string jsonString, bool removeObject)
	{
		gridOjectsMap_.SetProperty<string>("achievements", jsonString);
	}
	void UpdateBoatOrders(string jsonString, bool removeObject)
	{
		gridOjectsMap_.SetProperty<string>("boatOrders", jsonString);
	}
	
	/// <summary>
	/// The int UpdateObject overload that calls this does not raise deltaAvailable.
	/// </summary>
	void UpdatePlaneDeliveryCount(int count)
	{
		gridOjectsMap_.SetProperty<int>("plane_delev_count", count);
	}
	
	void UpdateSpecialOffers(ELMap map, bool removeObject)
	{		
		gridOjectsMap_.SetProperty<ELMap>("specialOffer", map);
	}
	
	void UpdatePlaneOrder(ELMap planeOrderModel, bool removeObject)
	{
		IList planeOrderArray = gridOjectsMap_.GetIList("planeOrders");
		if (planeOrderArray == null)
		{
			planeOrderArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("planeOrders", planeOrderArray);
		}
		int clientId = planeOrderModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(planeOrderArray, clientId);
		if (existArrayIndex > -1)
		{
			planeOrderArray[existArrayIndex] = planeOrderModel;	
		}
		else
		{
			planeOrderArray.Add(planeOrderModel);
		}
	}
	void UpdateStoreMachine(ELMap machineModel, bool removeObject)
	{
		IList storeMachineArray = gridOjectsMap_.GetIList("machines");
		if (storeMachineArray == null)
		{
			storeMachineArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("machines", storeMachineArray);
		}
		int clientId = machineModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(storeMachineArray, clientId);
		if (existArrayIndex > -1)
		{
			storeMachineArray[existArrayIndex] = machineModel;	
		}
		else
		{
			storeMachineArray.Add(machineModel);
		}
	}
	void UpdateTile(ELMap tileModel, bool removeObject)
	{
		IList tileArray = gridOjectsMap_.GetIList("tiles");
		if (tileArray == null)
		{
			tileArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("tiles", tileArray);
		}
		int clientId = tileModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(tileArray, clientId);
		if (existArrayIndex > -1)
		{
			tileArray[existArrayIndex] = tileModel;	
		}
		else
		{
			tileArray.Add(tileModel);
		}
	}
	void UpdateSpecialOffer(ELMap specialModel, bool removeObject)
	{
		IList specialArray = gridOjectsMap_.GetIList("specialOffer");
		if (specialArray == null)
		{
			specialArray = new ArrayList();
			gridOjectsMap_.SetProperty<IList>("specialOffer", specialArray);
		}
		int clientId = specialModel.GetIntValueForKey("cid", -1);
		int existArrayIndex = getArrayIndexOfObject(specialArray, clientId);
		if (existArrayIndex > -1)
		{
			specialArray[existArrayIndex] = specialModel;	
		}
		else
		{
			specialArray.Add(specialModel);
		}
	}
	/// <summary>
	/// Takes the stash from StashManager rather than from the caller. A null stash keeps any
	/// earlier "inventories" entry.
	/// </summary>
	void UpdateStorage()
	{
		ELMap storageModel = StashManager.getInstance().StashItems;	
		if (storageModel != null)
		{
			gridOjectsMap_.SetProperty<ELMap>("inventories", storageModel);	
		}
	}
	void UpdateBoatModel(ELMap mapModel)
	{
		if (mapModel != null)
		{
			gridOjectsMap_.SetProperty<ELMap>("boatModel", mapModel);
		}
	}
	void UpdateRSS()
	{
		ELMap tempModel = ServerGameManager.getInstance().RSSModel.getJsonMap();
		if (tempModel != null)
		{
			gridOjectsMap_.SetProperty<ELMap>("rss_slots", tempModel);
		}
	}
	
	public void UpdateObject(int val, objectType objType)
	{		
		switch (objType) 
		{
		case objectType.planeDeliveryCount:
			UpdatePlaneDeliveryCount(val);
			break;
		}
		
	}
	/// <summary>
	/// objectType.user only raises the flag because getGameStateDeltaR serializes the user afresh.
	/// A type that is not listed changes nothing.
	/// </summary>
	public void UpdateObject(string jsonString, objectType objType)
	{
		switch (objType) 
		{
		case objectType.achievement:
				UpdateAchievements(jsonString, false);
				deltaAvailable = true;
				break;
		case objectType.boatorders:
				UpdateBoatOrders(jsonString, false);
				deltaAvailable = true;
				break;
		case objectType.mysteryBox:
				UpdateMysteryBox(jsonString);
				deltaAvailable = true;
				break;
		case objectType.user:
				deltaAvailable = true;
				break;
		}
	}
	
	/// <summary>
	/// isRemove reaches only the tree helper, and the stash and rss cases ignore mapModel and read
	/// from their managers.
	/// </summary>
	public void UpdateObject(ELMap mapModel, objectType objType, bool isRemove = false)
	{
		switch (objType) 
		{
		case objectType.decoration:
				UpdateDecoration(mapModel, false);
				deltaAvailable = true;
				break;
		case objectType.alreadyPlacedMachine:
				UpdateMachine(mapModel, false);
				deltaAvailable = true;
				break;
		case objectType.fields:
				UpdateFields(mapModel, false);
				deltaAvailable = true;
				break;
		case objectType.storeMachine:
				UpdateStoreMachine(mapModel, false);
				deltaAvailable = true;
				break;
		case objectType.stash:
				UpdateStorage();
				deltaAvailable = true;
				break;
		case objectType.boatmodel:
				UpdateBoatModel(mapModel);
				deltaAvailable = true;
				break;
		case objectType.tile:
				UpdateTile(mapModel, false);			
				deltaAvailable = true;
				break;
		case objectType.planeorders:
				UpdatePlaneOrder(mapModel, false);					
				deltaAvailable = true;
				break;
		case objectType.specailOffer:
				UpdateSpecialOffer(mapModel, false);
				deltaAvailable = true;
				break;
		case objectType.rss:
				UpdateRSS();
				deltaAvailable = true;
				break;
		case objectType.tree:
				UpdateTrees(mapModel, isRemove);
				deltaAvailable = true;
				break;
		}
	}
	
	void UpdateMysteryBox( string jsonString )
	{
		gridOjectsMap_.SetProperty<string>("mysteryBox", jsonString);
	}
	
	ELMap getGameStateDelta()
	{
		return gameStateDelta_;
	}
	
	/// <summary>
	/// Returns { put_data, delete_data }. The user is serialized and decoded back into an ELMap at
	/// this moment, so "gameUser" reflects the user at export time even when no user update was
	/// recorded. Nothing is cleared here.
	/// </summary>
	public ELMap getGameStateDeltaR()
	{
		ELMap retVal = new ELMap();
		
		if (gridOjectsMap_ != null)
		{
			putDataMap_.SetProperty<ELMap>("grid_objs", gridOjectsMap_);
		}
		
		if (putDataMap_ != null)
		{
			ELMap UserJSONMap = new ELMap(Utils.JsonSerializer.Decode(GameStateManager.Instance().User.getAsJson()) as Hashtable);
			if (UserJSONMap != null)
				putDataMap_.SetProperty<ELMap>("gameUser", UserJSONMap);
			
			retVal.SetProperty<ELMap>("put_data", putDataMap_);
		}
		
		if (deleteDataMap_ != null)
		{			
			retVal.SetProperty<ELMap>("delete_data", deleteDataMap_);
		}
		
		return retVal;
	}
	
	public void AddDecoration(Vector3 pos, bool isFromInventory)
	{
		GameObject decoration = Object.Instantiate(Resources.Load( "Prefabs/decorationPrefab" ) ) as GameObject;
		DecorationController decorationController =  decoration.GetComponent<DecorationController>();
		if (decorationController != null)
        {
			decorationController.SetAndDisplayDecoration(pos, isFromInventory);
		}
	}
	
	public void AddMachine(Vector3 pos)
	{
		GameObject machine = Object.Instantiate(Resources.Load( "Prefabs/machinePrefab" ) ) as GameObject;
		MachineController machineController =  machine.GetComponent<MachineController>();
		MachineModel machineModel = null;
		if (machineController != null)
        {
			machineModel = machineController.SetAndDisplayMachine(pos);
		}
	}
	
	/// <summary>
	/// Records the new tree's model in treesList and registers its controller under the tree id. An
	/// existing entry for the same id is removed first, so the newest controller takes its place.
	/// </summary>
	public void AddTree(Vector3 pos)
	{
		GameObject tree = Object.Instantiate(Resources.Load( "Prefabs/treePrefab" ) ) as GameObject;
		TreeController treeController =  tree.GetComponent<TreeController>();
		if (treeController != null)
        {
			TreeModel treeModel = treeController.SetAndDisplayTree(pos);
			
			if (treesList != null)
			{
			treesList.Add (treeModel);
			if (!StoreTreeController.Instance.gameObjectDict.ContainsKey(treeModel.treeId)){
			
			StoreTreeController.Instance.gameObjectDict.Add(treeModel.treeId, treeController);
			}
			else
			{
				
				StoreTreeController.Instance.gameObjectDict.Remove(treeModel.treeId);
				StoreTreeController.Instance.gameObjectDict.Add(treeModel.treeId, treeController);
			}
			
			
			}
		}
	}

	/// <summary>
	/// "gamedata" merges the user map with the stash items. "trees", "mysteryBox" and
	/// "achievements" each wrap one JSON string, and "fields" comes from UnlockingFieldsManager.
	/// Every other id returns null, and a null id throws on the first Equals call.
	/// </summary>
	public Dictionary<string, object> getGameData(string id)
	{

		if (id.Equals("gamedata"))
		{
			Dictionary<string, object> gameData = new Dictionary<string, object>();
			gameData = new Dictionary<string, object>(GameStateManager.Instance().User.getMap());
			return GFUtil.AddDictionaries( gameData, new Dictionary<string, object>(StashManager.getInstance().StashItems.GetDictionary()) );
		}
		else if (id.Equals("decorations"))
		{
		}
		else if (id.Equals("trees"))
		{
			string jsonTrees  = LitJson.JsonMapper.ToJson(treesList);
			Dictionary<string, object> decorate = new Dictionary<string, object>();
			decorate.Add("treesList", jsonTrees);
			return decorate;
		}
		else if (id.Equals("inventoryDecorations"))
		{
			
		}
		else if (id.Equals("mysteryBox"))
		{
			string mysteryBoxTemp = MysteryBoxManager.getInstance().UserModel.getAsJson();
			Dictionary<string, object> decorate = new Dictionary<string, object>();
			decorate.Add("mysteryBox", mysteryBoxTemp);
			return decorate;
		}
		else if (id.Equals("specialOffer"))
		{
			
		}
		else if (id.Equals("achievements"))
		{
			string achievements  = LitJson.JsonMapper.ToJson(AchievementsManager.getInstance().UserAchievementsList);
			Dictionary<string, object> decorate = new Dictionary<string, object>();
			decorate.Add("userAchievements", achievements);
			return decorate;
		}
		else if (id.Equals("fields"))
		{
			return UnlockingFieldsManager.getInstance().getDictionary();
		}
		return null;
	}
}
