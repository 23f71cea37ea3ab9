// Player stand-in (the Unity editor's scene "ItemStore" and the prefabs that the store places):
// the store panel with its four tabs (ShopListener over PlantManager, DecorationManager,
// MachineManager, TreeManager), the page buttons and an item template per tab; the atlases and
// the decoration, machine and tree prefabs that the bought items are made from.
using System;
using System.Reflection;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class StoreScenes
	{
		public static void Register()
		{
			Scene("ItemStore", ItemStore);
			foreach (string atlas in new[] { "decorationAtlas", "Machine_Atlas", "TreeAtlas", "AnimatedDecorations", "Tiles_Atlas" })
				Prefab("Atlases/" + atlas, () => Go(atlas, null, null, typeof(UIAtlas)));
			// What a bought item becomes on the farm: a sprite with a collider, dragged and flipped in place.
			Prefab("Prefabs/decorationPrefab", () => Placed("decorationPrefab", typeof(DecorationController)));
			Prefab("Prefabs/machinePrefab", () => Placed("machinePrefab", typeof(MachineController)));
			Prefab("Prefabs/treePrefab", () => Placed("treePrefab", typeof(TreeController)));
			// StoreTreeController loads saved trees as "TreePrefab": Unity's Resources paths ignore case.
			Prefab("Prefabs/TreePrefab", () => Placed("treePrefab", typeof(TreeController)));
		}

		static void ItemStore()
		{
			GameObject root = Go("UI - Item Store");
			GameObject container = Go("Store Container", root);
			Set(root.AddComponent<StoreController>(), "storeContainer", container);
			// The tab managers first, so that ShopListener.Awake finds them.
			var plants = root.AddComponent<PlantManager>();
			plants.shopItems = Text("ShopItems");
			plants.emptyStoreContainer = Item(container, typeof(ButtonBuyPlaceItem));
			var decorations = root.AddComponent<DecorationManager>();
			decorations.decorationItems = Text("DecorationItems");
			decorations.emptyDecorationContainer = Item(container, typeof(ButtonBuyPlaceDecorationItem));
			var machines = root.AddComponent<MachineManager>();
			machines.machineItems = Text("MachineItems");
			machines.emptyMachineContainer = Item(container, typeof(ButtonBuyPlaceMachineItem));
			var trees = root.AddComponent<TreeManager>();
			trees.shopItems = Text("TreeItems");
			trees.emptyStoreContainer = Item(container, typeof(ButtonBuyPlaceTreeItem));

			// ShopListener wakes as it is added: its tab sprites and badges are made before it.
			var fields = new System.Collections.Generic.Dictionary<string, object>();
			foreach (string tab in new[] { "Plant", "Decoration", "Machine", "Tree" })
			{
				GameObject button = Go("Button " + tab + "s", container, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonMessage));
				fields[tab.ToLower() + "ButtonSprite"] = button.GetComponent<UISprite>();
				GameObject badge = Go("Notification", button, null, typeof(UISprite));
				Go("Label", badge, null, typeof(UILabel));
				fields[(tab == "Plant" ? "crop" : tab.ToLower()) + "Notification"] = badge;
			}
			fields["tutorialArrowAtStore"] = Go("TutorialArrow", container, null, typeof(UISprite));
			root.SetActive(false);
			var listener = root.AddComponent<ShopListener>();
			foreach (var f in fields) Set(listener, f.Key, f.Value);
			foreach (string tab in new[] { "Plant", "Decoration", "Machine", "Tree" })
			{
				var message = container.transform.Find("Button " + tab + "s").GetComponent<ButtonMessage>();
				message.target = root;
				message.functionName = tab + "ButtonSelected";
			}
			Go("Button Next", container, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonSwitchStorePage)).GetComponent<ButtonSwitchStorePage>().next = true;
			Go("Button Prev", container, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonSwitchStorePage)).GetComponent<ButtonSwitchStorePage>().prev = true;
			Button("Button Close", container, root.GetComponent<StoreController>(), "CloseStoreFromButton");
			root.SetActive(true);
		}

		static GameObject Placed(string name, Type controller)
		{
			GameObject go = Go(name, null, null, typeof(UISprite), typeof(BoxCollider), typeof(ObjectDragController), controller);
			go.GetComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
			if (controller == typeof(DecorationController)) ((DecorationController)go.GetComponent(controller)).sprite = go.GetComponent<UISprite>();
			if (controller == typeof(MachineController))
			{
				((MachineController)go.GetComponent(controller)).IsAlreadyPlaced = false;
				go.GetComponent<ObjectDragController>().isMachine = true;
			}
			return go;
		}

		/// <summary>A store item template: the buy component, its frame, picture, labels and icons.</summary>
		static GameObject Item(GameObject container, Type buy)
		{
			GameObject item = Solid("Store Item", container, 0f, -1000f, typeof(UISprite), buy, typeof(StoreItemName));
			Component c = item.GetComponent(buy);
			Go("Frame", item, null, typeof(UISprite));
			FieldInfo linksField = buy.GetField("objectLinks");
			object links = Activator.CreateInstance(linksField.FieldType);
			foreach (FieldInfo f in linksField.FieldType.GetFields())
			{
				string name = f.Name == "itemSprite" ? "Sprite Item" : f.Name;
				GameObject child = Go(name, item, null, f.FieldType == typeof(UISprite) ? typeof(UISprite) : typeof(UILabel));
				f.SetValue(links, f.FieldType == typeof(UILocalize) ? child.AddComponent<UILocalize>() : (object)child.GetComponent(f.FieldType));
			}
			linksField.SetValue(c, links);
			return item;
		}
	}

	/// <summary>
	/// The store's item cells are copies of one template and share its name; as a person tells them
	/// apart by their picture, each copy takes the name "Store NAME" (NAME: its item's store name).
	/// </summary>
	public class StoreItemName : MonoBehaviour
	{
		void Start()
		{
			if (!name.EndsWith("(Clone)")) return;
			foreach (Component c in GetComponents<MonoBehaviour>())
			{
				FieldInfo f = c.GetType().GetField("storeName") ?? c.GetType().GetField("Name");
				if (f != null && f.FieldType == typeof(string) && c != this) { name = "Store " + f.GetValue(c); return; }
			}
		}
	}
}
