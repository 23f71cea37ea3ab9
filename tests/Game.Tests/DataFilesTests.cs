// The data files in src/Resources: the start-up loaders read them all without error, and the values agree.
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class DataFilesTests
	{
		[Fact]
		public void StartupLoadersReadEveryDataFile()
		{
			Engine.Reset();
			new GameObject("Loaders").AddComponent<LoadXMLsAtGameStartOnce>();
			new GameObject("Offers").AddComponent<LoadOffersAtGameStart>();
			Assert.Empty(Engine.Errors);

			// Machines, MachinesInput, ExpForLevel, fields, Offers_New, LevelUnlockItems, ErrandBoySearchItems
			Assert.Equal(100, MachineManagerXML.GetUnlockingCost("oven"));
			Assert.Equal(5, MachineManagerXML.GetUnlockingLevel("plane"));
			Assert.Equal(2, MachineInputManager.machineInputDic["spacecake"].items.Count);
			Assert.Equal(50, LevelForExpManager.GetExp(2));
			Assert.Equal(30, LevelForExpManager.expForModelDic.Count);
			Assert.Equal(50, FieldsManger.GetPrice("Clear_Grass1"));
			Assert.Equal(5, FieldsManger.GetLevel("Clear_Grass2"));
			OffersModel first = GameController.GlobalCustomerData.offerList[1];
			Assert.Equal("weed", first.name);
			Assert.Equal(2f, first.offerReward);
			Assert.Equal("Product", LevelUpManager.getInstance().hashtableForItemType["beer"]);
			Assert.Equal(3, ErrandBoyManager.searchedItemDic["Crop"].searchOffersList.Count);

			// ShopItems and TreeItems through the diamond prices of a machine product and a tree fruit
			Assert.True(DiamondsManager.GetDiamondsForSpeedUp("beer", 1, "Product") > 0);
			Assert.True(DiamondsManager.GetDiamondsForSpeedUp("apple", 1, "Plant") > 0);

			// Storage, AchievementsMeta, SpecialOfferMeta, the English localisation
			BarnUpgradeLevelData storage = new BarnUpgradeLevelData();
			storage.RefillFromFile(2);
			Assert.Equal(400, storage.limit);
			// Each level that an upgrade reaches (up to 30) has a larger limit than the one before.
			for (int level = 3; level <= 30; level++)
			{
				BarnUpgradeLevelData next = new BarnUpgradeLevelData();
				next.RefillFromFile(level);
				Assert.True(next.limit > storage.limit, "level " + level);
				storage = next;
			}
			AchievementsManager.getInstance().populateAchivementsMeta();
			Assert.Equal("GreenThumbs", AchievementsManager.getInstance().getAchievementById(3).Name);
			Assert.NotNull(AchievementsManager.getInstance().getAchievementById(11));
			SpecialOfferMeta meta = new SpecialOfferMeta();
			string json = (Resources.Load("SpecialOfferMeta") as TextAsset).text;
			meta.populate(new ELMap(Utils.JsonSerializer.Decode(json) as Hashtable).GetProperty("specialOffer") as ELMap);
			Assert.Equal(40, meta.getOfferForUser("nonpaying").Discount);
			Assert.Equal(30, meta.getOfferForUser("paying").Discount);
			Assert.Equal("Not enough cash!", Localization.Get("NotEnoughCash"));
			Assert.Empty(Engine.Errors);
		}
	}
}
