// Player stand-in (the Unity editor's scene "GameScreen", its part for trees): the menu shown over
// a clicked tree: the sickle dragged over ripe trees (TreeHarvestMenuHandler), and the help and
// remove buttons of a dead tree.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class TreeMenu
	{
		public static void Build(GameObject hud)
		{
			GameObject menu = Go("TreeHarvestMenu", hud);
			GameObject sickle = Go("TreeHarvest", menu, null, typeof(UISprite), typeof(BoxCollider), typeof(TreeHarvestMenuHandler));
			var handler = sickle.GetComponent<TreeHarvestMenuHandler>();
			Set(handler, "harvMenu", menu);
			Set(handler, "harvestObject", sickle);
			Set(handler, "helpObject", Button("Button TreeHelp", menu, handler, "HelpButtonOnClick"));
			Set(handler, "removeObject", Button("Button TreeRemove", menu, handler, "RemoveButtonOnClick"));
			handler.transform.parent.Find("Button TreeHelp").gameObject.SetActive(false);
			handler.transform.parent.Find("Button TreeRemove").gameObject.SetActive(false);
			sickle.GetComponent<UISprite>().enabled = false;
			sickle.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
