/*
 * Maps item ids to display names and produces the text shown for any id. The enum covers both
 * player stats (cash, diamonds, level, experience, names) and stash items. A static constructor
 * fills a dictionary with a string id and a display name for each registered id, and GetItemName
 * reads names from it. GetStashText does not use that dictionary. It switches on the id and reads
 * live values: stats from the current user in GameStateManager and item counts from StashManager
 * by string key. Callers such as InterfaceDataLabel can therefore poll it and get current text
 * each time.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StashItemIds
{
	/// <summary>
	/// Members take implicit values counting up from 0. A serialized field of this type, such as
	/// InterfaceDataLabel.display, stores that number, so inserting or reordering members changes
	/// which item existing objects point at.
	/// </summary>
	public enum ItemId
	{
		/// <summary>
		/// justPrefix (0) has no dictionary entry and no GetStashText case: GetStashText returns an
		/// empty string for it, and GetItemName throws KeyNotFoundException.
		/// </summary>
		justPrefix,
		cash,
		diamonds,
		/// <summary>
		/// level through currExpAndGoalExp are player stats with no dictionary entry, so only
		/// GetStashText serves them. userName has no GetStashText case either and yields an empty
		/// string, while townName returns the user name.
		/// </summary>
		level,
		currExp,
		goalExp,
		userName,
		townName,
		currExpAndGoalExp,
		weed,
		grain,
		skunk,
		purplehaze,
		ktwee,
		spacecake,
		wonderland,
		corn,
		sugarbeet,
		bolts,
		nails,
		planks,
		tapes,
		deeds,
		popcorn,
		beer,
		vodka,
		candy,
		hasj,
		pinkpanter,
		dutchpassion,
		blueberry,
		sunshine,
		whitewidow,
		royalkush,
		steviewonder,
		doubletrouble,
		blackwidow,
		sputnik,
		ogkush,
		bubbakush,
		cinderalla,
		ghosthaze,
		purplealien,
		jackfrost,
		truffle,
		zamnesia,
		shroomy,
		lingching,
		whitecheese,
		diamondsPriceToComplete,
		chemicalx,
		molly,
		/// <summary>
		/// Count sits after molly, so its value is 52, the number of members before it. It is not
		/// the total number of members: pumpkin is 53 and chernobyl is 77.
		/// </summary>
		Count,
		pumpkin,
		shirt,
		juice,
		soup,
		oil,
		pie,
		cotton,
		scarf,
		brownie,
		hat,
		pizza,
		muffin,
		dark_side_pie,
		dutchy,
		jaegarmaster,
		kush_kupcakes,
		meltdown,
		ultra_candy,
		tobacco,
		/// <summary>
		/// blunt has neither a dictionary entry nor a GetStashText case, so it shows as an empty
		/// string and GetItemName throws for it.
		/// </summary>
		blunt,
		super_kush,
		master_kush,
		mk_ultra,
		skywalker_og,
		chernobyl
	}

	/// <summary>
	/// One registered item: its id, the string key that StashManager counts use, and the name shown
	/// to players.
	/// </summary>
	private class ItemData
	{
		public ItemId enumId;

		public string stringId;

		public string Name;
	}

	/// <summary>
	/// Filled once in the static constructor and only read afterwards. It has no entries for
	/// justPrefix, the stat ids, Count or blunt.
	/// </summary>
	private static Dictionary<ItemId, ItemData> ItemsData;

	/// <summary>
	/// The runtime runs this once before the class is first used. Entries are keyed by id, so the
	/// registration order here does not need to follow the enum order.
	/// </summary>
	static StashItemIds()
	{
		ItemsData = new Dictionary<ItemId, ItemData>();
		AddItem(ItemId.cash, "cash", "Cash");
		AddItem(ItemId.diamonds, "diamonds", "Diamonds");
		AddItem(ItemId.weed, "weed", "Weed");
		AddItem(ItemId.grain, "grain", "Grain");
		AddItem(ItemId.skunk, "skunk", "Skunk");
		AddItem(ItemId.purplehaze, "purplehaze", "Purple haze");
		AddItem(ItemId.ktwee, "ktwee", "K2");
		AddItem(ItemId.spacecake, "spacecake", "Space Cake");
		AddItem(ItemId.wonderland, "wonderland", "wonderland");
		AddItem(ItemId.corn, "corn", "Corn");
		AddItem(ItemId.sugarbeet, "sugarbeet", "Sugar beet");
		// bolts, nails, planks and tapes use singular string ids, and GetStashText uses the same
		// singular keys for their counts.
		AddItem(ItemId.bolts, "bolt", "Bolts");
		AddItem(ItemId.nails, "nail", "Nails");
		AddItem(ItemId.planks, "plank", "Planks");
		AddItem(ItemId.tapes, "tape", "Tapes");
		// Display names need not match the ids: deeds shows as "Shovels" and ktwee as "K2".
		AddItem(ItemId.deeds, "deeds", "Shovels");
		AddItem(ItemId.popcorn, "popcorn", "Potcorn");
		AddItem(ItemId.beer, "beer", "Hemp Beer");
		AddItem(ItemId.vodka, "vodka", "Royal Vodka");
		AddItem(ItemId.candy, "candy", "Candy");
		AddItem(ItemId.hasj, "hasj", "Hash");
		AddItem(ItemId.pinkpanter, "pinkpanter", "Pinkpanter");
		AddItem(ItemId.dutchpassion, "dutchpassion", "Dutch passion");
		AddItem(ItemId.blueberry, "blueberry", "BlueBerry");
		AddItem(ItemId.sunshine, "sunshine", "Sunshine");
		AddItem(ItemId.whitewidow, "whitewidow", "White widow");
		AddItem(ItemId.royalkush, "royalkush", "Royal Kush");
		AddItem(ItemId.steviewonder, "steviewonder", "Honeymoon");
		AddItem(ItemId.doubletrouble, "doubletrouble", "Super Skunk");
		AddItem(ItemId.blackwidow, "blackwidow", "Black Widow");
		AddItem(ItemId.sputnik, "sputnik", "Big Bang");
		AddItem(ItemId.pumpkin, "pumpkin", "Pumpkin");
		AddItem(ItemId.cotton, "cotton", "Cotton");
		AddItem(ItemId.ogkush, "ogkush", "OG Kush");
		AddItem(ItemId.bubbakush, "bubbakush", "Bubba Kush");
		AddItem(ItemId.cinderalla, "cinderalla", "Cinderalla");
		AddItem(ItemId.ghosthaze, "ghosthaze", "Ghost Haze");
		AddItem(ItemId.purplealien, "purplealien", "Purple Alien");
		AddItem(ItemId.jackfrost, "jackfrost", "Jack Frost");
		AddItem(ItemId.truffle, "truffle", "Truffle");
		AddItem(ItemId.zamnesia, "zamnesia", "Zamnesia");
		AddItem(ItemId.shroomy, "shroomy", "Shroomy");
		AddItem(ItemId.lingching, "lingching", "Ling Ching");
		AddItem(ItemId.whitecheese, "whitecheese", "White Chedda");
		// Registered with null id and name, so GetItemName returns null for it.
		AddItem(ItemId.diamondsPriceToComplete, null, null);
		AddItem(ItemId.chemicalx, "chemicalx", "CBD Oil");
		AddItem(ItemId.molly, "molly", "Cannabis Oil");
		AddItem(ItemId.shirt, "shirt", "Rasta Shirt");
		AddItem(ItemId.juice, "juice", "Juice");
		AddItem(ItemId.soup, "soup", "Dutch Soup");
		AddItem(ItemId.pie, "pie", "Baked Pie");
		AddItem(ItemId.oil, "oil", "Hemp Oil");
		AddItem(ItemId.scarf, "scarf", "OG Scarf");
		AddItem(ItemId.brownie, "brownie", "Special Brownie");
		AddItem(ItemId.hat, "hat", "Rasta Hat");
		AddItem(ItemId.pizza, "pizza", "Munchies Slice");
		AddItem(ItemId.muffin, "muffin", "Magic Muffin");
		AddItem(ItemId.tobacco, "tobacco", "Tobacco");
		AddItem(ItemId.dark_side_pie, "dark_side_pie", "Dark Side Pie");
		AddItem(ItemId.dutchy, "dutchy", "Dutchy");
		AddItem(ItemId.jaegarmaster, "jaegarmaster", "Jaegar Master");
		AddItem(ItemId.kush_kupcakes, "kush_kupcakes", "Kush Kupcakes");
		AddItem(ItemId.meltdown, "meltdown", "Meltdown");
		AddItem(ItemId.ultra_candy, "ultra_candy", "Ultra Candy");
		AddItem(ItemId.master_kush, "master_kush", "Master Kush");
		AddItem(ItemId.mk_ultra, "mk_ultra", "MK Ultra");
		AddItem(ItemId.chernobyl, "chernobyl", "Chernobyl");
		AddItem(ItemId.skywalker_og, "skywalker_og", "Skywalker OG");
		AddItem(ItemId.super_kush, "super_kush", "Super Kush");
	}

	/// <summary>
	/// The indexer assignment means a second call for the same id replaces the earlier entry
	/// instead of throwing, as Dictionary.Add would.
	/// </summary>
	private static void AddItem(ItemId enumId, string stringId, string Name)
	{
		ItemsData[enumId] = new ItemData();
		ItemsData[enumId].enumId = enumId;
		ItemsData[enumId].stringId = stringId;
		ItemsData[enumId].Name = Name;
	}

	/// <summary>
	/// Throws KeyNotFoundException for any id not registered in the static constructor.
	/// </summary>
	public static string GetItemName(ItemId id)
	{
		return ItemsData[id].Name;
	}

	/// <summary>
	/// Reads current game state on every call and caches nothing. Each id maps to one source, and
	/// any id without a case returns an empty string.
	/// </summary>
	public static string GetStashText(ItemId id)
	{
		string result = string.Empty;
		switch (id)
		{
		case ItemId.cash:
			// The cash id shows the user's Coins value.
			result = GameStateManager.Instance().User.Coins.ToString();
			break;
		case ItemId.diamonds:
			result = GameStateManager.Instance().User.Diamonds.ToString();
			break;
		case ItemId.level:
			result = GameStateManager.Instance().User.Level.ToString();
			break;
		case ItemId.currExp:
			result = GameStateManager.Instance().User.Xp.ToString();
			break;
		case ItemId.goalExp:
			result = GameStateManager.Instance().User.GoalXp.ToString();
			break;
		case ItemId.townName:
			result = GameStateManager.Instance().User.UserName;
			break;
		case ItemId.currExpAndGoalExp:
			// Joins current and goal experience with a slash: 40 XP toward a goal of 100 gives
			// "40/100".
			result = GameStateManager.Instance().User.Xp + "/" + GameStateManager.Instance().User.GoalXp;
			break;
		case ItemId.weed:
			// Each stash case looks up its item count by a string key, which matches the string id
			// registered for that enum member.
			result = StashManager.getInstance().getItemCount("weed").ToString();
			break;
		case ItemId.grain:
			result = StashManager.getInstance().getItemCount("grain").ToString();
			break;
		case ItemId.skunk:
			result = StashManager.getInstance().getItemCount("skunk").ToString();
			break;
		case ItemId.purplehaze:
			result = StashManager.getInstance().getItemCount("purplehaze").ToString();
			break;
		case ItemId.ktwee:
			result = StashManager.getInstance().getItemCount("ktwee").ToString();
			break;
		case ItemId.spacecake:
			result = StashManager.getInstance().getItemCount("spacecake").ToString();
			break;
		case ItemId.wonderland:
			result = StashManager.getInstance().getItemCount("wonderland").ToString();
			break;
		case ItemId.corn:
			result = StashManager.getInstance().getItemCount("corn").ToString();
			break;
		case ItemId.sugarbeet:
			result = StashManager.getInstance().getItemCount("sugarbeet").ToString();
			break;
		case ItemId.bolts:
			// The key is the singular "bolt", matching the registered string id; a key that
			// differs from the one StashManager stores would give a different count.
			result = StashManager.getInstance().getItemCount("bolt").ToString();
			break;
		case ItemId.nails:
			result = StashManager.getInstance().getItemCount("nail").ToString();
			break;
		case ItemId.planks:
			result = StashManager.getInstance().getItemCount("plank").ToString();
			break;
		case ItemId.tapes:
			result = StashManager.getInstance().getItemCount("tape").ToString();
			break;
		case ItemId.deeds:
			result = StashManager.getInstance().getItemCount("deeds").ToString();
			break;
		case ItemId.popcorn:
			result = StashManager.getInstance().getItemCount("popcorn").ToString();
			break;
		case ItemId.beer:
			result = StashManager.getInstance().getItemCount("beer").ToString();
			break;
		case ItemId.vodka:
			result = StashManager.getInstance().getItemCount("vodka").ToString();
			break;
		case ItemId.candy:
			result = StashManager.getInstance().getItemCount("candy").ToString();
			break;
		case ItemId.hasj:
			result = StashManager.getInstance().getItemCount("hasj").ToString();
			break;
		case ItemId.pinkpanter:
			result = StashManager.getInstance().getItemCount("pinkpanter").ToString();
			break;
		case ItemId.dutchpassion:
			result = StashManager.getInstance().getItemCount("dutchpassion").ToString();
			break;
		case ItemId.blueberry:
			result = StashManager.getInstance().getItemCount("blueberry").ToString();
			break;
		case ItemId.sunshine:
			result = StashManager.getInstance().getItemCount("sunshine").ToString();
			break;
		case ItemId.whitewidow:
			result = StashManager.getInstance().getItemCount("whitewidow").ToString();
			break;
		case ItemId.royalkush:
			result = StashManager.getInstance().getItemCount("royalkush").ToString();
			break;
		case ItemId.steviewonder:
			result = StashManager.getInstance().getItemCount("steviewonder").ToString();
			break;
		case ItemId.doubletrouble:
			result = StashManager.getInstance().getItemCount("doubletrouble").ToString();
			break;
		case ItemId.blackwidow:
			result = StashManager.getInstance().getItemCount("blackwidow").ToString();
			break;
		case ItemId.sputnik:
			result = StashManager.getInstance().getItemCount("sputnik").ToString();
			break;
		case ItemId.cotton:
			result = StashManager.getInstance().getItemCount("cotton").ToString();
			break;
		case ItemId.pumpkin:
			result = StashManager.getInstance().getItemCount("pumpkin").ToString();
			break;
		case ItemId.ogkush:
			result = StashManager.getInstance().getItemCount("ogkush").ToString();
			break;
		case ItemId.bubbakush:
			result = StashManager.getInstance().getItemCount("bubbakush").ToString();
			break;
		case ItemId.cinderalla:
			result = StashManager.getInstance().getItemCount("cinderalla").ToString();
			break;
		case ItemId.ghosthaze:
			result = StashManager.getInstance().getItemCount("ghosthaze").ToString();
			break;
		case ItemId.purplealien:
			result = StashManager.getInstance().getItemCount("purplealien").ToString();
			break;
		case ItemId.jackfrost:
			result = StashManager.getInstance().getItemCount("jackfrost").ToString();
			break;
		case ItemId.truffle:
			result = StashManager.getInstance().getItemCount("truffle").ToString();
			break;
		case ItemId.zamnesia:
			result = StashManager.getInstance().getItemCount("zamnesia").ToString();
			break;
		case ItemId.shroomy:
			result = StashManager.getInstance().getItemCount("shroomy").ToString();
			break;
		case ItemId.lingching:
			result = StashManager.getInstance().getItemCount("lingching").ToString();
			break;
		case ItemId.whitecheese:
			result = StashManager.getInstance().getItemCount("whitecheese").ToString();
			break;
		case ItemId.diamondsPriceToComplete:
			// Returns a fixed text instead of a count.
			result = "ERORR";
			break;
		case ItemId.chemicalx:
			result = StashManager.getInstance().getItemCount("chemicalx").ToString();
			break;
		case ItemId.molly:
			result = StashManager.getInstance().getItemCount("molly").ToString();
			break;
		case ItemId.shirt:
			result = StashManager.getInstance().getItemCount("shirt").ToString();
			break;
		case ItemId.juice:
			result = StashManager.getInstance().getItemCount("juice").ToString();
			break;
		case ItemId.soup:
			result = StashManager.getInstance().getItemCount("soup").ToString();
			break;
		case ItemId.pie:
			result = StashManager.getInstance().getItemCount("pie").ToString();
			break;
		case ItemId.oil:
			result = StashManager.getInstance().getItemCount("oil").ToString();
			break;
		case ItemId.scarf:
			result = StashManager.getInstance().getItemCount("scarf").ToString();
			break;
		case ItemId.brownie:
			result = StashManager.getInstance().getItemCount("brownie").ToString();
			break;
		case ItemId.hat:
			result = StashManager.getInstance().getItemCount("hat").ToString();
			break;
		case ItemId.pizza:
			result = StashManager.getInstance().getItemCount("pizza").ToString();
			break;
		case ItemId.muffin:
			result = StashManager.getInstance().getItemCount("muffin").ToString();
			break;
		case ItemId.dark_side_pie:
			result = StashManager.getInstance().getItemCount("dark_side_pie").ToString();
			break;
		case ItemId.dutchy:
			result = StashManager.getInstance().getItemCount("dutchy").ToString();
			break;
		case ItemId.jaegarmaster:
			result = StashManager.getInstance().getItemCount("jaegarmaster").ToString();
			break;
		case ItemId.kush_kupcakes:
			result = StashManager.getInstance().getItemCount("kush_kupcakes").ToString();
			break;
		case ItemId.meltdown:
			result = StashManager.getInstance().getItemCount("meltdown").ToString();
			break;
		case ItemId.ultra_candy:
			result = StashManager.getInstance().getItemCount("ultra_candy").ToString();
			break;
		case ItemId.tobacco:
			result = StashManager.getInstance().getItemCount("tobacco").ToString();
			break;
		case ItemId.super_kush:
			result = StashManager.getInstance().getItemCount("super_kush").ToString();
			break;
		case ItemId.master_kush:
			result = StashManager.getInstance().getItemCount("master_kush").ToString();
			break;
		case ItemId.chernobyl:
			result = StashManager.getInstance().getItemCount("chernobyl").ToString();
			break;
		case ItemId.mk_ultra:
			result = StashManager.getInstance().getItemCount("mk_ultra").ToString();
			break;
		case ItemId.skywalker_og:
			result = StashManager.getInstance().getItemCount("skywalker_og").ToString();
			break;
		// Reached by justPrefix, userName, Count, blunt and any value outside the enum.
		default:
			result = string.Empty;
			break;
		}
		return result;
	}
}
