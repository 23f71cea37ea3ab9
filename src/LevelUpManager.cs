/*
 * Works out and records what each player level unlocks, and remembers which unlocked crops,
 * machines, decorations and trees the store should still flag as new. A lazily created single
 * instance holds the lists, and the level-up and user-stats views read them. At level up,
 * PopulateLevelUpData turns the entries for that level in UnlockItemsManager.unlockedItemDic into
 * display models and adds the diamond and cash rewards and any special feature. It also appends
 * the new names to the four unlocked lists and saves them to PlayerPrefs as JSON. The Update*List
 * methods later remove a name once it has been seen. The two hashtable builders scan the same
 * dictionary to answer store lookups by item name.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Collections;

public class LevelUpManager  {

	public List<LevelUpItemModel> levelUpItemList;
	public List<LevelUpItemModel> levelItemListUserStats;
	/// <summary>
	/// Created on the first getInstance call and kept for the rest of the session.
	/// </summary>
	private static LevelUpManager sharedInstance;

	// Device persistence
	public List<string> unlockedCrops;
	public List<string> unlockedDecorations;
	public List<string> unlockedMachines;
	public List<string> unlockedTrees;
	/// <summary>
	/// Item name mapped to true for every non-decoration, non-machine item unlocked up to the
	/// player's current level, plus fixed material names; rebuilt by
	/// PopulateInventoryItemsHashtable.
	/// </summary>
	public Hashtable hashtableForUnlockedItems = new Hashtable();
	/// <summary>
	/// Item name mapped to its type string for levels 1 to 60, filled by PopulateItemTypeHashtable.
	/// </summary>
	public Hashtable hashtableForItemType = new Hashtable ();
	
	private LevelUpManager()
	{
		levelUpItemList = new List<LevelUpItemModel>();
		levelItemListUserStats = new List<LevelUpItemModel>();
		// Loads the saved lists before any level-up code can append to them, so later saves keep
		// earlier unseen names.
		GetNotifications ();
	}

	// Loading unlocked items for notifications
	private void GetNotifications(){
		unlockedCrops = new List<string>();
		unlockedMachines = new List<string>();
		unlockedDecorations = new List<string>();
		unlockedTrees = new List<string>();
		string json = PlayerPrefs.GetString("GF_Unlocked_Crops", string.Empty);
		if(json.Length<2){
			return;
		}
		unlockedCrops = JsonMapper.ToObject<List<string>>(json);
		json = PlayerPrefs.GetString("GF_Unlocked_Machines", string.Empty);
		if(json.Length<2){
			return;
		}
		unlockedMachines = JsonMapper.ToObject<List<string>>(json);
		json = PlayerPrefs.GetString("GF_Unlocked_Decorations", string.Empty);
		if(json.Length<2){
			return;
		}
		unlockedDecorations = JsonMapper.ToObject<List<string>>(json);
		json = PlayerPrefs.GetString("GF_Unlocked_Trees", string.Empty);
		if(json.Length<2){
			return;
		}
		unlockedTrees = JsonMapper.ToObject<List<string>>(json);
	}
	private void SaveCrops(){
		string data = JsonMapper.ToJson(unlockedCrops);
		PlayerPrefs.SetString("GF_Unlocked_Crops", data);
		StoreNotificationController.instance.ShowNotification ();
	}
	private void SaveDecorations(){
		string data = JsonMapper.ToJson(unlockedDecorations);
		PlayerPrefs.SetString("GF_Unlocked_Decorations", data);
		StoreNotificationController.instance.ShowNotification ();
	}
	private void SaveMachines(){
		string data = JsonMapper.ToJson(unlockedMachines);
		PlayerPrefs.SetString("GF_Unlocked_Machines", data);
		StoreNotificationController.instance.ShowNotification ();
	}
	private void SaveTrees() {
		string data = JsonMapper.ToJson(unlockedTrees);
		PlayerPrefs.SetString("GF_Unlocked_Trees", data);
		StoreNotificationController.instance.ShowNotification ();
	}
	/// <summary>
	/// Writes all four lists, so it must run after any change made to them directly. Each save also
	/// asks the store notification controller to refresh.
	/// </summary>
	public void SetNotifications(){
		SaveCrops();
		SaveMachines();
		SaveDecorations();
		SaveTrees ();
		StoreNotificationController.instance.ShowNotification ();
	}

	/// <summary>
	/// Not guarded against concurrent first calls; it relies on being called from Unity's main
	/// thread.
	/// </summary>
	public static LevelUpManager getInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new LevelUpManager ();
		}
		return sharedInstance;
	}
	
	/// <summary>
	/// Gets the level up items for given dataModel. It itentiates all the unlocked items of given level
	/// </summary>
	public void PopulateLevelUpData(int level){
		levelUpItemList = GetLevelUnlockedItems (level);
	}
	
	/// <summary>
	/// From this method we decide what item to unlocked when user reach given level number
	/// </summary>
	public void PopulateLevelUpDataForUserStats(int level)
	{
		levelItemListUserStats = GetLevelItemsForUserStats (level);		
	}
	
	/// <summary>
	/// This method populates hashtable which will be later used to locate the inventory item listing on store.
	/// </summary>
	public void PopulateInventoryItemsHashtable()
	{
		hashtableForUnlockedItems = GetLevelUnlockedItemsHashTable ();
	}

	public void PopulateItemTypeHashtable()
	{
		hashtableForItemType = GetAllItemTypeHashtable ();
	}
	
	/// <summary>
	/// This method return the list of level up items for given level.
	/// </summary>
	/// <returns>The level unlocked items.</returns>
	/// <param name="level">Level.</param>
	private List<LevelUpItemModel> GetLevelUnlockedItems(int level)
	{
		List<LevelUpItemModel> results = new List<LevelUpItemModel>();
		UnlockedItemModel unlockedModel = null;
		UnlockItemsManager.unlockedItemDic.TryGetValue(level, out unlockedModel);
		
		if(unlockedModel!=null && unlockedModel.listUnlockItems.Count>0)
		{
			foreach (UnlockModel model in unlockedModel.listUnlockItems)
			{
				LevelUpItemModel item =  new LevelUpItemModel();
				item.name = model.itemName;
				// Any icon name containing "icon_tile" is collapsed to the one shared tile icon.
				if(model.itemIconName.Contains("icon_tile"))
				{
					item.image = "icon_tile";
				}
				else
				{
					item.image = model.itemIconName;
				}
				item.quantity = model.itemQuantity;
				item.type = model.itemType;
				results.Add(item);

				// Unlock Crop to use for notification service
				if (model.itemType.Equals (GFConstants.ItemType.Decoration.ToString ())) {
					unlockedDecorations.Add(model.itemName);
				} else if (model.itemType.Equals (GFConstants.ItemType.Crop.ToString ())) {
					unlockedCrops.Add(model.itemName);
				} else if (model.itemType.Equals (GFConstants.ItemType.Plant.ToString ())) {
					unlockedTrees.Add(model.itemName);
				} else if (model.itemType.Equals (GFConstants.ItemType.Machine.ToString ()) && IsStoreMachine(model.itemName)) {
					string machineName = GFUtil.GetMachineName (model.itemName);
					unlockedMachines.Add(machineName);
				}

			}
		}

		results.Add (AddDiamonds (level));
		results.Add (AddCoins (level));
		
		LevelUpItemModel itemModel = IsAnyFeatureUnlocked (level);
		if (itemModel != null) {
			results.Add (itemModel);
		}

		SetNotifications ();

		return results;
	}
	
	/// <summary>
	/// Builds the same item models as GetLevelUnlockedItems, but for display only. It grants no
	/// rewards, adds no diamonds or cash entries and leaves the notification lists untouched.
	/// </summary>
	private List<LevelUpItemModel> GetLevelItemsForUserStats(int level)
	{
		List<LevelUpItemModel> results = new List<LevelUpItemModel>();
		UnlockedItemModel unlockedModel = null;		
		UnlockItemsManager.unlockedItemDic.TryGetValue(level, out unlockedModel);
		
		if(unlockedModel!=null && unlockedModel.listUnlockItems.Count>0)
		{
			foreach (UnlockModel model in unlockedModel.listUnlockItems)
			{
				LevelUpItemModel item =  new LevelUpItemModel();
				item.name = model.itemName;
				if(model.itemIconName.Contains("icon_tile"))
				{
					item.image = "icon_tile";
				}
				else
				{
					item.image = model.itemIconName;
				}
				item.quantity = model.itemQuantity;
				item.type = model.itemType;
				results.Add(item);
			}
		}
		
		LevelUpItemModel itemModel = IsAnyFeatureUnlocked (level);
		if (itemModel != null) {
			results.Add (itemModel);
		}		
		return results;	
	}

	// Updating Crop List for notification Service
	public void UpdateCropList(string crop){
		// List.Remove drops only the first matching entry, so a name added twice stays flagged
		// until it is removed twice. Nothing is saved when the name isn't in the list.
		if (unlockedCrops.Count > 0 && isCropExists(crop)) {
			unlockedCrops.Remove(crop);
			SaveCrops();
		}
	}
	public void UpdateTreeList(string tree){
		if (unlockedTrees.Count > 0 && isTreeExists(tree)) {
			unlockedTrees.Remove(tree);
			SaveTrees();
		}	
	}
	public void UpdateDecorationList(string deco){
		if (unlockedDecorations.Count > 0 && isDecorationExists(deco)) {
			unlockedDecorations.Remove(deco);
			SaveDecorations();
		}	
	}
	public void UpdateMachineList(string machine){
		// "Sewing Machine" is looked up as "Loom Machine" before the search.
		if(machine.Equals("Sewing Machine")){
			machine = "Loom Machine";
		}
		if (unlockedMachines.Count > 0 && isMachineExists(machine)) {
			unlockedMachines.Remove(machine);
			SaveMachines();
		}
	}
	/// <summary>
	/// This method find and add item to LevelUpItemModel if given level unlock any special feature i.e. Plane, Boat, Dispensary, Newspaper.
	/// </summary>
	/// <returns>The any feature unlocked.</returns>
	/// <param name="level">Level.</param>
	private LevelUpItemModel IsAnyFeatureUnlocked(int level)
	{
		LevelUpItemModel item = null;

		if (level == 5) {
			item = new LevelUpItemModel ();
			item.name = "Plane";
			item.image = "plane_icon_levelup";
		} else if (level == 22) {
			item = new LevelUpItemModel ();
			item.name = "Boat";
			item.image = "boat_icon_levelup";
		} else if (level == 6) {
			item = new LevelUpItemModel ();
			item.name = "Dispensary";
			item.image = "rss_icon_levelup";
		} else if (level == 7) {
			item = new LevelUpItemModel ();
			item.name = "Newspaper";
			item.image = "newspaper_icon_levelup";
		}

		if (item != null) {
			item.type = "Special";
			item.quantity = 0;
		}
		
		return item;
	}
	
	private bool IsStoreMachine(string itemName)
	{
		// Compares the raw item names from the unlock data, before any GFUtil.GetMachineName
		// conversion.
		if (itemName.Equals("sewing") || itemName.Equals("kitchen") || itemName.Equals("pieoven") || itemName.Equals("oilpress") || itemName.Equals("bluntmaker"))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// This method create a dictionary of Item Name and Item Type to any item which is unlocked in xml.
	/// </summary>
	private Hashtable GetAllItemTypeHashtable()
	{
		// Levels above 60 are not scanned.
		int MAX_LEVEL = 60;
		Hashtable hashTable = new Hashtable();
		if( UnlockItemsManager.unlockedItemDic!=null && UnlockItemsManager.unlockedItemDic.Count>0)
		{
			for (int z = 1; z <= MAX_LEVEL; z++)
			{			
				UnlockedItemModel unlockedModel = null;
				UnlockItemsManager.unlockedItemDic.TryGetValue(z, out unlockedModel);
				if(unlockedModel!=null && unlockedModel.listUnlockItems.Count>0)
				{
					foreach (UnlockModel model in unlockedModel.listUnlockItems)
					{
						if (!model.itemType.Equals (GFConstants.ItemType.Decoration.ToString ()) && !model.itemType.Equals (GFConstants.ItemType.Machine.ToString ())) {
							// Hashtable.Add throws ArgumentException on a repeated key, so an item
							// name listed at two levels stops the build.
							hashTable.Add (model.itemName, model.itemType);
						}
					}
				}
			}
		}
		return hashTable;
	}
	
	/// <summary>
	/// This method create a dictionary of Item Name to any item which is irreversibly unlocked. All the item in hashtable will be appear in store.
	/// </summary>
	private Hashtable GetLevelUnlockedItemsHashTable()
	{
		Hashtable hashTable = new Hashtable();

		if( UnlockItemsManager.unlockedItemDic!=null && UnlockItemsManager.unlockedItemDic.Count>0)
		{
			// Includes level 0 and the player's current level, so items of the level just reached
			// are available in the store.
			for (int z = 0; z <= GameStateManager.Instance().User.Level; z++)
			{			
				UnlockedItemModel unlockedModel = null;
				UnlockItemsManager.unlockedItemDic.TryGetValue(z, out unlockedModel);
				if(unlockedModel!=null && unlockedModel.listUnlockItems.Count>0)
				{
					foreach (UnlockModel model in unlockedModel.listUnlockItems)
					{
						if (!model.itemType.Equals (GFConstants.ItemType.Decoration.ToString ()) && !model.itemType.Equals (GFConstants.ItemType.Machine.ToString ())) {
							hashTable.Add (model.itemName, true);
						}
					}
				}
			}
		}
		
		// These material names are added whatever the level. Add throws if the unlock data already
		// put any of them into the table.
		hashTable.Add("tape", true);
		hashTable.Add("bolt", true);
		hashTable.Add("nail", true);
		hashTable.Add("plank",true);
		
		hashTable.Add("tapes",true);
		hashTable.Add("bolts",true);
		hashTable.Add("nails",true);
		hashTable.Add("planks",true);
		
		hashTable.Add("deeds",true);
		
		return hashTable;
	}

	private LevelUpItemModel AddDiamonds(int level)
	{
		LevelUpItemModel diamonds = new LevelUpItemModel ();
		diamonds.name = "diamonds";
		diamonds.image = "icon_diamond_big";
		// Tiers: below 5 gives 5, 5 to 9 gives 6, 10 to 14 gives 8, and 15 or more gives 11.
		if (level < 5) {
			diamonds.quantity = 5;
		} else if(level < 10) {
			diamonds.quantity = 6;
		} else if(level < 15){
			diamonds.quantity = 8;
		} else {
			diamonds.quantity = 11;
		}
		diamonds.type = "Special";
		
		// The reward is credited here, at the moment the model is built, not when the view shows
		// it.
		GameController.AddData ("diamonds", diamonds.quantity);
		return diamonds;
	}
	
	private LevelUpItemModel AddCoins(int level)
	{
		LevelUpItemModel cashItem = new LevelUpItemModel ();
		cashItem.name = "cash";
		cashItem.image = "coin_icon_big";
		if (level < 5) {
			cashItem.quantity = 300;
		} else {
			// Grows 50 per level from level 5 on: level 5 gives 250 + 250 = 500 and level 10 gives
			// 750. Levels below 5 get a flat 300.
			cashItem.quantity = 250 + (50 * level);
		}
		cashItem.type = "Special";
		
		GameController.AddData ("cash", cashItem.quantity);
		return cashItem;
	}
	/// <summary>
	/// Linear scan with exact, case-sensitive string equality; the other three is*Exists checks
	/// work the same way on their own lists.
	/// </summary>
	public bool isCropExists(string cropHarvestName){
		foreach (string crop in unlockedCrops) {
			if(crop.Equals(cropHarvestName)){
				return true;
			}	
		}
		return false;
	}
	
	public bool isTreeExists(string treeHarvestName){
		foreach (string tree in unlockedTrees) {
			if(tree.Equals(treeHarvestName)){
				return true;
			}	
		}
		return false;
	}
	
	public bool isMachineExists(string machineName){
		foreach (string machine in unlockedMachines) {
			if(machine.Equals(machineName)){
				return true;
			}	
		}
		return false;
	}
	public bool isDecorationExists(string decoName){
		foreach (string deco in unlockedDecorations) {
			if(deco.Equals(decoName)){
				return true;
			}	
		}
		return false;
	}
}
