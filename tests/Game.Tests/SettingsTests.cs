// Settings: a toggle kept across a restart; the farm name saved (the quit dialog saves first);
// Google connect and disconnect through the sign-in stand-in and the confirmation dialog; Facebook
// connect from the settings through the friends screen, and disconnect.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Game")]
	public class SettingsTests
	{
		[Fact]
		public void ToggleKeptAcrossARestart()
		{
			TestGame first = TestGame.SavedAt(1);
			try
			{
				string shown = first.Run("click \"Button Settings\"", "wait 0.1", "click \"Button Music\"", "click \"Toggle Crop\"", "show \"UI - Settings\"");
				Assert.Contains("Button Music/Field = \"Music Off\"", shown);
				first.Run("quit");
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					shown = second.Run("click \"Button Settings\"", "wait 0.1", "show \"UI - Settings\"");
					Assert.Contains("Button Music/Field = \"Music Off\"", shown);
					Assert.Contains("Button Sound/Field = \"Sound On\"", shown);
					Assert.True(GameObject.Find("Toggle Crop").GetComponent<UIToggle>().value);
					Assert.False(GameObject.Find("Toggle Boat").GetComponent<UIToggle>().value);
					Assert.Empty(TestGame.Exceptions);
				}
			}
			finally
			{
				first.Dispose();
			}
		}

		[Fact]
		public void FarmNameSaved()
		{
			TestGame first = TestGame.SavedAt(1);
			try
			{
				first.Run("click \"Button Settings\"", "wait 0.1", "type \"Input FarmName\" Greenacre", "click \"Button SaveName\"", "wait 1");
				// Escape with no dialog open asks to quit; yes saves before quitting.
				first.Run("key Escape", "click \"Button Yes\"", "wait 1");
				Assert.Equal("Greenacre", first.ServerState["gameUser"]["name"].ToString());
				first.Host.Dispose();

				using (TestGame second = TestGame.Restart(first))
				{
					Assert.Contains("Input FarmName/Label = \"Greenacre\"", second.Run("click \"Button Settings\"", "wait 0.1", "show \"UI - Settings\""));
					Assert.Empty(TestGame.Exceptions);
				}
			}
			finally
			{
				first.Dispose();
			}
		}

		[Fact]
		public void GoogleConnectAndDisconnect()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				string device = game.UserId;
				// Not signed in: the button signs in and the farm moves to the Google id.
				game.Run("click \"Button Settings\"", "click \"Button Google\"", "wait 2");
				Assert.Equal(Prime31.PlayGameServices.LocalUserId, game.UserId);
				Assert.Equal(1, PlayerPrefs.GetInt("gf_googleConnect_key"));
				// Signed in: it asks first, and yes signs out and moves the farm back to the device.
				string shown = game.Run("key Escape", "click \"Button Settings\"", "click \"Button Google\"", "show ConfirmationDialogPrefab(Clone)");
				Assert.Contains("Are you sure to disconnect", shown);
				game.Run("click \"Button Yes\"", "wait 2");
				Assert.False(Prime31.PlayGameServices.isSignedIn());
				Assert.Equal(device, game.UserId);
				Assert.Equal(0, PlayerPrefs.GetInt("gf_googleConnect_key"));
				Assert.Empty(TestGame.Exceptions);
			}
		}

		[Fact]
		public void FacebookConnectAndDisconnect()
		{
			using (TestGame game = TestGame.SavedAt(1))
			{
				string device = game.UserId;
				// The button hands on to the friends screen, whose connect signs in and moves the farm.
				game.Run("click \"Button Settings\"", "click \"Button Facebook\"", "wait 1", "click \"Button Connect\"", "wait 5");
				Assert.True(FacebookCombo.isSessionValid());
				Assert.Equal("fb-local-user", game.UserId);
				string shown = game.Run("click \"Button Settings\"", "click \"Button Facebook\"", "show ConfirmationDialogPrefab(Clone)");
				Assert.Contains("If you disconnect facebook", shown);
				game.Run("click \"Button Yes\"", "wait 2");
				Assert.False(FacebookCombo.isSessionValid());
				Assert.Equal(device, game.UserId);
				Assert.Empty(TestGame.Exceptions);
			}
		}
	}
}
