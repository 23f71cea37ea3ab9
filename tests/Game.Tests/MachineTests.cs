// Machines: repair the oven, queue a product, wait, collect it into the barn; the slots after a restart (saved on a
// device whose locale writes a decimal comma); the screen after the machine tutorial; a second repair paid with the
// first one's speed-up.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class MachineTests
	{
		/// <summary>The oven of a level-2 user (TestGame.SavedAt(2)) repaired and its screen open (the machine tutorial already seen).</summary>
		static MachineController OpenRepairedOven(TestGame game)
		{
			PlayerPrefs.SetInt("GF_Machine_Tutorial", 1);
			game.Run("click Machineoven", "click \"Button Confirm\"", "wait 61", "click Machineoven", "click Machineoven", "wait 1");
			return GameObject.Find("Machineoven").GetComponent<MachineController>();
		}

		[Fact]
		public void QueueWaitCollect()
		{
			using (TestGame game = TestGame.SavedAt(2))
			{
				GameController.AddData("weed", 12);
				GameController.AddData("grain", 10);
				MachineController oven = OpenRepairedOven(game);
				Assert.Equal(3, oven.machine.MachineState);
				Assert.Equal(1400, game.User.Coins);

				game.Run("click \"Button spacecake\"", "click \"Button spacecake\"");
				Assert.Equal("spacecake", oven.machine.Slots[0].itemName);
				Assert.Equal(2, StashManager.getInstance().getItemCount("weed"));
				Assert.Equal(0, StashManager.getInstance().getItemCount("grain"));

				Assert.Contains("Slot 1/label = \"Done\"", game.Run("wait 61", "show \"UI - Machine\""));
				game.Run("click \"Slot 1\"", "wait 16");
				Assert.Equal(1, StashManager.getInstance().getItemCount("spacecake"));
				Assert.Equal("", oven.machine.Slots[0].itemName);
				Assert.Equal(1, (int)game.ServerState["inventories"]["spacecake"]);
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void TutorialOpensTheMachinesOwnProducts()
		{
			using (TestGame game = TestGame.SavedAt(2))
			{
				string shown = game.Run("click Machineoven", "click \"Button Confirm\"", "wait 61", "click Machineoven", "click Machineoven",
					"wait 6", "click \"MachineTutorial/Button Close\"", "wait 1", "show \"UI - Machine\"");
				Assert.Contains("Button spacecake/Sprite [icon_spacecake]", shown);
				Assert.Contains("Button brownie/Sprite [icon_brownie]", shown);
				Assert.DoesNotContain("Button beer", shown);
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void SlotsComeBackAfterRestart()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			TestGame first = TestGame.SavedAt(2);
			try
			{
				GameController.AddData("weed", 10);
				GameController.AddData("grain", 10);
				OpenRepairedOven(first);
				first.Run("click \"Button spacecake\"", "click \"Button spacecake\"", "quit");
				first.Host.Dispose();
				using (TestGame second = TestGame.Restart(first))
				{
					MachineController oven = GameObject.Find("Machineoven").GetComponent<MachineController>();
					Assert.Equal(3, oven.machine.MachineState);
					Assert.Equal("spacecake", oven.machine.Slots[0].itemName);
					Assert.Equal("icon_spacecake", oven.machineSlots[0].iconName);
				}
			}
			finally
			{
				first.Dispose();
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void SpeedUpPaysTheSecondRepairAfterDiamondsAreBought()
		{
			using (TestGame game = TestGame.SavedAt(4))
			{
				// The oven repairs; the moonshine maker's 400 coins are all missing, and their diamonds go on the oven's speed-up.
				game.Run("click Machineoven", "click \"Button Confirm\"", "wait 1");
				GameController.AddData("cash", -(int)game.User.Coins);
				GameController.AddData("diamonds", 100);
				game.Run("click Machinemoonshine", "wait 1", "click \"Button Confirm\"", "wait 1", "click \"MachineMissingItemsDialog(Clone)/Button Diamonds\"", "wait 1");
				// Too few diamonds for the speed-up at first; with diamonds bought, it pays the coins' 40 and its own 1.
				GameController.AddData("diamonds", -(int)game.User.Diamonds);
				game.Run("click \"Button Speedup\"", "wait 1");
				GameController.AddData("diamonds", 200);
				game.Run("click \"Button Speedup\"", "wait 2");
				Assert.Equal(200 - DiamondsManager.GetDiamondsAgainstCoins(400) - 1, game.User.Diamonds);
				Assert.Equal(2, GameObject.Find("Machinemoonshine").GetComponent<MachineController>().machine.MachineState);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
