// Player stand-in (the Unity editor's scenes and prefabs): the table of scene and prefab builders.
// Each group of scenes lives in its own file with a Register method; add new groups here.
namespace Player
{
	public static class Builders
	{
		public static void Register()
		{
			StartScenes.Register();
			GameScreen.Register();
			StartPrefabs.Register();
		}
	}
}
