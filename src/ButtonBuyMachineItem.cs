/*
 * Drives one recipe button in the machine screen. Start reads the recipe for itemToMake from
 * MachineInputManager.machineInputDic, takes its unlock level and builds coloured ingredient lines
 * from stash counts. A first tap opens the shared ingredients popup and arms the button for about
 * 100 frames. A second tap in that window places the recipe into the first free slot of the target
 * machine. When stock is short, the pending item and slot are kept in static fields while a
 * diamonds dialog is open, and its callback finishes the placement by deducting what is held.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Buy Machine Item")]
public class ButtonBuyMachineItem : MonoBehaviour
{
    public GameController.Inventory.ItemList itemToMake;
    /// <summary>
    /// Any Inspector value is overwritten in Start by the recipe's level, or 0 when the recipe is
    /// not found.
    /// </summary>
    public int atLevel;
    public bool isMorethenThreeItems;
    private MachineScreenController machineScreenController;
    public IngredientsScreen ingredientsScreen;
    public string ingredientdisplayNameA;
    public string ingredientdisplayNameB;
    public string ingredientdisplayNameC;
    private UILabel labelPlace;
    private UISprite placeBtn;
    /// <summary>
    /// True while the "place" label and button are visible; a tap while true places the item
    /// instead of reopening the popup.
    /// </summary>
    private bool label = true;
    /// <summary>
    /// Counts down once per frame in Update; OnClick sets it to 100, so the place option stays
    /// visible for about 100 frames.
    /// </summary>
    private int labelHideTimer;
    private int levelGlobal;
    private string ingredientASprite = string.Empty;
    private string ingredientBSprite = string.Empty;
    private string ingredientCSprite = string.Empty;

    private void Start()
    {
        machineScreenController = GameObject.Find("UI - Machine").GetComponent<MachineScreenController>();
        ingredientsScreen = GameObject.Find("IngredientsPopup").GetComponent<IngredientsScreen>();
        // Only direct children of this button are searched; Update uses both found components
        // every frame without a null check.
        foreach (Transform item in transform)
        {
            if (item.gameObject.name == "PlaceLabel")
            {
                labelPlace = item.gameObject.GetComponent<UILabel>();
            }
            if (item.gameObject.name == "PlaceButton")
            {
                placeBtn = item.gameObject.GetComponent<UISprite>();
            }
        }
        // Must run before the next line, because it sets levelGlobal, which atLevel then copies.
        IngrediantsDisplayNamesNew();
        atLevel = levelGlobal;
        if (GameStateManager.Instance().User.Level < atLevel)
        {
            BabySitter.FindChild(base.gameObject, "Sprite").GetComponent<UISprite>().alpha = 0.5f;
            BabySitter.FindChild(base.gameObject, "Sprite").GetComponent<UISprite>().color = Color.gray;
            GameObject go = BabySitter.FindChild(base.gameObject, "ItemChoice");
            UISprite itemChoiceSprite = go.GetComponent<UISprite>();
            itemChoiceSprite.alpha = 0.5f;
            BabySitter.FindChild(base.gameObject, "ItemChoice").GetComponent<UISprite>().color = Color.gray;
            // Locked recipes replace the first two ingredient lines with unlock text, which the
            // popup later shows in place of the ingredients.
            ingredientdisplayNameA = "[000000]Unlock at";
            ingredientdisplayNameB = "[000000]Level " + levelGlobal;
        }
    }

    /// <summary>
    /// Builds a popup line for each of the first three recipe ingredients; any further ingredients
    /// are ignored. Each line has the form have/need plus a name, with the held count in red when
    /// short and black otherwise. For example, holding 2 of a required 5 gives "[ff0000]2[000000]/5
    /// " followed by the presentable name. It also refreshes levelGlobal from the recipe.
    /// </summary>
    private void IngrediantsDisplayNamesNew()
    {
        // Recipe keys are the lower-cased enum names, so the enum value must match the dictionary
        // key once lower-cased.
        string itemName = itemToMake.ToString().ToLower();
        if (itemName != null && itemName.Length > 1)
        {
            MachineInputModel machineInput = null;
            MachineInputManager.machineInputDic.TryGetValue(itemName, out machineInput);
            if (machineInput != null)
            {
                levelGlobal = machineInput.level;
                int i = 1;
                foreach (MachineInputItemModel item in machineInput.items)
                {
                    int itemInputAmount = item.itemAmount;
                    int itemStashAmount = StashManager.getInstance().getItemCount(item.itemName);

                    if (i == 1)
                    {
                        ingredientASprite = GFUtil.GetIconName(item.itemName);
                        ingredientdisplayNameA = ((itemStashAmount >= itemInputAmount) ? "[000000]" : "[ff0000]") + itemStashAmount + "[000000]/";
                        ingredientdisplayNameA += itemInputAmount + " " + GFUtil.GetPresentableName(item.itemName);
                    }
                    else if (i == 2)
                    {
                        ingredientBSprite = GFUtil.GetIconName(item.itemName);
                        ingredientdisplayNameB = ((itemStashAmount >= itemInputAmount) ? "[000000]" : "[ff0000]") + itemStashAmount + "[000000]/";
                        ingredientdisplayNameB += itemInputAmount + " " + GFUtil.GetPresentableName(item.itemName);
                    }
                    else if (i == 3)
                    {
                        ingredientCSprite = GFUtil.GetIconName(item.itemName);
                        ingredientdisplayNameC = ((itemStashAmount >= itemInputAmount) ? "[000000]" : "[ff0000]") + itemStashAmount + "[000000]/";
                        ingredientdisplayNameC += itemInputAmount + " " + GFUtil.GetPresentableName(item.itemName);
                    }
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Visibility is reapplied every frame from the label flag, and locked recipes hide the place
    /// option no matter what the flag says.
    /// </summary>
    private void Update()
    {
        if (label)
        {
            labelPlace.alpha = 1f;
            placeBtn.alpha = 1f;
        }
        else
        {
            labelPlace.alpha = 0f;
            placeBtn.alpha = 0f;
        }
        // The timer starts at 0, so the first frame hides the label, and the label stays hidden
        // until a tap re-arms it.
        labelHideTimer--;
        if (labelHideTimer < 1)
        {
            label = false;
        }
        if (GameStateManager.Instance().User.Level < atLevel)
        {
            labelPlace.alpha = 0f;
            placeBtn.alpha = 0f;
        }
    }

    private void OnClick()
    {
        // A first tap fills the popup and arms the place option. A tap while it is armed places
        // the item, but only when the player's level meets atLevel.
        if (!label)
        {
            label = true;
            // Capitalises only the first character of the enum name, so "oil" becomes "Oil".
            ingredientsScreen.itemName = itemToMake.ToString()[0].ToString().ToUpper() + itemToMake.ToString().Substring(1);
            ingredientsScreen.ingredientA = ingredientdisplayNameA;
            ingredientsScreen.ingredientB = ingredientdisplayNameB;
            ingredientsScreen.ingredientASprite = ingredientASprite;
            ingredientsScreen.ingredientBSprite = ingredientBSprite;
            ingredientsScreen.isThreeIngredientItem = false;
            // For the five recipes named in isThreeItemsMachine, a third ingredient line and icon
            // are passed to the popup.
            if (isThreeItemsMachine())
            {
                ingredientsScreen.isThreeIngredientItem = true;
                ingredientsScreen.ingredientC = ingredientdisplayNameC;
                ingredientsScreen.ingredientCSprite = ingredientCSprite;
            }
            bool isUnlocked = GameStateManager.Instance().User.Level >= atLevel;
            string totalTime = GetTotalTime();
            ingredientsScreen.Display(base.gameObject, isUnlocked, isMorethenThreeItems, totalTime);
            // Arms the place option for the next 100 frames; after that a tap only reopens the
            // popup.
            labelHideTimer = 100;
        }
        else if (GameStateManager.Instance().User.Level >= atLevel)
        {
            PlaceItem();
            // Rebuilds the ingredient lines so the stash counts reflect what placement just
            // deducted.
            IngrediantsDisplayNamesNew();
        }
    }

    /// <summary>
    /// Returns the time text for the slot the item would go into, or an empty string when no recipe
    /// is found. The recipe time is multiplied by the slot index plus one. It reads GetCurrentSlot,
    /// which gives -1 when every slot is full; the multiplier then becomes 0.
    /// </summary>
    private string GetTotalTime()
    {
        string result = string.Empty;
        string itemName = itemToMake.ToString().ToLower();

        MachineInputModel machineInput = null;
        MachineInputManager.machineInputDic.TryGetValue(itemName, out machineInput);
        if (machineInput != null)
        {
            int hours = machineInput.hours;
            int minutes = machineInput.minutes;
            int currentSlot = GetCurrentSlot();

            // Example: a recipe of 1 hour 30 minutes into slot 1 gives 1*60*2 + 30*2 = 180.
            int seconds = hours * 60 * (currentSlot + 1) + (minutes * (currentSlot + 1));
            result = MathUtil.ShowProperTimeFormatForMachines(seconds);
        }

        return result;
    }

    private bool isThreeItemsMachine()
    {
        return itemToMake.ToString().ToLower().Trim().Equals("oil") ||
            itemToMake.ToString().ToLower().Trim().Equals("pie") ||
            itemToMake.ToString().ToLower().Trim().Equals("brownie") ||
            itemToMake.ToString().ToLower().Trim().Equals("pizza") ||
            itemToMake.ToString().ToLower().Trim().Equals("hat");
    }

    /// <summary>
    /// A drag shows the popup with only the first two ingredient lines, no time text and the
    /// more-than-three flag false. It arms the place option the same way as a tap.
    /// </summary>
    private void OnDrag()
    {
        if (!label)
        {
            label = true;
            ingredientsScreen.ingredientA = ingredientdisplayNameA;
            ingredientsScreen.ingredientB = ingredientdisplayNameB;
            bool isUnlocked = GameStateManager.Instance().User.Level >= atLevel;
            ingredientsScreen.Display(base.gameObject, isUnlocked, false, string.Empty);
            labelHideTimer = 100;
        }
    }

    /// <summary>
    /// Checks every ingredient before any is deducted. On the first shortfall it saves the item
    /// name and slot in the static fields, opens the diamonds dialog and returns without touching
    /// the stash. Only when all are in stock does it deduct each input amount and start the slot.
    /// </summary>
    private void PlaceItemNew(string itemname, int currentSlot)
    {
        if (itemname != null && itemname.Length > 1)
        {
            MachineInputModel machineInput = null;
            MachineInputManager.machineInputDic.TryGetValue(itemname, out machineInput);
            if (machineInput != null)
            {
                levelGlobal = machineInput.level;

                foreach (MachineInputItemModel item in machineInput.items)
                {
                    int inputAmount = item.itemAmount;
                    int itemCount = StashManager.getInstance().getItemCount(item.itemName);
                    if (itemCount >= inputAmount)
                    {
                        continue;
                    }

                    itemNameForCompleteDiamonds = itemname;
                    currentSlotForCompleteDiamonds = currentSlot;
                    ShowCompleteDiamondsPopup(machineInput);
                    return;
                }

                // The second pass runs only after the first pass found every ingredient
                // sufficient, so no partial deduction happens on this path.
                foreach (MachineInputItemModel item in machineInput.items)
                {
                    int inputAmount = item.itemAmount;
                    GameController.AddData(item.itemName, -inputAmount);
                }

                SetSlots(currentSlot, itemname, GFUtil.GetIconName(itemname), machineInput.output, machineInput.hours, machineInput.minutes);
            }
        }
    }

    /// <summary>
    /// Completes a placement paid for with diamonds. Each ingredient is reduced by its full input
    /// amount when enough is held, otherwise by everything held. For example, needing 5 while
    /// holding 3 deducts 3. The slot is then started like a normal placement.
    /// </summary>
    private void PlaceItemForDiamonds(string itemname, int currentSlot)
    {
        if (itemname != null && itemname.Length > 1)
        {
            MachineInputModel machineInput = null;
            MachineInputManager.machineInputDic.TryGetValue(itemname, out machineInput);
            if (machineInput != null)
            {
                foreach (MachineInputItemModel item in machineInput.items)
                {
                    int inputAmount = item.itemAmount;
                    int itemCount = StashManager.getInstance().getItemCount(item.itemName);
                    if (itemCount >= inputAmount)
                    {
                        GameController.AddData(item.itemName, -inputAmount);
                        continue;
                    }
                    GameController.AddData(item.itemName, -itemCount);
                }
                SetSlots(currentSlot, itemname, GFUtil.GetIconName(itemname), machineInput.output, machineInput.hours, machineInput.minutes);
            }
        }
    }
    
    /// <summary>
    /// Static, so the pending item and slot are shared by every instance of this button. This lets
    /// the dialog callback complete a placement begun by any of them.
    /// </summary>
    private static string itemNameForCompleteDiamonds = string.Empty;
    private static int currentSlotForCompleteDiamonds = -1;

    /// <summary>
    /// Adds up the diamond cost of each ingredient's shortfall and records the missing quantity as
    /// a string keyed by item name. For example, needing 5 while holding 2 adds the cost of 3 and
    /// stores "3". The callback is set before the dialog opens, so the diamonds button runs
    /// SpeedUpMissingItems.
    /// </summary>
    private void ShowCompleteDiamondsPopup(MachineInputModel machineInput)
    {
        int costInDiamonds = 0;
        Hashtable purchaseHash = new Hashtable();

        foreach(MachineInputItemModel item in machineInput.items)
        {
            int inputAmount = item.itemAmount;
            int itemCount = StashManager.getInstance().getItemCount(item.itemName);

            // The item-type table is indexed with the ingredient name; the cast expects a string
            // or null in that entry.
            string itemType = (string)LevelUpManager.getInstance().hashtableForItemType[item.itemName];
            if (inputAmount > itemCount)
            {
                int missingCount = inputAmount - itemCount;
                costInDiamonds += DiamondsManager.GetDiamondsForSpeedUp(item.itemName, missingCount, itemType);
                string quantityString = string.Empty + missingCount;
                purchaseHash.Add(item.itemName, quantityString);
            }
        }

        GameController.CompleteForDiamonds.cost = costInDiamonds;
        CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = SpeedUpMissingItems;
        GameController.OpenMachineMissingItemsDialog(purchaseHash);
    }

    /// <summary>
    /// Finishes the pending placement, then resets the pending values to empty and -1 so that a
    /// later callback has nothing left to place.
    /// </summary>
    private void SpeedUpMissingItems()
    {
        PlaceItemForDiamonds(itemNameForCompleteDiamonds, currentSlotForCompleteDiamonds);
        itemNameForCompleteDiamonds = string.Empty;
        currentSlotForCompleteDiamonds = -1;
    }

    /// <summary>
    /// Returns the index of the first slot with an empty item name, or -1 when all checked slots
    /// are taken. The number of slots checked is the machine's current rank plus 2, so rank 1
    /// checks slots 0 to 2. Each full slot leaves -1 in result until an empty one breaks out of the
    /// loop.
    /// </summary>
    private int GetCurrentSlot()
    {
        int result = 0;
        for (int i = 0; i < machineScreenController.targetMachineController.spriteData.currentRank + 2; i++)
        {
            result = i;
            if (machineScreenController.targetMachineController.GetMachineModel().Slots[i].itemName == string.Empty)
            {
                break;
            }
            result = -1;
        }
        return result;
    }

    private void PlaceItem()
    {
        string a = itemToMake.ToString().ToLower();
        int currentSlot = GetCurrentSlot();
        // A -1 slot means every slot is busy; the player gets a message and nothing is deducted.
        if (currentSlot > -1)
        {
            PlaceItemNew(a, currentSlot);
            AudioBox.PlayAudio("tap");
            return;
        }
        GameController.PopupMessage(Localization.Get("No free slots!"), Localization.Get("NFSMessage"), Localization.Get("Okay"));
    }

    /// <summary>
    /// Writes the slot into three structures: the machine model's slot gets the name and times,
    /// machineSlots gets the icon, and machine.Slots gets the icon and output amount. The save at
    /// the end persists the change.
    /// </summary>
    private void SetSlots(int currentSlotIndex, string name, string iconName, int output, int hours, int minutes)
    {
        AudioBox.PlayAudio("MachineWorking");
        machineScreenController.targetMachineController.GetMachineModel().Slots[currentSlotIndex].itemName = name;
        machineScreenController.targetMachineController.machineSlots[currentSlotIndex].iconName = iconName;
        machineScreenController.targetMachineController.machine.Slots[currentSlotIndex].iconName = iconName;
        machineScreenController.targetMachineController.machine.Slots[currentSlotIndex].itemAmount = output;
        // Time is scaled by slot index plus one, so a 1-hour recipe in slot 2 completes 3 hours
        // after the current server time.
        machineScreenController.targetMachineController.GetMachineModel().Slots[currentSlotIndex].timeComplete = GFUtil.GetServerTime().AddHours(hours * (currentSlotIndex + 1)).AddMinutes(minutes * (currentSlotIndex + 1)).Ticks;
        // Same duration in seconds: 1 hour in slot 2 gives server seconds + 3600*3 = +10800.
        machineScreenController.targetMachineController.GetMachineModel().Slots[currentSlotIndex].timeTocomplete = GFUtil.getServerTimeInSeconds() + hours * 3600 * (currentSlotIndex + 1) + minutes * (currentSlotIndex + 1) * 60;
        SaveMachine();
    }

    private void SaveMachine()
    {
        machineScreenController.targetMachineController.SaveMachineData();
    }
}
