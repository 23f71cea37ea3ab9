// Player stand-in (the Unity player): the console program that starts the game and reads the typed
// commands from standard input, one a line.
// Settings: --data DIR or PLAYER_DATA (the data folder; default ./PlayerData), --server URL or
// PLAYER_SERVER (use that game server instead of starting the stand-in), --user-id ID and
// --user-name NAME or PLAYER_USER_ID / PLAYER_USER_NAME (the local user that a Facebook or Play
// Games login signs in), --verbose or PLAYER_VERBOSE=1 (Debug.Log lines to stderr), --no-boot (do
// not run until GameScreen is up).
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("PLAYER_DATA");
			string server = Environment.GetEnvironmentVariable("PLAYER_SERVER");
			string userId = Environment.GetEnvironmentVariable("PLAYER_USER_ID");
			string userName = Environment.GetEnvironmentVariable("PLAYER_USER_NAME");
			bool boot = true;
			Engine.Verbose = Environment.GetEnvironmentVariable("PLAYER_VERBOSE") == "1";
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
				case "--data": data = args[++i]; break;
				case "--server": server = args[++i]; break;
				case "--user-id": userId = args[++i]; break;
				case "--user-name": userName = args[++i]; break;
				case "--verbose": Engine.Verbose = true; break;
				case "--no-boot": boot = false; break;
				default:
					System.Console.Error.WriteLine("usage: Player [--data DIR] [--server URL] [--user-id ID] [--user-name NAME] [--verbose] [--no-boot]");
					return 2;
				}
			}
			if (!string.IsNullOrEmpty(userId)) Facebook.LocalUserId = Prime31.PlayGameServices.LocalUserId = Engine.SocialUserId = userId;
			if (!string.IsNullOrEmpty(userName)) Facebook.LocalUserName = Engine.SocialUserName = userName;
			if (string.IsNullOrEmpty(data)) data = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
			using (Host host = Host.Start(data, string.IsNullOrEmpty(server) ? null : server, boot))
			{
				System.Console.WriteLine("scene " + Application.loadedLevelName + ", data in " + host.Folder + (host.Server != null ? ", server " + host.Server.Url : ""));
				string line;
				while ((line = System.Console.ReadLine()) != null)
				{
					if (!host.Run(line)) return 0;
				}
				host.Quit();
			}
			return 0;
		}
	}
}
