// Player stand-in (the Unity editor's debug objects): GameScreen's "MainContollers" with the in-game
// Console, its NGUI toggle button, the debug panel toggle and the watch dog; the debug panel prefab
// with the server buttons (save, load, synchronise, relogin); the scene ResetGameData.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class DebugTools
	{
		public static void Register()
		{
			Scene("ResetGameData", () => Go("ResetGameData", null, null, typeof(ResetGameData)));
			Prefab("Debug/DebugPanel", () =>
			{
				GameObject root = Go("DebugPanel", null, null, typeof(DebugPanel));
				Server("Button Save", root, typeof(RemotingServicesNs.SaveButton));
				Server("Button Load", root, typeof(DebugPanelNs.LoadButton));
				Server("Button Synchro", root, typeof(RemotingServicesNs.SynchroButton));
				Server("Button Relogin", root, typeof(DebugPanelNs.ForcedReloginButton));
				Server("Button ToggleDebug", root, typeof(RemotingServicesNs.ToggleDebugButton));
				return root;
			});
		}

		static void Server(string name, GameObject parent, System.Type button)
		{
			GameObject go = Go(name, parent, null, typeof(UISprite), typeof(BoxCollider), typeof(UIButton), button);
			Go("Label", go, null, typeof(UILabel)).GetComponent<UILabel>().text = name.Substring(7);
		}

		/// <summary>The debug objects of scene GameScreen (its builder calls this).</summary>
		public static void GameScreenObjects()
		{
			GameObject main = Go("MainContollers", null, null, typeof(Console), typeof(_SysNs._LOG_Window), typeof(ToggleDebugPanel), typeof(_SysNs.GlobalWatchDog));
			main.GetComponent<_SysNs.GlobalWatchDog>().IsWatchdogEnabled = true;
			main.GetComponent<ToggleDebugPanel>().DebugPanelPrefab = Resources.Load("Debug/DebugPanel") as GameObject;
			var toggle = Solid("Button Console", main, 760f, 440f, typeof(UISprite), typeof(ConsoleToggleNgui)).GetComponent<ConsoleToggleNgui>();
			// No menu holds the button here: its menu's closer is a bare one, kept off the back key's list (Escape with no dialog open asks to quit).
			(toggle.closeAndScale = Go("closeAndScale", toggle.gameObject, null, typeof(CloseAndScaleButton)).GetComponent<CloseAndScaleButton>()).canCloseFromEscape = false;
		}
	}
}
