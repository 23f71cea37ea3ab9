// Player stand-in (the Unity editor's scenes HarvestingTutorial, SeedingTutorial and MachineTutorial):
// the tagged tutorial overlays that TutorialController and MachineController load additively, each
// with its animation's sprites and the close button (TutorialCloseAndScale) that advances the tutorial.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class TutorialScenes
	{
		public static void Register()
		{
			Scene("HarvestingTutorial", () => Overlay("HarvestingTutorial", typeof(HarvestingTutorialAnimation), "tile_plant_weed_5"));
			Scene("SeedingTutorial", () => Overlay("SeedingTutorial", typeof(SeedingTutorialAnimation), "tile_akker_empty_1"));
			Scene("MachineTutorial", MachineTutorial);
		}

		/// <summary>A root tagged NameScene with the animation, its close button hidden (scale 0) until the animation shows it.</summary>
		static GameObject Root(string name, System.Type animation, out Component anim)
		{
			GameObject root = Go(name, null, name + "Scene", animation);
			anim = root.GetComponent(animation);
			GameObject close = Go("Button Close", root, null, typeof(UISprite), typeof(BoxCollider), typeof(TutorialCloseAndScale));
			close.transform.localScale = Vector3.zero;
			Set(close.GetComponent<TutorialCloseAndScale>(), "scaleTarget", root);
			Set(close.GetComponent<TutorialCloseAndScale>(), "destroyTarget", root);
			Set(anim, "closeButton", close);
			return root;
		}

		/// <summary>The harvesting and seeding overlays: nine field tiles, and the hand and axe (or seed) moving together.</summary>
		static void Overlay(string name, System.Type animation, string tileSprite)
		{
			GameObject root = Root(name, animation, out Component anim);
			var tiles = new UISprite[9];
			for (int i = 0; i < 9; i++)
			{
				tiles[i] = Go("Tile_" + (i + 1), root, null, typeof(UISprite)).GetComponent<UISprite>();
				tiles[i].spriteName = tileSprite;
			}
			Set(anim, "tiles", tiles);
			GameObject moving = Go("movingObjects", root);
			Set(anim, "movingObjects", moving);
			Set(anim, "hand", Go("hand", moving, null, typeof(UISprite)));
			GameObject axe = Go("axe", moving, null, typeof(UISprite));
			axe.SetActive(false);
			Set(anim, "axe", axe);
		}

		/// <summary>The machine overlay: the ingredient popup, its place button and three slots, shown in turn by the animation.</summary>
		static void MachineTutorial()
		{
			GameObject root = Root("MachineTutorial", typeof(MachineTutorialAnimation), out Component anim);
			GameObject popup = Go("ingrediantPopup", root, null, typeof(UISprite));
			Set(anim, "ingrediantPopup", popup);
			GameObject place = Go("placeButton", popup, null, typeof(UISprite));
			Set(anim, "placeButton", place);
			var slots = new GameObject[3];
			for (int i = 0; i < 3; i++) slots[i] = Go("Slot_" + (i + 1), popup, null, typeof(UISprite));
			Set(anim, "slots", slots);
			foreach (GameObject go in slots) go.SetActive(false);
			place.SetActive(false);
			popup.SetActive(false);
		}
	}
}
