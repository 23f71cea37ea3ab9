/*
 * Holds the server's game state in memory, with one ELMap per category plus parsed achievement and
 * RSS models. Populate methods take data from the server and keep it only if its text is long
 * enough. Save methods insert or replace one entry by id after a local change, and getRelevant
 * methods find an entry by id and wrap it in its model type. One shared instance comes from
 * getInstance, and ClearAllGameState resets every collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utils;
using System;
using LitJson;

public class ServerGameManager {
	
	private bool rssItemSoldStatus;
	private UserAchievement[] achievementsList;
	private RSSModel rssModel;
	private PlaneOrderModel[] planeOrdersList;
	private int followerCountForUserStats;

	public bool RssItemSoldStatus {
		get {return rssItemSoldStatus;}
		set {rssItemSoldStatus = value;}
	}

	public ServerGameManager() {
	}
	
	private static ServerGameManager sharedInstance;
	
	/// <summary>
	/// The instance is created on the first call and reused after that.
	/// </summary>
	public static ServerGameManager getInstance(){
		if(sharedInstance == null){
			sharedInstance = new ServerGameManager();
		}
		return sharedInstance;
	}

	/// <summary>
	/// Each category is an ELMap that holds its list under a key: tiles, alreadyPlacedMachines,
	/// machines, fields, trees or decorations.
	/// </summary>
	ELMap tilesMap = new ELMap();
	ELMap specialOfferMap = null;
	ELMap machinesMap = new ELMap();
	ELMap storeMachinesMap = new ELMap();
	ELMap fieldsMap = new ELMap();
	ELMap userStatsMap = new ELMap();
	ELMap treesMap = new ELMap();
	ELMap decorationMap = new ELMap();

	public ELMap DecorationsMap {
		get {
			return decorationMap;
		}
		set {
			decorationMap = value;
		}
	}
	public ELMap TreesMap {
		get {
			return treesMap;
		}
	}

	public ELMap SpecialOfferMap {
		get {
			return specialOfferMap;
		}
	}
	public RSSModel RSSModel {
		get{
			return rssModel;
		}
	}
	public UserAchievement[] AchievementsList {
		get{
			return achievementsList;
		}
	}

	public ELMap StoreMachinesMap {
		get {
			return storeMachinesMap;
		}
		set {
			storeMachinesMap = value;
		}
	}

	public ELMap UserStasMap {
		get {
			return userStatsMap;
		}
		set {
			userStatsMap = value;
		}
	}

	public int FollowerCountForUserStats {
		get {
			return followerCountForUserStats;
		}
		set {
			followerCountForUserStats = value;
		}
	}

	public void ClearAllGameState() {
		rssModel = null;
		planeOrdersList = null;

		tilesMap = new ELMap();
		// Special offers are reset to null rather than an empty map, so callers of SpecialOfferMap
		// must handle null.
		specialOfferMap = null;
		machinesMap = new ELMap();
		storeMachinesMap = new ELMap();
		userStatsMap = new ELMap();
		fieldsMap = new ELMap();
		treesMap = new ELMap();
		decorationMap = new ELMap();

		BoatManager.getInstance().boatModel = null;

		//to remove unwanted elements in BackButtonLister for neighbours
		if (BackButtonListener.Instance != null) {
			BackButtonListener.Instance.RemoveAllUI ();
		}
	}

	public void PopulateDecorations(ELMap decMap) {
		// A map whose text is under the threshold is treated as empty and ignored, and the
		// previous decorations stay in place. Each Populate method below uses its own threshold.
		if (decMap.ToString ().Length < 30)
						return;
		decorationMap = decMap;
	}

	public void PopulateSpecialOffer(ELMap offMap) {
		if (offMap.ToString ().Length < 20)
						return;
		specialOfferMap = offMap;
	}

	public void PopulateStoreMachines(ELMap map) {
		if (map.ToString().Length < 20)
						return;
		storeMachinesMap = map;
	}

	public void PopulateUserStats(ELMap map) {
		if (map.ToString().Length < 15)
						return;
		userStatsMap = map;
	}
	
	public void PopulateFollowerCountForStats(int count) {
		followerCountForUserStats = count;
	}

	/// <summary>
	/// Tiles are stored as given, with no length check.
	/// </summary>
	public void PopulateTiles(ELMap tiles) {
		tilesMap = tiles;
	}
	public void PopulateAlreadyPlacedMachines(ELMap map) {
		// This check uses <= 30, so a map whose text is exactly 30 characters is also ignored.
		if (map.ToString().Length <= 30)
						return;
		machinesMap = map;
	}

	public void PopulateFields(ELMap map) {
		if (map.ToString ().Length < 20)
						return;
		fieldsMap = map;
	}
	
	public void PopulateAchievements(string jsonString) {
		// Strips the wrapper object so only the array is left: {"achievements":[...]} first loses
		// its prefix, then its last character (the closing brace), giving [...].
		jsonString = jsonString.Replace("{\"achievements\":", string.Empty);
		jsonString = jsonString.Remove(jsonString.Length - 1);

		// Five characters or fewer, such as [], count as no achievements and clear the list.
		if (jsonString.Length > 5) {
			achievementsList = JsonMapper.ToObject<UserAchievement[]> (jsonString);
		} else {
			achievementsList = null;
		}
	}
	
	public void PopulateRSSModel(string jsonString) {

		// Text under 10 characters leaves the previous RSS model in place.
		if (jsonString.Length < 10)
						return;
		rssModel = JsonMapper.ToObject<RSSModel> (jsonString);
	}

	public void PopulateTrees(ELMap map) {
		if (map.ToString ().Length < 20)
						return;
		treesMap = map;
	}
	
	public void PopulateBoatOrders(string jsonString) {
		// Uses the same unwrapping as achievements, with the boatOrders key. The parsed orders go
		// to BoatOrderManager rather than being kept here.
		if (jsonString.Length < 20)
						return;
		jsonString = jsonString.Replace("{\"boatOrders\":", string.Empty);
		jsonString = jsonString.Remove(jsonString.Length - 1);

		BoatOrderModel[] orders = JsonMapper.ToObject<BoatOrderModel[]> (jsonString);
		BoatOrderManager.getInstance().SetBoatOrderList(new ArrayList(orders));
	}
	
	public void PopulatePlaneOrders(ELMap planeMap) {
		if (planeMap.ToString ().Length < 25)
						return;
		// Plane orders are handed straight to PlaneOrderManager.
		PlaneOrderManager.getInstance().SetPlaneOrderList(planeMap);
	}
	
	public TileModel getRelevantTile(string tileId) {
	
		if( tilesMap != null ) {
			IList tiles = tilesMap.GetIList("tiles");
			
			if( tiles != null ) {
				// Returns the first tile whose tileId matches. It returns null when the map, the
				// list or a match is missing.
				foreach( ELMap tile in tiles ) {
					string tileIdFromServer = tile.GetStringValueForKey("tileId", string.Empty);
					if( tileIdFromServer == tileId ) {
						return new TileModel(tile);
					}
				}
			}
		}
		
		return null;
	}
	
	public long getMaxRemainingTimeOfTiles() {
		
		long maxTime = 0;
		long timePlanted = 0;
		long duration = 0;
		if( tilesMap != null ) {
			IList tiles = tilesMap.GetIList("tiles");
			
			if( tiles != null ) {
				// A missing timePlanted or duration reads as 0 and is passed to
				// GFUtil.getRemainingTime as 0.
				foreach( ELMap tile in tiles ) {
					timePlanted = tile.GetLongValueForKey("timePlanted", 0);
					duration = tile.GetLongValueForKey("duration", 0);
					
					long currentTileTime = GFUtil.getRemainingTime(timePlanted, duration);
					
					// Keeps the largest remaining time. maxTime starts at 0, so finished tiles or
					// an empty list give 0.
					if( maxTime < currentTileTime ) {
						maxTime = currentTileTime;
					}
				}
			}
		}
		return maxTime;
	}

	public void SaveField(UnlockField field) {
	
		// Replaces the entry with a matching fieldId by the field's current map, or appends the
		// map if there is no match. If there is no fields list yet, a new one is created and
		// stored under the fields key.
		IList fieldsIList = fieldsMap.GetIList("fields");
		
		if( fieldsIList != null ) {
			bool fieldExists = false;
			for( int i=0; i<fieldsIList.Count; i++ ) {
				ELMap field_ = (ELMap)fieldsIList[i];
				string fieldId_ = field_.GetStringValueForKey("fieldId", string.Empty);
				if( fieldId_ == field.FieldId ) {
					fieldsIList[i] = field.getMap() ;
					fieldExists = true;
					break;
				}
			}
			
			if( !fieldExists ) {
				fieldsIList.Add(field.getMap());
			}
		}
		else {
			fieldsIList = new ArrayList();
			fieldsIList.Add(field.getMap());
			
			fieldsMap.SetProperty<IList>("fields",fieldsIList);
		}
	}

	public void SaveDecoration(Decoration decoration,bool isRemove=false) {
		IList decorationsIList = decorationMap.GetIList("decorations");
		
		if( decorationsIList != null ) {
			bool decorationExists = false;
			for( int i=0; i<decorationsIList.Count; i++ ) {
				ELMap decoration_ = (ELMap)decorationsIList[i];
				// An entry without a decorationId reads as -1.
				int decoId = decoration_.GetIntValueForKey("decorationId", -1);
				if( decoId == decoration.DecorationId) {
					// Removal stops at the first matching index, so the loop never runs on over
					// the shifted list.
					if (isRemove) {
						decorationsIList.RemoveAt(i);
					} else {
						Debug.LogError (@"DECO UPDATTED");
						decorationsIList[i] = decoration.getMap();
					}
					decorationExists = true;
					break;
				}
			}
			
			if( !decorationExists && !isRemove ) {
				// A decoration that was not found is appended, unless this call is a removal.
				decorationsIList.Add(decoration.getMap());
			}
		}
		else if (!isRemove) {
			decorationsIList = new ArrayList();
			decorationsIList.Add(decoration.getMap());
			Debug.LogError (@"DECO ADDED");
			decorationMap.SetProperty<IList>("decorations",decorationsIList);
		}
		// Every save is also recorded as a decoration delta so the next timed post sends it. The
		// isRemove flag is passed on with it.
		DeltaManager.sharedDeltaManager().UpdateObject (decoration.getMap (), objectType.decoration, isRemove);
	}

	public void SaveTile(TileModel tile) {

		// Uses the same replace-or-append pattern as SaveField, keyed by tileId under tiles.
		IList tilesIList = tilesMap.GetIList("tiles");
		
		if( tilesIList != null ) {
			bool tileExists = false;
			for( int i=0; i<tilesIList.Count; i++ ) {
				ELMap tile_ = (ELMap)tilesIList[i];
				string tileId_ = tile_.GetStringValueForKey("tileId", string.Empty);
				if( tileId_ == tile.tileId ) {
					tilesIList[i] = tile.getMap() ;
					tileExists = true;
					break;
				}
			}
			
			if( !tileExists ) {
				tilesIList.Add(tile.getMap());
			}
		}
		else {
			Debug.LogError ("CHECK THIS ISSUE ??????????????????????????????");
			tilesIList = new ArrayList();
			tilesIList.Add(tile.getMap());
			
			tilesMap.SetProperty<IList>("tiles",tilesIList);
		}
	}
	
	public MachineModel getRelevantMachine(string machineId) {
		if( machinesMap != null ) {
			IList machines = machinesMap.GetIList("alreadyPlacedMachines");
			
			if( machines != null ) {
				foreach( ELMap machine in machines ) {
					// Machines are matched on mId using string equality, and the first match is
					// wrapped in a new MachineModel.
					string machineIdFromServer = machine.GetStringValueForKey("mId", string.Empty);
					if( machineIdFromServer.Equals(machineId) ) {
						return new MachineModel(machine);
					}
				}
			}
		}
		return null;
	}
	public TreeModel getRelevantTree(int treeId) {
		if( treesMap != null ) {
			IList trees = treesMap.GetIList("trees");
			
			if( trees != null ) {
				foreach( ELMap tree in trees ) {
					// An entry missing treeId reads as -1, so it matches only a treeId of -1.
					int treeIdFromServer = tree.GetIntValueForKey("treeId",-1);
					if( treeIdFromServer == treeId ) {
						return new TreeModel(tree);
					}
				}
			}
		}
		return null;
	}

	public long getMaxRemainingTimeOfSlots() {
		
		long completedTime = 0;
		long maxTime = 0;
		long currentRemainingTime = 0;
		
		long nowTime = GFUtil.getServerTimeInSeconds();
		
		IList machines = machinesMap.GetIList("alreadyPlacedMachines");
		
		if (machines != null) {
			//from already placed machines
			foreach( ELMap machine in machines ) {
				
				IList slots = machine.GetIList("slots");
				
				if( slots != null ) {
					foreach( ELMap slot in slots ) {
						completedTime = (long)slot.GetDoubleValueForKey("timeToComplete",0);

						// Remaining time is completion minus now; for example, 1000 - 900 = 100.
						// Slots already past their completion time give negative values, which
						// never beat the starting 0.
						currentRemainingTime = completedTime - nowTime;
						if (maxTime < currentRemainingTime) {
							maxTime = currentRemainingTime;
						}
					}
				}
			}
		}

		return maxTime;
	}
	/// <summary>
	/// Uses the same replace-or-append pattern keyed by mId, stored under alreadyPlacedMachines.
	/// </summary>
	public void saveAlreadyPlacedMachine(MachineModel machine) {
		IList machinesIList = null;
		if( machinesMap != null ) {
			machinesIList = machinesMap.GetIList("alreadyPlacedMachines");
		}
		if( machinesIList != null ) {
			
			bool fieldExists = false;
			for( int i=0; i<machinesIList.Count; i++ ) {
				ELMap machine_ = (ELMap)machinesIList[i];
				
				string machineId_ = machine_.GetStringValueForKey("mId", string.Empty);
				if( machineId_ == machine.mId ) {
					machinesIList[i] = machine.getMap() ;
					fieldExists = true;
					break;
				}
			}
				
			if( !fieldExists ) {
				machinesIList.Add(machine.getMap());
			}
		}
		else {
			machinesIList = new ArrayList();
			machinesIList.Add(machine.getMap());
				
			machinesMap.SetProperty<IList>("alreadyPlacedMachines",machinesIList);
		}
	}

	public void saveStoreMachine(MachineModel machine) {
		IList machinesIList = null;
		if( storeMachinesMap != null ) {
			machinesIList = storeMachinesMap.GetIList("machines");
		}
		if( machinesIList != null ) {
			
			bool fieldExists = false;
			for( int i=0; i<machinesIList.Count; i++ ) {
				ELMap machine_ = (ELMap)machinesIList[i];
				
				string machineId_ = machine_.GetStringValueForKey("mId", string.Empty);
				if( machineId_ == machine.mId ) {
					machinesIList[i] = machine.getMap() ;
					fieldExists = true;
					break;
				}
			}
			
			if( !fieldExists ) {
				machinesIList.Add(machine.getMap());
			}
		}
		else {
			machinesIList = new ArrayList();
			machinesIList.Add(machine.getMap());
			// The setter can leave storeMachinesMap null, so a new map is made before the first
			// machine is stored.
			if (storeMachinesMap == null) {
				storeMachinesMap = new ELMap();
			}
			storeMachinesMap.SetProperty<IList>("machines",machinesIList);
		}
	}
	
	public void SaveTree(TreeModel tree, bool isRemove = false) {
		
		// Matches by treeId and removes on isRemove, like SaveDecoration, but records no delta.
		IList treesIList = treesMap.GetIList("trees");
		
		if( treesIList != null ) {
			bool treeExists = false;
			for( int i=0; i<treesIList.Count; i++ ) {
				ELMap tree_ = (ELMap)treesIList[i];
				int treeId_ = tree_.GetIntValueForKey("treeId", -1);
				if( treeId_ == tree.treeId ) {
					if (isRemove) {
						// Removes the stored ELMap at the matching index.
						treesIList.RemoveAt (i);
					} else {
						treesIList[i] = tree.getMap() ;
					}
					treeExists = true;
					break;
				}
			}
			
			// When the tree was not found, a removal leaves the list unchanged.
			if( !treeExists && !isRemove) {
				treesIList.Add(tree.getMap());
			}
		}
		else {
			treesIList = new ArrayList();
			treesIList.Add(tree.getMap());
			
			treesMap.SetProperty<IList>("trees",treesIList);
		}
	}

	public void SaveSpecialOffer(ELMap specialMap) {
		// Null arguments are ignored, so SaveSpecialOffer and SaveRSSModel cannot clear the stored
		// value.
		if (specialMap != null) {
			specialOfferMap = specialMap;
		}
	}
	
	public void SaveRSSModel(RSSModel rModel) {
		if (rModel != null) {
			rssModel = rModel;
		}
	}

	/// <summary>
	/// Returns the first field with a matching fieldId wrapped in a new UnlockField, or null if
	/// there is none.
	/// </summary>
	public UnlockField getRelevantField(string fieldId) {
		if( fieldsMap != null ) {
			IList fields = fieldsMap.GetIList("fields");
			
			if( fields != null ) {
				foreach( ELMap field in fields ) {
					string fieldIdFromServer= field.GetStringValueForKey("fieldId", string.Empty);
					if( fieldIdFromServer == fieldId ) {
						return new UnlockField(field);
					}
				}
			}
		}
		return null;
	}

	public void MoveDecorationInInventory(string decoName, bool isMove){
		
		// Stops at the first decoration whose Name matches and sets IsInventoryItem on a
		// Decoration built from that entry's map.
		IList decoList = ( IList )getInstance( ).DecorationsMap.GetIList("decorations");
		
		if (decoList != null) {
			foreach( ELMap decoItem in decoList ) {
				Decoration decoItemModel = new Decoration(decoItem);
				if(decoItemModel.Name.Equals(decoName)){
					if(isMove){
						decoItemModel.IsInventoryItem = true;
					} else {
						decoItemModel.IsInventoryItem = false;
					}
					return;
				}
			}
		}
	}

}
