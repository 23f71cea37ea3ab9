// The game's own helpers that the jobs rest on: server data through ELMap and the JSON decoder,
// the server clock, the time and amount formatters, the request checksum, the diamond price of
// missing coins.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class GameClassesTests
	{
		[Fact]
		public void NestedListsOfMapsSurviveToStringAndDecode()
		{
			ELMap slot = new ELMap();
			// The embedded quotes check that ToString escapes them and Decode reads them back.
			slot.SetProperty<string>("itemName", "pie \"hot\"");
			// 5000000000 is above int.MaxValue, so the round trip must keep it as a 64-bit value.
			slot.SetProperty<long>("timeToComplete", 5000000000L);
			ELMap machine = new ELMap();
			machine.SetProperty<string>("mId", "machine_Pie Oven_");
			// The empty map in slot 0 checks that a slot with no fields comes back with an empty
			// item name.
			machine.SetProperty<IList>("slots", new ArrayList { new ELMap(), slot });
			ELMap sent = GFUtil.GetELMap(new ArrayList { machine }, "alreadyPlacedMachines");

			ELMap received = new ELMap(Utils.JsonSerializer.Decode(sent.ToString()) as Hashtable);
			// Clearing first means the lookup below can only find the machine decoded from the
			// text.
			ServerGameManager.getInstance().ClearAllGameState();
			ServerGameManager.getInstance().PopulateAlreadyPlacedMachines(received);
			MachineModel model = ServerGameManager.getInstance().getRelevantMachine("machine_Pie Oven_");
			Assert.Equal("pie \"hot\"", model.Slots[1].itemName);
			Assert.Equal(5000000000.0, model.Slots[1].timeTocomplete);
			Assert.Equal(string.Empty, model.Slots[0].itemName);

			// Populate* that take text strip the {"key": prefix and parse the list with LitJson.
			ELMap achievement = new ELMap(Utils.JsonSerializer.Decode("{\"metaModelId\":3,\"currentStage\":2,\"currentPoints\":40,\"isCompleted\":0,\"cid\":7}") as Hashtable);
			// The map is passed as its JSON text, through the text form of Populate.
			ServerGameManager.getInstance().PopulateAchievements(GFUtil.GetELMap(new ArrayList { achievement }, "achievements").ToString());
			Assert.Equal(40, ServerGameManager.getInstance().AchievementsList[0].currentPoints);

			// ToStringNew writes the JSON text of saved files as JSON, not as strings.
			Hashtable legacy = new Hashtable { { "gameUser", "{\"level\":4}" }, { "note", "{not json" } };
			// "{not json" fails to parse and so stays a plain string, while the valid text becomes
			// a nested map.
			ELMap ported = new ELMap(Utils.JsonSerializer.Decode(new ELMap(legacy).ToStringNew()) as Hashtable);
			Assert.Equal(4, ((ELMap)ported.GetProperty("gameUser")).GetIntValueForKey("level", 0));
			Assert.Equal("{not json", ported.GetStringValueForKey("note", null));
		}

		[Fact]
		public void ServerTimeAdvancesWithTheClock()
		{
			Engine.Reset();
			// Midnight on 1 January 2020 is 1577836800 seconds after the Unix epoch; setting the
			// resume point to the current real time makes the elapsed time start at zero.
			GameController.serverTime = new DateTime(2020, 1, 1);
			GFUtil.realTimeSinceStartupOnGameResume = Time.realtimeSinceStartup;
			long start = GFUtil.getServerTimeInSeconds();
			Assert.Equal(1577836800L, start);

			// After 90 seconds the clock reads 00:01:30.
			Engine.Step(90f);
			Assert.Equal(start + 90, GFUtil.getServerTimeInSeconds());
			Assert.Equal(new DateTime(2020, 1, 1, 0, 1, 30), GFUtil.GetServerTime());
			// A 100-second task started 90 seconds ago has 10 left; a 60-second one gives -30,
			// which is not clamped to zero.
			Assert.Equal(10, GFUtil.getRemainingTime(start, 100));
			Assert.Equal(-30, GFUtil.getRemainingTime(start, 60));
		}

		[Fact]
		public void FormattersCoverTheirRanges()
		{
			Assert.Equal("01:02:05", MathUtil.getFormattedTimeErrandBoy(3725));
			// 93600 seconds is 26 hours, shown as hours without rolling over into days; a negative
			// count gives zeros.
			Assert.Equal("26:00:00", MathUtil.getFormattedTimeErrandBoy(93600));
			Assert.Equal("00:00:00", MathUtil.getFormattedTimeErrandBoy(-5));
			// The input is minutes: 1505 = 1440 + 60 + 5, giving 1 day, 1 hour and 5 minutes; 0
			// gives an empty string.
			Assert.Equal("1d 1h 5m ", MathUtil.ShowProperTimeFormat(1505));
			Assert.Equal("1h 5m ", 65.ShowProperTimeFormat());
			Assert.Equal("5m ", MathUtil.ShowProperTimeFormat(5));
			Assert.Equal("", MathUtil.ShowProperTimeFormat(0));
			Assert.Equal("3h 0m", MathUtil.ShowProperTimeFormatForMachines(180));
			Assert.Equal("0m", MathUtil.ShowProperTimeFormatForMachines(0));
			Assert.Equal("1h 2m 5s", GFUtil.getFormattedTime(3725));
			Assert.Equal("0s", GFUtil.getFormattedTime(-1));
			// Numeric text gets comma thousands groups; text that is not a number passes through
			// unchanged.
			Assert.Equal("1,500,000", MathUtil.GetDisplayableAmount("1500000"));
			Assert.Equal("999", MathUtil.GetDisplayableAmount("999"));
			Assert.Equal("n/a", MathUtil.GetDisplayableAmount("n/a"));
		}

		[Fact]
		public void DiamondPriceOfMissingCoinsRisesWithTheAmount()
		{
			// 1 gem per 10 coins up to 5000 (at least 1), then 1 per 50 up to 15000, then 1 per 100.
			Assert.Equal(1, DiamondsManager.GetDiamondsAgainstCoins(5));
			Assert.Equal(500, DiamondsManager.GetDiamondsAgainstCoins(5000));
			// 5000/10 = 500, plus 1000/50 = 20, gives 520.
			Assert.Equal(520, DiamondsManager.GetDiamondsAgainstCoins(6000));
			// 500, plus 10000/50 = 200, plus 100/100 = 1, gives 701.
			Assert.Equal(701, DiamondsManager.GetDiamondsAgainstCoins(15100));
		}

		[Fact]
		public void HeaderChecksumCoversSecretAndPayload()
		{
			string payload = "{\"put_data\":{},\"userid\":\"u1\"}";
			string token = GFUtil.getHeaderParamsN(payload)[ServerConstants.CHECKSUM_HEADER_KEY];

			// The expected token is the lowercase hex SHA-256 of the secret key followed by the
			// payload.
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(ServerConstants.SECRET_API_KEY + payload));
			Assert.Equal(Convert.ToHexString(hash).ToLowerInvariant(), token);
			// A different input with the extra 0 argument must produce a different checksum.
			Assert.NotEqual(token, GFUtil.getHeaderParamsN("appstart?udid=u1", 0)[ServerConstants.CHECKSUM_HEADER_KEY]);
		}
	}
}
