// Player stand-in (the Unity editor's prefabs under Resources/RSS and Resources/Newspaper): the
// roadside shop (RoadsidePrefab with its slot, diamond and friends cells), the item selection and
// item delete dialogs, the Facebook prompt, the farm name popup, and the newspaper. Unset serialized fields are filled by Kit.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// Registers factories, keyed by the paths that Resources.Load uses, that build the roadside
	/// shop, its slot, friends and diamond cells, the item selection and delete dialogs, a connect
	/// prompt, the farm name popup and the newspaper as object trees. Buttons are wired to view
	/// methods by name, and serialized fields are set by name through Set. The shop's factory loads
	/// its three cell prefabs with Resources.Load. Hold gives a button two ButtonMessage
	/// components: one sends the named method on press, the other sends OnRelease on release.
	/// </summary>
	public static class RSSPrefabs
	{
		public static void Register()
		{
			Prefab("RSS/RoadsidePrefab", () =>
			{
				GameObject root = Dialog("RoadsidePrefab");
				root.tag = "RSSPrefab";
				var view = root.AddComponent<RoadSideView>();
				Set(view, "closeAndScaleButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Set(view, "roadsideItemParent", Go("Slots", root, null, typeof(UIGrid)).transform);
				Set(view, "roadSideItemPrefab", Resources.Load("RSS/RoadSideItemCell"));
				Set(view, "roadSideAddFriendsCellPrefab", Resources.Load("RSS/RSSFriendsCell"));
				Set(view, "roadSideDiamodsCellPrefab", Resources.Load("RSS/RSSDiamondCell"));
				return root;
			});
			// A slot: AddItem names each copy by its index ("0", "1", ...), which OnClick reads.
			Prefab("RSS/RoadSideItemCell", () =>
			{
				GameObject root = Go("RoadSideItemCell", null, null, typeof(UISprite), typeof(BoxCollider), typeof(RoadSideItemView));
				var view = root.GetComponent<RoadSideItemView>();
				view.bg = root.GetComponent<UISprite>();
				view.saleView = Go("saleView", root);
				foreach (string f in new[] { "itemImage", "coinImage" }) Set(view, f, Go(f, view.saleView, null, typeof(UISprite)).GetComponent<UISprite>());
				foreach (string f in new[] { "itemPrice", "itemQuantity" }) Set(view, f, Go(f, view.saleView, null, typeof(UILabel)).GetComponent<UILabel>());
				view.soldView = Go("soldView", root);
				foreach (string f in new[] { "personNameForSold", "coinsEarnedForSold" }) Set(view, f, Go(f, view.soldView, null, typeof(UILabel)).GetComponent<UILabel>());
				return root;
			});
			Prefab("RSS/RSSFriendsCell", () =>
			{
				GameObject root = Go("RSSFriendsCell", null, null, typeof(UISprite), typeof(RSSFriendsSlot));
				Button("Button FriendCell", root, root.GetComponent<RSSFriendsSlot>(), "FriendCellOnClick");
				return root;
			});
			Prefab("RSS/RSSDiamondCell", () =>
			{
				GameObject root = Go("RSSDiamondCell", null, null, typeof(UISprite), typeof(RSSDiamondSlot));
				Button("Button DiamondCell", root, root.GetComponent<RSSDiamondSlot>(), "DiamondCellOnClick");
				return root;
			});
			Prefab("RSS/RSSItemSelectionPrefab", () =>
			{
				GameObject root = Dialog("RSSItemSelectionPrefab");
				var view = root.AddComponent<RSSItemSelectionView>();
				Set(view, "closebutton", root.GetComponentInChildren<CloseAndScaleButton>());
				Set(view, "errandBoyItemPrefab", Resources.Load("RSS/RSSSelectionItemCell"));
				GameObject sale = Button("Button PutOnSale", root, view, "PutOnSaleButtonClicked");
				Set(view, "buttonBg", sale.GetComponent<UISprite>());
				Set(view, "buttonCollider", sale.GetComponent<BoxCollider>());
				Hold("Button QuantityUp", root, view, "PressIncreaseQuantity");
				Hold("Button QuantityDown", root, view, "PressDecreaseQuantity");
				Hold("Button PriceUp", root, view, "PressIncreasePrice");
				Hold("Button PriceDown", root, view, "PressDecresePrice");
				Button("Button Feature", root, view, "FeatureButtonOnClick");
				Button("Button SpeedUp", root, view, "SpeedUpButtonOnClick");
				return root;
			});
			// An item of the barn to choose (the errand boy's item cell).
			Prefab("RSS/RSSSelectionItemCell", () => Go("RSSSelectionItemCell", null, null, typeof(UISprite), typeof(BoxCollider), typeof(ErrandBoyItem)));
			Prefab("RSS/RSSItemDeletePrefab", () =>
			{
				GameObject root = Dialog("RSSItemDeletePrefab");
				var view = root.AddComponent<RSSDeleteItemView>();
				Set(view, "closeandscaleButton", root.GetComponentInChildren<CloseAndScaleButton>());
				GameObject ad = Button("Button Advertisement", root, view, "AdvertisementButtonClick");
				Set(view, "advertisementButton", ad);
				Set(view, "buttonBg", ad.GetComponent<UISprite>());
				Set(view, "buttonCollider", ad.GetComponent<BoxCollider>());
				Button("Button Delete", root, view, "DeleteItemButtonClick");
				Button("Button Feature", root, view, "FeatureButtonOnClick");
				Button("Button SpeedUp", root, view, "SpeedUpButtonOnClick");
				return root;
			});
			Prefab(GFUtil.RSS_FACEBOOK_PREFAB, () =>
			{
				GameObject root = Dialog("RSSFacebookPrefab");
				var view = root.AddComponent<RSSFacebookView>();
				Set(view, "closeButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Button("Button Connect", root, view, "ConnectFacebookOnClick");
				Button("Button NotNow", root, view, "NotNowOnClick");
				Button("Button DonotAgain", root, view, "DonotAgainOnClick");
				return root;
			});
			// The farm's name, asked once when the shop or the newspaper first opens.
			Prefab(GFUtil.FARM_NAME_PREFAB, () =>
			{
				GameObject root = Dialog("FarmNamePrefab");
				var view = Go("Button SaveName", root, null, typeof(UISprite), typeof(BoxCollider), typeof(NamePrefabView)).GetComponent<NamePrefabView>();
				view.closeAndScaleButton = root.GetComponentInChildren<CloseAndScaleButton>();
				view.input = Go("Input Name", root, null, typeof(UIInput)).GetComponent<UIInput>();
				view.label = view.input.label = Go("Label Name", view.input.gameObject, null, typeof(UILabel)).GetComponent<UILabel>();
				return root;
			});
			Prefab(NewspaperController.NEWSPAPER_PREFAB, () =>
			{
				GameObject root = Dialog("NewspaperPrefab");
				var view = root.AddComponent<NewspaperView>();
				Set(view, "closeandscaleButton", root.GetComponentInChildren<CloseAndScaleButton>());
				Set(view, "nextButton", Button("Button Next", root, view, "NextButtonOnClick").GetComponent<UISprite>());
				Set(view, "previousButton", Button("Button Previous", root, view, "PreviousButtonOnClick").GetComponent<UISprite>());
				view.newspaperPanel = root.AddComponent<UIPanel>();
				string[] clicks = { "FirstItemOnClick", "SecondItemOnClick", "ThirdItemOnClick", "ForthItemOnClick" };
				var items = new NewspaperView.NewspaperItemView[4];
				for (int i = 0; i < 4; i++)
				{
					GameObject ad = Button("Ad" + (i + 1), root, view, clicks[i]);
					items[i] = new NewspaperView.NewspaperItemView
					{
						itemImage = Go("itemImage", ad, null, typeof(UISprite)).GetComponent<UISprite>(),
						friendImage = Go("friendImage", ad, null, typeof(UITexture)).GetComponent<UITexture>(),
						itemQuantity = Go("itemQuantity", ad, null, typeof(UILabel)).GetComponent<UILabel>(),
						itemPrice = Go("itemPrice", ad, null, typeof(UILabel)).GetComponent<UILabel>(),
						itemName = Go("itemName", ad, null, typeof(UILabel)).GetComponent<UILabel>(),
						friendName = Go("friendName", ad, null, typeof(UILabel)).GetComponent<UILabel>(),
						exclaiminationMark = Go("exclaiminationMark", ad, null, typeof(UISprite)).GetComponent<UISprite>(),
					};
				}
				Set(view, "items", items);
				return root;
			});
		}

		/// <summary>A held button: its press sends method to the view, its release OnRelease (two button messages).</summary>
		static void Hold(string name, GameObject root, RSSItemSelectionView view, string method)
		{
			GameObject button = Button(name, root, view, method);
			button.GetComponent<ButtonMessage>().trigger = ButtonMessage.Trigger.OnPress;
			var release = button.AddComponent<ButtonMessage>();
			release.target = view.gameObject;
			release.functionName = "OnRelease";
			release.trigger = ButtonMessage.Trigger.OnRelease;
		}
	}
}
