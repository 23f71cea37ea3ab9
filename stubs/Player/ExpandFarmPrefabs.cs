// Player stand-in (the Unity editor's prefab Prefabs/ExpandFarmPrefab): the expand-the-farm dialog
// that GFUtil.ShowFieldUnlockingPrefab opens for a grass patch, with a coins row and a deeds row.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class ExpandFarmPrefabs
	{
		public static void Register()
		{
			Prefab(GFUtil.EXPAND_FARM_PREFAB, () =>
			{
				GameObject root = Dialog("ExpandFarmPrefab");
				var view = root.AddComponent<ExpandFarmView>();
				Set(view, "closeAndScaleButton", root.GetComponentInChildren<CloseAndScaleButton>());
				// The tick answers only once both rows are covered (ExpandFarmView.Update enables its collider).
				GameObject tick = Button("Button Tick", root, view, "TickButtonOnClick");
				tick.GetComponent<BoxCollider>().enabled = false;
				Set(view, "tickMark", tick.GetComponent<UISprite>());
				Set(view, "coinItem", Row("Coins", root, GameController.ExpandFarmItem.coins));
				Set(view, "shovelItem", Row("Deeds", root, GameController.ExpandFarmItem.deeds));
				return root;
			});
		}

		static ExpandFarmItemView Row(string name, GameObject root, GameController.ExpandFarmItem type)
		{
			var row = Go(name, root).AddComponent<ExpandFarmItemView>();
			Set(row, "itemType", type);
			Set(row, "amount", Go("Label Amount", row.gameObject, null, typeof(UILabel)).GetComponent<UILabel>());
			Set(row, "buyButton", Button("Button Buy", row.gameObject, row, "CompleteForDiamondsButtonOnClick"));
			Set(row, "diamondsAmount", Go("Label Diamonds", row.gameObject.transform.Find("Button Buy").gameObject, null, typeof(UILabel)).GetComponent<UILabel>());
			Set(row, "tickMark", Go("Sprite Tick", row.gameObject, null, typeof(UISprite)));
			row.transform.Find("Sprite Tick").gameObject.SetActive(false);
			return row;
		}
	}
}
