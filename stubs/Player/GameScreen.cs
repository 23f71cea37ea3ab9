// Player stand-in (the Unity editor's scene "GameScreen"): the farm, with the tiles, fields and
// machines that the data files name, and every controller, singleton and tagged object that
// DisplayGame.Populate and AfterGamePopulate reach. Unset serialized fields are filled by Kit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MainSceneComponents;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class GameScreen
	{
		/// <summary>The field the farm starts with (not in fields.xml, so never locked).</summary>
		public const string FirstField = "Tiles_1";

		/// <summary>Machine names (MachineIds) of the pre-placed machines, by their key in Machines.xml.</summary>
		static readonly Dictionary<string, string> machineNames = new Dictionary<string, string>
		{
			{ "oven", "Spacecake Oven" }, { "moonshine", "Moonshine Maker" },
		};

		public static void Register()
		{
			Scene("GameScreen", Build);
		}

		/// <summary>The world position of a field container (screen point = world point).</summary>
		public static Vector3 FieldPosition(int index) { return new Vector3(60f + 120f * (index % 5), 60f + 100f * (index / 5), 0f); }

		static void Build()
		{
			Go("Camera GameField", null, "MainCamera", typeof(Camera), typeof(EyeMovement), typeof(RaycastTestIA));
			MachineScenes.DialogsRoot(Go("DialogCamera", null, "DialogCamera", typeof(Camera), typeof(UICamera)));
			Go("AudioBox", null, null, typeof(AudioBox));
			Go("LoadingIndicator", null, "LoadingIndicator", typeof(LoadingIndicator));
			Hud();

			// The farm: fields of 3x3 tiles under TilesParent; fields.xml names the ones to unlock.
			GameObject farm = Go("Farm");
			GameObject tiles = Go("Tiles", farm);
			GameObject locks = Go("UnlockedFieldLoader", farm, null, typeof(UnlockedFieldLoader));
			var tutorialTiles = new List<TileController>();
			XElement fieldsXml = XElement.Parse(Text("fields").text);
			var fields = new List<XElement> { new XElement(FirstField, new XElement("type", "field")) };
			fields.AddRange(fieldsXml.Elements());
			for (int i = 0; i < fields.Count; i++)
			{
				string name = fields[i].Name.LocalName;
				bool grass = (string)fields[i].Element("type") == "grass";
				GameObject container = Go(name, tiles);
				container.transform.position = FieldPosition(i);
				if (!grass)
					for (int t = 1; t <= 9; t++)
					{
						GameObject tile = Solid("TileHolder_" + t, container, 20f * ((t - 1) % 3), 20f * ((t - 1) / 3), typeof(UISprite), typeof(Animation), typeof(TileController));
						tile.GetComponent<BoxCollider>().size = new Vector3(18f, 18f, 1f);
						if (name == FirstField) tutorialTiles.Add(tile.GetComponent<TileController>());
					}
				if (name == FirstField) continue;
				GameObject fieldLock = Solid("Lock " + name, locks, 0f, 0f, typeof(UISprite), typeof(FieldUnlockingController));
				fieldLock.transform.position = container.transform.position + new Vector3(20f, 20f, 0f);
				fieldLock.GetComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
				var unlocking = fieldLock.GetComponent<FieldUnlockingController>();
				unlocking.fieldContainerTarget = container;
				// isGrass marks the lock under the grass patch (the field GrassUnlockingController names); the other grass field is isGrassField.
				unlocking.isGrass = name == "Clear_Grass2";
				unlocking.isGrassField = grass && !unlocking.isGrass;
			}
			Go("GrassPatch", farm, null, typeof(UISprite), typeof(BoxCollider), typeof(GrassUnlockingController));
			BarnScenes.Barn(farm);
			// Where bought decorations, machines and trees may stand, with spots to drop them on.
			GameObject area = Solid("machinearea", farm, 400f, 450f);
			area.GetComponent<BoxCollider>().size = new Vector3(700f, 50f, 1f);
			for (int s = 1; s <= 4; s++) Go("Spot " + s, area).transform.localPosition = new Vector3(-360f + 120f * s, 0f, 0f);

			// The machines placed from the start (Machines.xml, the plane apart) and the ones bought in the store.
			GameObject placed = Go("AlreadyPlacedMachines", farm);
			int m = 0;
			foreach (XElement machine in XElement.Parse(Text("Machines").text).Elements())
			{
				string key = machine.Name.LocalName;
				if (key == "plane" || key == "upgradingNeeds") continue;
				GameObject go = Solid("Machine" + key, placed, 100f + 150f * m++, 320f, typeof(UISprite), typeof(ObjectDragController), typeof(MachineController));
				go.GetComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
				var controller = go.GetComponent<MachineController>();
				controller.spriteData = new MachineController.SpriteData { mainSpriteName = key, machineName = machineNames.TryGetValue(key, out string n) ? n : key };
				Set(controller, "defaultPositionAlreadyPlacedMachines", new Vector2(go.transform.localPosition.x, go.transform.localPosition.y));
			}
			Go("Machines", farm, null, typeof(StoreMachineController));
			Go("Decorations", farm, null, typeof(StoreDecorationController));
			Go("StoreTrees", farm, null, typeof(StoreTreeController));

			// The farm's buildings and characters.
			GameObject boat = Solid("Boat", farm, 700f, 100f, typeof(UISprite), typeof(BoatController));
			GameObject leaderboard = Go("leaderboardImage", boat, null, typeof(UITexture), typeof(BoxCollider));
			boat.GetComponent<BoatController>().leaderboardImage = leaderboard.GetComponent<UITexture>();
			GameObject plane = Solid("Plane", farm, 700f, 250f, typeof(UISprite), typeof(PlaneControllerNew));
			GameObject planeAnimation = Go("PlaneAnimation", farm, null, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(BoxCollider), typeof(PlaneAnimationNew));
			Set(planeAnimation.GetComponent<PlaneAnimationNew>(), "planeCollider", planeAnimation.GetComponent<BoxCollider>());
			BoatPrefabs.Dress(boat, planeAnimation);
			Solid("RSS", farm, 600f, 400f, typeof(UISprite), typeof(RSSController)).tag = "RSSController";
			Solid("Newspaper", farm, 650f, 450f, typeof(UISprite), typeof(NewspaperController));
			GameObject eventBoard = Solid("EventBoard", farm, 500f, 400f, typeof(UISprite), typeof(UIButton), typeof(EventManager));
			eventBoard.tag = "EventManager";
			Set(eventBoard.GetComponent<EventManager>(), "eventBoard", eventBoard.GetComponent<UISprite>());
			Set(eventBoard.AddComponent<ButtonMessage>(), "target", eventBoard);
			eventBoard.GetComponent<ButtonMessage>().functionName = "EventBoardClicked";
			Solid("OnGridMysteryBox", farm, 400f, 400f, typeof(OnGridMysteryBox));
			GiftPrefabs.Farm(farm);
			Solid("Button Wheel", farm, 200f, 400f, typeof(UISprite), typeof(ButtonOpenWheel));
			GameObject errandBoy = ErrandBoyPrefabs.Farm(farm);
			// The two roadside customers and the points they walk between (BabySitter finds them by name).
			GameObject customers = Go("Customers", farm);
			// The customer atlas: a walk cycle and an idle frame for each character.
			GameObject atlas = Go("CustomerAtlas", farm, null, typeof(UIAtlas));
			foreach (string character in GameController.GlobalCustomerData.spriteImages)
			{
				for (int f = 1; f <= 12; f++) atlas.GetComponent<UIAtlas>().spriteNames.Add("customer_" + character + "_mini_" + f.ToString("00"));
				atlas.GetComponent<UIAtlas>().spriteNames.Add("customer_" + character + "_mini_idle");
			}
			// The road: in from the left, the two stops, out to the right.
			string[] points = { "Position From", "Position StopA", "Position StopB", "Position To" };
			float[] roadX = { -50f, 160f, 240f, 850f };
			for (int i = 0; i < points.Length; i++) Go(points[i], customers).transform.localPosition = new Vector3(roadX[i], 460f, 0f);
			CustomerController customerA = Customer(customers, GameController.GlobalCustomerData.Customer.CustomerA, atlas.GetComponent<UIAtlas>());
			CustomerController customerB = Customer(customers, GameController.GlobalCustomerData.Customer.CustomerB, atlas.GetComponent<UIAtlas>());
			customerA.secondCustomer = customerB;
			customerB.secondCustomer = customerA;
			customerB.gameObject.SetActive(false);
			var tutorial = Go("TutorialController", farm, "TutorialController", typeof(TutorialController)).GetComponent<TutorialController>();
			Set(tutorial, "tileController", tutorialTiles.ToArray());
			// Locked during the tutorial: the other fields' tiles (the tutorial's own take the harvest and seed drags).
			Set(tutorial, "tilesCollider", tiles.GetComponentsInChildren<TileController>(true).Where(t => !tutorialTiles.Contains(t)).Select(t => t.GetComponent<BoxCollider>()).ToArray());
			GameObject description = Go("tutorialDescription", tutorial.gameObject);
			Set(tutorial, "tutorialDescription", description);
			Set(tutorial, "tutorialDescriptionText", Go("Label Description", description, null, typeof(UILabel)).GetComponent<UILabel>());
			Set(tutorial, "customerSprite", customerA.GetComponent<UISprite>());
			Go("FacebookEventsController", null, null, typeof(FacebookEventsController));
			AchievementScenes.Farm(farm, GameObject.Find("UI - HUD"));
			// Locked during the tutorial too: the menu buttons of the HUD.
			GameObject[] menus = new[] { "Button Store", "Button BuyDiamonds", "Button Settings", "Button Friends", "Button Leaderboard", "Button Star" }.Select(b => GameObject.Find("UI - HUD/" + b)).ToArray();
			Set(tutorial, "menusCollider", menus.Select(b => b.GetComponent<BoxCollider>()).ToArray());
			Go("FacebookInitManager", null, "FacebookSceneOpen", typeof(FacebookInitManager));

			Go("BackButtonListener", null, null, typeof(BackButtonListener));
			Go("ScriptPushNotification", null, null, typeof(ScriptPushNotification));
			DebugTools.GameScreenObjects();
			Go("AppLovinController", null, null, typeof(AppLovinController));

			// Last, so that the Start of every controller it calls has run before its own.
			GameObject loader = Go("GameLoader", null, "GameLoader", typeof(DisplayGame), typeof(FriendStateController), typeof(FriendTransitionController));
			Set(loader.GetComponent<DisplayGame>(), "TilesParent", tiles.transform);
			Set(loader.GetComponent<DisplayGame>(), "MachinesParent", placed.transform);
			Set(loader.GetComponent<FriendTransitionController>(), "TilesParent", tiles.transform);
			Set(loader.GetComponent<FriendTransitionController>(), "errandBoy", errandBoy.transform);
			Set(loader.GetComponent<FriendTransitionController>(), "customers", customers.transform);
			// Hidden on a friend's farm: the HUD's menu buttons and the gift box.
			Set(loader.GetComponent<FriendTransitionController>(), "menusButton", menus);
			Set(loader.GetComponent<FriendTransitionController>(), "giftBox", GameObject.Find("Farm/OnGridBox"));
			// Shown on a friend's farm: back home.
			GameObject home = Button("Button Home", loader, loader.GetComponent<FriendTransitionController>(), "LoadMyFarmButtonClicked");
			Set(loader.GetComponent<FriendTransitionController>(), "homeButton", home);
			home.SetActive(false);
			// The visited friend's name, level and picture, and the follow button.
			GameObject friend = Go("FriendDetails", loader);
			foreach (string f in new[] { "friendname", "friendlevel" }) Set(loader.GetComponent<FriendTransitionController>(), f, Go(f, friend, null, typeof(UILabel)).GetComponent<UILabel>());
			GameObject follow = Button("Button Follow", friend, loader.GetComponent<FriendTransitionController>(), "FollowFriendButtonClicked");
			Set(loader.GetComponent<FriendTransitionController>(), "followButton", follow.GetComponent<UISprite>());
			Set(loader.GetComponent<FriendTransitionController>(), "followLabel", Go("followLabel", follow, null, typeof(UILabel)).GetComponent<UILabel>());
			Set(loader.GetComponent<FriendTransitionController>(), "friendDetails", friend);
			friend.SetActive(false);
			// On a friend's farm the friend's plane stands in for one's own.
			GameObject friendPlane = Solid("FriendPlane", farm, 700f, 250f, typeof(UISprite), typeof(FriendPlaneClick));
			friendPlane.SetActive(false);
			Set(loader.GetComponent<FriendTransitionController>(), "friendPlane", friendPlane);
			Set(loader.GetComponent<FriendTransitionController>(), "myPlane", plane);
		}

		static CustomerController Customer(GameObject parent, GameController.GlobalCustomerData.Customer which, UIAtlas atlas)
		{
			string name = which == GameController.GlobalCustomerData.Customer.CustomerA ? "Sprite CustomerA" : "Sprite CustomerB";
			GameObject go = Solid(name, parent, 0f, 0f, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(Animation), typeof(CustomerController), typeof(CustomerMovement), typeof(CustomerAnimation));
			go.GetComponent<BoxCollider>().size = new Vector3(40f, 60f, 1f);
			var controller = go.GetComponent<CustomerController>();
			controller.customer = which;
			go.GetComponent<CustomerMovement>().customerController = controller;
			go.GetComponent<CustomerAnimation>().sprite = go.GetComponent<UISprite>();
			go.GetComponent<CustomerAnimation>().spriteAnimation = go.GetComponent<UISpriteAnimationWithFinish>();
			Set(go.GetComponent<CustomerAnimation>(), "walkAtlas", atlas);
			Set(go.GetComponent<CustomerAnimation>(), "idleAtlas", atlas);
			CustomerScenes.Walks(go, name.Substring(name.Length - 1), parent);
			return controller;
		}

		/// <summary>The interface over the farm: coins, diamonds, level, experience, and the on-screen message templates.</summary>
		static void Hud()
		{
			GameObject hud = Go("UI - HUD");
			Go("Label Cash", hud, null, typeof(UILabel), typeof(CashLabel));
			Go("Label Diamonds", hud, null, typeof(UILabel), typeof(DiamondsLabel));
			Go("Label Level", hud, null, typeof(UILabel), typeof(InterfaceDataLabel)).GetComponent<InterfaceDataLabel>().display = StashItemIds.ItemId.level;
			Go("Label Experience", hud, null, typeof(UILabel), typeof(ExperienceLabel));
			Go("Progress Bar", hud, null, typeof(UISlider), typeof(InterfaceProgBar));
			Solid("Button Store", hud, 760f, 40f, typeof(UISprite), typeof(ButtonOpenStore), typeof(StoreNotificationController));
			Solid("Button BuyDiamonds", hud, 700f, 40f, typeof(UISprite), typeof(OpenPurchasementScreenButton));
			PurchaseScenes.Banner(hud);
			Go("Label OnScreenMessage", hud, null, typeof(UILabel), typeof(OnScreenMessageController));
			Go("Sprite OnScreenIcon", hud, null, typeof(UISprite), typeof(OnScreenIconController));
			Go("Label OnScreenIconText", hud, null, typeof(UILabel), typeof(OnScreenIconController));
			Go("Achievement_doneicon", hud, null, typeof(UISprite));
			Go("Sprite Dragable", hud, null, typeof(UISprite));
			Go("AxeHarvest", hud, null, typeof(UISprite), typeof(BoxCollider), typeof(HarvestButtonHandler));
			Go("DeductionAnimation", hud, null, typeof(DeductionAnimation));
			Solid("Button Settings", hud, 760f, 440f, typeof(UISprite), typeof(ButtonLoadLevelAdditive)).GetComponent<ButtonLoadLevelAdditive>().sceneName = "Settings";
			Solid("SkipContainer", hud, 760f, 500f, typeof(UISprite), typeof(SkipContainerController));
			Go("Label DoubleTap", hud, null, typeof(UILabel), typeof(OnScreenMessageController));
			// The icons over a long-pressed farm object: flip it, put it back in the store.
			foreach (GameObject icon in new[] { Go("FlipIcon", hud, null, typeof(UISprite), typeof(BoxCollider), typeof(FlipController)), Go("StoreIcon", hud, null, typeof(UISprite), typeof(BoxCollider), typeof(MoveToStore)) })
			{
				icon.GetComponent<UISprite>().enabled = false;
				icon.GetComponent<BoxCollider>().enabled = false;
			}
			TreeMenu.Build(hud);
			Solid("Button Friends", hud, 700f, 40f, typeof(UISprite), typeof(MenuFriendButton));
			Solid("Button Leaderboard", hud, 640f, 40f, typeof(UISprite), typeof(ShowLeaderboardButton));
		}
	}
}
