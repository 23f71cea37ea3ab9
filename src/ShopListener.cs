/*
 * Controls the shop window's four tabs: plant, decoration, machine and tree. On open it restores
 * the last chosen tab and page from static fields that outlive the window, loads that tab's items
 * through the matching StoreManager component, and marks its button. Each tab handler clears the
 * current tab's items, swaps storeManager to the new component, loads page 1 and updates the
 * button sprites. Notification badges show how many items of each kind LevelUpManager lists as
 * unlocked, and they refresh whenever a tab is marked.
 */
using UnityEngine;

public class ShopListener : MonoBehaviour
{
	/// <summary>
	/// Static, so the last selected tab survives the window being destroyed and reopened; the tab
	/// handlers set at most one flag, and all false means plants.
	/// </summary>
	private static bool isLastSelectedDecorations = false;
	private static bool isLastSelectedTrees = false;
	private static bool isLastSelectedMachines = false;
	private enum Buttons
	{
		Plant,
		Decoration,
		Machine,
		Tree
	}
     private const string SELCTED_PLANT_BUTTON_SPRITE = "menu_PlantsOn";
     private const string UNSELCTED_PLANT_BUTTON_SPRITE = "menu_PlantsOff";
     private const string SELCTED_DECORATION_BUTTON_SPRITE = "menu_DecorOn";
     private const string UNSELCTED_DECORATION_BUTTON_SPRITE = "menu_DecorOff";
     private const string SELCTED_MACHINE_BUTTON_SPRITE = "menu_MachineOn";
     private const string UNSELCTED_MACHINE_BUTTON_SPRITE = "menu_MachineOff";
     private const string SELCTED_TREE_BUTTON_SPRITE = "menu_TreeOn";
     private const string UNSELCTED_TREE_BUTTON_SPRITE = "menu_TreeOff";

	/// <summary>
	/// Set in Awake to the most recently awakened listener.
	/// </summary>
	public static ShopListener instance;
	/// <summary>
	/// Page shown when the store reopens; every tab handler resets it to 1.
	/// </summary>
	public static int lastVisitedPageId=1;
	/// <summary>
	/// Component currently filling the shop; tab handlers clear its items before replacing it, so
	/// Awake must assign it first.
	/// </summary>
	private StoreManager storeManager;

	[SerializeField]
	private UISprite plantButtonSprite;

	[SerializeField]
	private UISprite decorationButtonSprite;

	[SerializeField]
	private UISprite machineButtonSprite;

	[SerializeField]
	private UISprite treeButtonSprite;

	[SerializeField]
	private GameObject cropNotification;

	[SerializeField]
	private GameObject decorationNotification;

	[SerializeField]
	private GameObject machineNotification;

	[SerializeField]
	private GameObject treeNotification;

	[SerializeField]
	private GameObject tutorialArrowAtStore;

	void Awake ()
	{
		instance = this;

		ShowNotification ();

		// At tutorial step 4, the store's own arrow replaces the tutorial controller's pointing
		// arrow.
		if (TutorialController.isTutorialActive && TutorialController.GetTutorialController ().GetCurrentState () == 4) {
			tutorialArrowAtStore.SetActive (true);
			TutorialController.GetTutorialController ().ShowPointingArrow (false);
		}

		// A remembered tab is restored at its saved page only when the store was not opened from a
		// tile, and each branch needs exactly one flag set.
		if (!GameController.TilePlacing.Store.isFromTile && isLastSelectedDecorations && !isLastSelectedMachines && !isLastSelectedTrees) {
			isLastSelectedDecorations = true;
			storeManager = GetComponent<DecorationManager> ();
			storeManager.GetShopItems (ShopListener.lastVisitedPageId);
			MarkButtonSelected (Buttons.Decoration);
		} else if (!GameController.TilePlacing.Store.isFromTile && !isLastSelectedDecorations && !isLastSelectedTrees && isLastSelectedMachines) {
			isLastSelectedMachines = true;
			storeManager = GetComponent<MachineManager> ();
			storeManager.GetShopItems (ShopListener.lastVisitedPageId);
			MarkButtonSelected (Buttons.Machine);
		} else if (!GameController.TilePlacing.Store.isFromTile && !isLastSelectedDecorations && isLastSelectedTrees && !isLastSelectedMachines) {
			isLastSelectedTrees = true;
			storeManager = GetComponent<TreeManager> ();
			storeManager.GetShopItems (ShopListener.lastVisitedPageId);
			MarkButtonSelected (Buttons.Tree);
		} else {
			//if current store visit is not for specifc shop and it is normal store visit ( such as presents/product/ or done above)
			if (isLastSelectedDecorations || isLastSelectedMachines || isLastSelectedTrees) {
				lastVisitedPageId = 1;
			}
			isLastSelectedDecorations = false;
			isLastSelectedMachines = false;
			isLastSelectedTrees = false;
			storeManager = GetComponent<PlantManager> ();
			storeManager.GetShopItems (ShopListener.lastVisitedPageId);
			MarkButtonSelected (Buttons.Plant);
		}
	}

	/// <summary>
	/// Shows each badge only when its unlocked list is non-empty, with the list count as its label,
	/// and hides it otherwise.
	/// </summary>
	private void ShowNotification ()
	{
		if (LevelUpManager.getInstance ().unlockedCrops.Count > 0) {
			ShowCropNotificationIcon ();
		} else {
			cropNotification.SetActive (false);
		}

		if (LevelUpManager.getInstance ().unlockedDecorations.Count > 0) {
			ShowDecorationNotificationIcon ();
		} else {
			decorationNotification.SetActive (false);
		}

		if (LevelUpManager.getInstance ().unlockedMachines.Count > 0) {
			ShowMachineNotificationIcon ();
		} else {
			machineNotification.SetActive (false);
		}

		if (LevelUpManager.getInstance ().unlockedTrees.Count > 0) {
			ShowTreeNotificationIcon ();
		} else {
			treeNotification.SetActive (false);
		}
	}

	private void ShowCropNotificationIcon ()
	{
		cropNotification.SetActive (true);
		cropNotification.GetComponentInChildren<UILabel> ().text = string.Empty + LevelUpManager.getInstance ().unlockedCrops.Count;
	}

	private void ShowDecorationNotificationIcon ()
	{
		decorationNotification.SetActive (true);
		decorationNotification.GetComponentInChildren<UILabel> ().text = string.Empty + LevelUpManager.getInstance ().unlockedDecorations.Count;
	}

	private void ShowMachineNotificationIcon ()
	{
		machineNotification.SetActive (true);
		machineNotification.GetComponentInChildren<UILabel> ().text = string.Empty + LevelUpManager.getInstance ().unlockedMachines.Count;
	}

	private void ShowTreeNotificationIcon ()
	{
		treeNotification.SetActive (true);
		treeNotification.GetComponentInChildren<UILabel> ().text = string.Empty + LevelUpManager.getInstance ().unlockedTrees.Count;
	}

	/// <summary>
	/// Every tab handler follows one order: reset the page, set the flags, clear the old items,
	/// switch component, load page 1, mark the button. Clearing must come before storeManager is
	/// reassigned, or the old manager is never asked to remove its items.
	/// </summary>
	private void PlantButtonSelected ()
	{
		ShopListener.lastVisitedPageId = 1;
		isLastSelectedDecorations = false;
		isLastSelectedMachines = false;
		isLastSelectedTrees = false;
		storeManager.RemoveAllShopItems ();
		storeManager = GetComponent<PlantManager> ();
		storeManager.GetShopItems (1);
		MarkButtonSelected (Buttons.Plant);
	}

	private void DecorationButtonSelected ()
	{
		ShopListener.lastVisitedPageId = 1;
		isLastSelectedDecorations = true;
		isLastSelectedMachines = false;
		isLastSelectedTrees = false;
		storeManager.RemoveAllShopItems ();
		storeManager = GetComponent<DecorationManager> ();
		storeManager.GetShopItems (1);
		MarkButtonSelected (Buttons.Decoration);
	}

	private void TreeButtonSelected ()
	{
		ShopListener.lastVisitedPageId = 1;
		isLastSelectedTrees = true;
		isLastSelectedDecorations = false;
		isLastSelectedMachines = false;
		storeManager.RemoveAllShopItems ();
		storeManager = GetComponent<TreeManager> ();
		storeManager.GetShopItems (1);
		MarkButtonSelected (Buttons.Tree);
	}

	private void MachineButtonSelected ()
	{
		ShopListener.lastVisitedPageId = 1;
		isLastSelectedDecorations = false;
		isLastSelectedTrees = false;
		isLastSelectedMachines = true;
		storeManager.RemoveAllShopItems ();
		storeManager = GetComponent<MachineManager> ();
		storeManager.GetShopItems (1);
		MarkButtonSelected (Buttons.Machine);
	}

	/// <summary>
	/// Returns whichever manager Awake or the last tab selection assigned.
	/// </summary>
	public StoreManager GetStoreManager ()
	{
		return storeManager;
	}

	/// <summary>
	/// Refreshes the badges, then gives the chosen tab its "On" sprite at depth 92 and the others
	/// "Off" at depth 50, so the selected tab draws above its neighbours.
	/// </summary>
	private void MarkButtonSelected (Buttons selectedButton)
	{
		ShowNotification ();

		switch (selectedButton) {

		case Buttons.Plant:
			plantButtonSprite.spriteName = SELCTED_PLANT_BUTTON_SPRITE;
			plantButtonSprite.depth = 92;
			decorationButtonSprite.spriteName = UNSELCTED_DECORATION_BUTTON_SPRITE;
			decorationButtonSprite.depth = 50;
			machineButtonSprite.spriteName = UNSELCTED_MACHINE_BUTTON_SPRITE;
			machineButtonSprite.depth = 50;
			treeButtonSprite.spriteName = UNSELCTED_TREE_BUTTON_SPRITE;
			treeButtonSprite.depth = 50;
			break;

		case Buttons.Tree:
			treeButtonSprite.spriteName = SELCTED_TREE_BUTTON_SPRITE;
			treeButtonSprite.depth = 92;
			plantButtonSprite.spriteName = UNSELCTED_PLANT_BUTTON_SPRITE;
			plantButtonSprite.depth = 50;
			decorationButtonSprite.spriteName = UNSELCTED_DECORATION_BUTTON_SPRITE;
			decorationButtonSprite.depth = 50;
			machineButtonSprite.spriteName = UNSELCTED_MACHINE_BUTTON_SPRITE;
			machineButtonSprite.depth = 50;
			break;

		case Buttons.Decoration:
			plantButtonSprite.spriteName = UNSELCTED_PLANT_BUTTON_SPRITE;
			plantButtonSprite.depth = 50;
			machineButtonSprite.spriteName = UNSELCTED_MACHINE_BUTTON_SPRITE;
			machineButtonSprite.depth = 50;
			treeButtonSprite.spriteName = UNSELCTED_TREE_BUTTON_SPRITE;
			treeButtonSprite.depth = 50;
			decorationButtonSprite.spriteName = SELCTED_DECORATION_BUTTON_SPRITE;
			decorationButtonSprite.depth = 92;
			break;

		case Buttons.Machine:
			plantButtonSprite.spriteName = UNSELCTED_PLANT_BUTTON_SPRITE;
			plantButtonSprite.depth = 50;
			decorationButtonSprite.spriteName = UNSELCTED_DECORATION_BUTTON_SPRITE;
			decorationButtonSprite.depth = 50;
			treeButtonSprite.spriteName = UNSELCTED_TREE_BUTTON_SPRITE;
			treeButtonSprite.depth = 50;
			machineButtonSprite.spriteName = SELCTED_MACHINE_BUTTON_SPRITE;
			machineButtonSprite.depth = 92;
			break;
		}
	}
}
