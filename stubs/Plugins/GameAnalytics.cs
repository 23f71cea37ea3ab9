// Stand-in for the GameAnalytics plug-in pieces the game touches (system tracker, debug GUI,
// example high score): values are kept and calls recorded; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GA_SystemTracker : MonoBehaviour
{
	public static GA_SystemTracker GA_SYSTEMTRACKER;
	public bool GuiEnabled;

	void Awake()
	{
		GA_SYSTEMTRACKER = this;
	}
}

public class GA_Gui : MonoBehaviour
{
	public bool GuiEnabled;
}

public static class GA_ExampleHighScore
{
	public static readonly List<string> Calls = new List<string>();

	public static void AddScore(int score, string name, Vector3 position)
	{
		Calls.Add("AddScore " + score + " " + name);
	}

	public static void GameOver(Vector3 position)
	{
		Calls.Add("GameOver");
	}
}
