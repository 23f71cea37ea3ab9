// Stand-in for the AppLovin ads plug-in: no ad is ever available; the calls are recorded only.
using System.Collections.Generic;

public static class AppLovin
{
	public static readonly List<string> Calls = new List<string>();

	public static void InitializeSdk()
	{
		Calls.Add("InitializeSdk");
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		Calls.Add("SetUnityAdListener " + gameObjectName);
	}

	public static void ShowInterstitial()
	{
		Calls.Add("ShowInterstitial");
	}

	public static void LoadRewardedInterstitial()
	{
		Calls.Add("LoadRewardedInterstitial");
	}

	public static void ShowRewardedInterstitial()
	{
		Calls.Add("ShowRewardedInterstitial");
	}

	public static void ShowAd(int x, int y)
	{
		Calls.Add("ShowAd");
	}

	public static void HideAd()
	{
		Calls.Add("HideAd");
	}
}
