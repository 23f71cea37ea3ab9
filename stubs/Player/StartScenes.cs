// Player stand-in (the Unity editor's scenes): the start-up scenes SplashScreen and IntroMovie,
// each the plainest object tree that their components look up.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class StartScenes
	{
		public static void Register()
		{
			Scene("SplashScreen", SplashScreen);
			Scene("IntroMovie", IntroMovie);
		}

		static void SplashScreen()
		{
			GameObject ui = Go("UI - SplashScreen", null, null, typeof(_SystemSingletonSetter), typeof(LoadXMLsAtGameStartOnce), typeof(LoadOffersAtGameStart));
			GameObject splash = Go("SplashScreen", ui, null, typeof(SplashScreenController), typeof(UIPlaySound));
			splash.GetComponent<SplashScreenController>().background = Go("background", splash, null, typeof(UISprite));
			// The camera that the game's dialogs (the retry popup among them) are parented under.
			Go("DialogCamera", null, "DialogCamera", typeof(Camera), typeof(UICamera));
			// Kept across loads (DontDestroyOnLoad in their own code): the loading screen and the game state loader.
			GameObject loading = Go("LoadingGameStart", null, "LoadingGameStart", typeof(LoadGameScene));
			// This scene's own loader (not one of an earlier start that GFUtil.RestartGame destroys).
			loading.GetComponent<LoadGameScene>().loadGameState = Go("GAMESTATE", null, "GAMESTATE", typeof(LoadGameState), typeof(GanjaFarmerIAB), typeof(LoadInappProductData), typeof(OutOfPluginsABListener)).GetComponent<LoadGameState>();
		}

		static void IntroMovie()
		{
			// CutSceneAnimation's scene containers and sprites are filled in as children named after its fields.
			GameObject ui = Go("UI - IntroMovie", null, null, typeof(CutSceneAnimation));
			Go("Eyes_intro", ui, null, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(Eyes_intro));
		}
	}
}
