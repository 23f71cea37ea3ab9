// Player stand-in (the Unity editor's prefab Plane/PlaneOrdersPrefab): the six order notes named
// "0".."5", the selected note's items, the deliver and discard buttons and the discard timer with
// its diamonds button. GameScreen's plane flight parts are made in BoatPrefabs.Dress.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class PlanePrefabs
	{
		public static void Register()
		{
			Prefab("Plane/PlaneOrdersPrefab", () =>
			{
				GameObject root = Go("PlaneOrdersPrefab");
				var view = root.AddComponent<PlaneOrderView>();
				var closer = Go("Closer", root, null, typeof(CloseAndScaleButton)).GetComponent<CloseAndScaleButton>();
				closer.scaleTarget = closer.destroyTarget = root;
				Set(view, "closeAndScaleButton", closer);
				Button("Button Close", root, view, "CloseButtonOnClick");

				GameObject notes = Go("Notes", root);
				var noteViews = new PlaneOrderView.NoteView[6];
				for (int i = 0; i < 6; i++)
				{
					GameObject note = Sender(i.ToString(), notes, view, "OnNoteSelection");
					GameObject content = Go("Content", note);
					noteViews[i] = new PlaneOrderView.NoteView
					{
						note = note, earnedCoins = Label("earnedCoins", content), earnedExp = Label("earnedExp", content),
						tickMark = Sprite("tickMark", content), timerSprite = Sprite("timerSprite", note),
					};
					noteViews[i].tickMark.enabled = noteViews[i].timerSprite.enabled = false;
				}
				Set(view, "notesVeiw", noteViews);

				GameObject items = Go("Items", root);
				Set(view, "itemsGameobject", items);
				var itemViews = new PlaneOrderView.ItemView[6];
				for (int i = 0; i < 6; i++)
				{
					GameObject item = Sender(i.ToString(), items, view, "OnItemPress");
					itemViews[i] = new PlaneOrderView.ItemView { item = item, quantity = Label("quantity", item), itemImage = item.GetComponent<UISprite>(), tickMark = Sprite("tickMark", item) };
				}
				Set(view, "itemsView", itemViews);
				Set(view, "planeButton", Button("Button Plane", root, view, "PlaneButtonOnClick"));
				Set(view, "discardButton", Button("Button Discard", root, view, "DiscardButtonOnClick"));
				GameObject timer = Go("Timer", root);
				Set(view, "timerGameobject", timer);
				Set(view, "discardTimer", Label("discardTimer", timer));
				Button("Button Diamonds", timer, view, "DiamondsButtonOnClick");
				GameObject description = Go("Description", root);
				Set(view, "descriptionGameobject", description);
				Set(view, "itemDescriptionLabel", Label("itemDescriptionLabel", description));
				description.SetActive(false);
				return root;
			});
		}

		static UILabel Label(string name, GameObject parent) { return Go(name, parent, null, typeof(UILabel)).GetComponent<UILabel>(); }

		static UISprite Sprite(string name, GameObject parent) { return Go(name, parent, null, typeof(UISprite)).GetComponent<UISprite>(); }
	}
}
