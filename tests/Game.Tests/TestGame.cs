// Shared start-up for the game tests: the game in this process as the player starts it (server
// stand-in on 127.0.0.1, scene SplashScreen, frames until GameScreen is loaded and populated, a
// temporary data folder), driven by the player's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using Xunit;

// The game's engine and static state are shared by every test in this assembly.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>All game tests share one engine and the game's static state, so they never run in parallel.</summary>
	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection { }

	public sealed class TestGame : IDisposable
	{
		public readonly Host Host;
		public readonly string Folder;
		readonly bool ownFolder;
		readonly StringWriter output = new StringWriter();

		TestGame(string folder, bool own, string serverUrl = null)
		{
			Folder = folder;
			ownFolder = own;
			Host = Host.Start(folder, serverUrl);
			Host.Out = output;
			Assert.True(Host.GameReady, "GameScreen was not loaded and populated; errors: " + string.Join("\n", Engine.Errors));
		}

		/// <summary>Starts the game in a new temporary data folder (deleted on Dispose).</summary>
		public static TestGame Start()
		{
			string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			return new TestGame(folder, true);
		}

		/// <summary>
		/// A user saved at a level (with the experience goal of ExpForLevel.xml) and extra coins through the game's
		/// own autosave and quit, then started again: past the tutorial by then. The folder is deleted on Dispose.
		/// With server set, a new user on the server stand-in of that run.
		/// </summary>
		public static TestGame SavedAt(int level, int extraCash = 0, TestGame server = null)
		{
			TestGame first = server == null ? Start() : OnServerOf(server);
			first.User.Level = level;
			first.User.GoalXp = LevelForExpManager.GetExp(level);
			if (extraCash != 0) GameController.AddData("cash", extraCash);
			first.Run("wait 16", "quit");
			first.Host.Dispose();
			return new TestGame(first.Folder, true, server?.Host.Server.Url);
		}

		/// <summary>Starts the game again in the folder of an earlier run (which keeps the folder).</summary>
		public static TestGame Restart(TestGame earlier)
		{
			return new TestGame(earlier.Folder, false);
		}

		/// <summary>Starts the game as another user (a new folder, or an earlier run's) on the server stand-in of a run whose Host is kept.</summary>
		public static TestGame OnServerOf(TestGame server, TestGame earlier = null)
		{
			string folder = earlier?.Folder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			return new TestGame(folder, earlier == null, server.Host.Server.Url);
		}

		/// <summary>Runs player commands and returns what they printed (show).</summary>
		public string Run(params string[] commands)
		{
			output.GetStringBuilder().Clear();
			foreach (string c in commands) Host.Run(c);
			return output.ToString();
		}

		public UserModel User { get { return GameStateManager.Instance().User; } }

		public string UserId { get { return PlayerPrefs.GetString("UdidOrFBid"); } }

		/// <summary>The game state that the server stand-in keeps for this user.</summary>
		public JsonObject ServerState
		{
			get
			{
				string file = Path.Combine(Folder, "server", "users", UserId + ".json");
				return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : null;
			}
		}

		/// <summary>The exceptions that game code threw during frames (Debug.LogError lines excluded).</summary>
		public static List<string> Exceptions
		{
			get { return Engine.Errors.Where(e => System.Text.RegularExpressions.Regex.IsMatch(e, @"^[\w.`]+Exception: ")).ToList(); }
		}

		public void Dispose()
		{
			Host.Dispose();
			if (ownFolder)
			{
				try { Directory.Delete(Folder, true); } catch (IOException) { }
			}
		}
	}
}
