// Player stand-in (the Unity player): starts the game in this process the way the player does,
// runs frames on the simulated clock and takes the typed commands. Program and the tests share it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace Player
{
	public sealed class Host : IDisposable
	{
		/// <summary>Game time of one frame, in seconds.</summary>
		public const float FrameStep = 0.1f;

		public readonly string Folder;
		/// <summary>The server stand-in started for this run (null when a setting points the game elsewhere).</summary>
		public readonly GameServer.Server Server;
		public TextWriter Out = System.Console.Out;
		public TextWriter Err = System.Console.Error;

		/// <summary>
		/// Starts the game with its data in folder: the server stand-in (data in folder/server, on the
		/// simulated clock) unless serverUrl is given, then scene SplashScreen. With boot set it runs
		/// frames until GameScreen is populated (at most bootSeconds of game time).
		/// </summary>
		public static Host Start(string folder, string serverUrl = null, bool boot = true, float bootSeconds = 180f)
		{
			return new Host(folder, serverUrl, boot, bootSeconds);
		}

		Host(string folder, string serverUrl, bool boot, float bootSeconds)
		{
			Folder = Path.GetFullPath(folder);
			Directory.CreateDirectory(Folder);
			Engine.Reset();
			Engine.PersistentDataPath = Folder;
			ResetStatics(typeof(GameController).Assembly);
			// The sign-in stand-in's session and event handlers start anew too (its settings stay).
			FacebookCombo.logout();
			foreach (FieldInfo f in typeof(FacebookManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
			if (serverUrl == null)
			{
				Server = GameServer.Server.Start(Path.Combine(Folder, "server"), () => Time.realtimeSinceStartup);
				serverUrl = Server.Url;
			}
			ServerConstants.GAME_SERVER_URL = serverUrl;
			ServerConstants.SOCIAL_SERVER_TIME_URL = serverUrl + "server_time";
			Engine.Scenes.Clear();
			Engine.Prefabs.Clear();
			Builders.Register();
			Application.LoadLevel("SplashScreen");
			if (boot) RunUntil(() => GameReady, bootSeconds);
			else Frame();
		}

		/// <summary>True once GameScreen is loaded and DisplayGame has populated the farm.</summary>
		public bool GameReady
		{
			get
			{
				return GameObject.FindWithTag("GameLoader") != null && GameController.GetGameDataController().IsGameLoaded;
			}
		}

		/// <summary>Runs one frame (the engine prints the errors and exceptions it records to stderr).</summary>
		public void Frame()
		{
			Engine.Step(FrameStep);
		}

		/// <summary>Runs frames for the given game time (at least one frame).</summary>
		public void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 0.001));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Runs frames until done() holds or maxSeconds of game time have passed; returns done().</summary>
		public bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (float t = 0f; t < maxSeconds && !done(); t += FrameStep) Frame();
			return done();
		}

		/// <summary>Runs one command line (click, drag, type, key, gui, wait, show, quit); false after quit.</summary>
		public bool Run(string line)
		{
			bool more = Commands.Run(this, line);
			// Application.Quit: OnApplicationQuit and the end, as Unity's player does.
			if (more && Engine.QuitRequested) Quit();
			return more && !Engine.QuitRequested;
		}

		/// <summary>Sends OnApplicationQuit to every object and runs a frame so that what it posts is sent.</summary>
		public void Quit()
		{
			foreach (GameObject go in Engine.AllObjects.ToList()) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			Frame();
		}

		public void Dispose()
		{
			Server?.Dispose();
		}

		/// <summary>
		/// Puts the game's static fields back to their first values (default, then the static
		/// initializer again), so that a second start in the same process begins as a new process.
		/// </summary>
		static void ResetStatics(Assembly asm)
		{
			var types = new List<Type>();
			foreach (Type t in asm.GetTypes())
			{
				if (!t.ContainsGenericParameters) types.Add(t);
				for (Type b = t.BaseType; b != null; b = b.BaseType)
					if (b.IsConstructedGenericType && b.Assembly == asm && !b.ContainsGenericParameters) types.Add(b);
			}
			foreach (Type t in types.Distinct())
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				// ConstructorInfo.Invoke does not run a type initializer twice; a call from IL does.
				var again = new DynamicMethod("Reinit" + t.Name, null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = again.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				try { again.Invoke(null, null); }
				catch (TargetInvocationException e) { System.Console.Error.WriteLine("reset " + t.Name + ": " + e.InnerException?.Message); }
			}
		}
	}
}
