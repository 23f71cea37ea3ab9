// Player stand-in (the Unity editor's prefab ErrandBoy/ErrandBoyTutorialPrefab): the errand boy's
// first-use explanation with its close button and the button that hires him for a try.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class TutorialPrefabs
	{
		public static void Register()
		{
			Prefab("ErrandBoy/ErrandBoyTutorialPrefab", () =>
			{
				GameObject root = Dialog("ErrandBoyTutorialPrefab");
				var view = root.AddComponent<ErrandBoyTutorialView>();
				Set(view, "closeButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Button("Button GiveMeTry", root, view, "GiveMeTryButtonClicked");
				return root;
			});
		}
	}
}
