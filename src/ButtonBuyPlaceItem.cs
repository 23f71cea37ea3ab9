/*
 * Sets up one crop or tile entry in the item store and starts placing it when the player drags it.
 * Start locks the entry when the player's level is below level; otherwise it shows the price, the
 * stash count of the harvest item and a "new" marker from LevelUpManager. The first drag copies
 * the entry's growth, harvest and price data into GameController.TilePlacing.Current, shows the
 * draggable sprite and closes the store.
 */
using System;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Buy Store Item")]
public class ButtonBuyPlaceItem : MonoBehaviour
{
    [Serializable]
    public class ObjectLinks
    {
        public UILocalize nameLabel;
        public UILocalize discLabel;
        public UISprite itemSprite;
    }

    /// <summary>
    /// A single unlock level; unlike decorations, there is no per-level copy limit.
    /// </summary>
    public int level;
    private bool locked = true;
    public string spriteName = "decoration_empty";
    public string iconSpriteName = string.Empty;
    public string storeName = "Sand";
    public int cashCost;
    public int diamondCost;
    public int expOnPlace;
    public int expOnHarvest;
    public string harvestItemName;
    public int harvestItemVal;
    public GameObject inventoryAmountObj;
    public UILabel inventoryAmountLabel;
    public int HoursToComplete;
    public int MinutesToComplete;
    public int numberOfSprites;
    public ButtonBuyPlaceItem.ObjectLinks objectLinks;
    public UISprite coinIcon;
    public UISprite diamondIcon;
    public UISprite newSprite;
    private bool performanceCheckWhileDragging;

    /// <summary>
    /// Unlocked whenever the player's level is at least level, so level 0 is always unlocked.
    /// </summary>
    private void Start()
    {
        if (GameStateManager.Instance().User.Level >= level)
        {
            locked = false;
        }
        else
        {
            locked = true;
        }
        if (locked)
        {
            // Locked entries hide the harvest count and show only the unlock level, with a grayed
            // frame and a faded sprite.
            inventoryAmountObj.SetActive(false);
            objectLinks.discLabel.key = Localization.Get("Level") + ": " + level.ToString();
            objectLinks.nameLabel.key = storeName;
            BabySitter.FindChild(base.gameObject, "Frame").GetComponent<UISprite>().color = Color.gray;
            BabySitter.FindChild(base.gameObject, "Sprite Item").GetComponent<UISprite>().alpha = 0.5f;
            coinIcon.enabled = false;
            diamondIcon.enabled = false;
        }
        else
        {
            objectLinks.discLabel.key = string.Empty;
            if (cashCost > 0)
            {
                UILocalize discLabel = objectLinks.discLabel;
                discLabel.key = discLabel.key + " " + cashCost + "\n";
                Invoke("ShowCoin", 0.05f);
            }
            if (diamondCost > 0)
            {
                UILocalize discLabel = objectLinks.discLabel;
                discLabel.key += " " + diamondCost;
                Invoke("ShowDiamond", 0.05f);
            }
            objectLinks.nameLabel.key = storeName;
            // Shows how many of the harvest item the stash holds, not how many tiles are placed.
            inventoryAmountLabel.text = StashManager.getInstance().getItemCount(harvestItemName) + string.Empty;
            IsNewAvailableOnLevelUp();
        }
        // The store sprite is the base name with the sprite count appended, so "corn" with 4
        // sprites uses "corn_4".
        objectLinks.itemSprite.spriteName = spriteName + "_" + numberOfSprites.ToString();
    }

    private void IsNewAvailableOnLevelUp()
    {
        if (LevelUpManager.getInstance().unlockedCrops != null)
        {
            if (LevelUpManager.getInstance().isCropExists(harvestItemName))
            {
                newSprite.enabled = true;
            }
        }
    }

    /// <summary>
    /// Grid touch input is turned off while the button is held and turned back on when it is
    /// released.
    /// </summary>
    private void OnPress(bool val)
    {
        if (val)
        {
            GameController.GridMovement.DisableTouches();
            return;
        }
        GameController.GridMovement.EnableTouches();
    }

    private void OnDrag()
    {
        if (!performanceCheckWhileDragging)
        {
            // Only the first drag per instance hands data to TilePlacing, since this flag is never
            // reset here.
            performanceCheckWhileDragging = true;
            if (!locked)
            {
                if (!GameController.TilePlacing.Current.dragging)
                {
                    Debug.Log(string.Concat(new object[]
                    {
                        "<b>BUTTON BUY PLACE ITEM</b>: Started placing: ",
                        spriteName,
                        " - For ",
                        cashCost,
                        "$ and ",
                        diamondCost,
                        " Dia.\n"
                    }));
                }
                GameController.TilePlacing.Current.dragging = true;
                GameController.TilePlacing.Current.spriteName = spriteName;
                GameController.TilePlacing.Current.iconSpriteName = iconSpriteName;
                GameController.TilePlacing.Current.cashCost = cashCost;
                GameController.TilePlacing.Current.diamondCost = diamondCost;
                GameController.TilePlacing.Current.expOnPlace = expOnPlace;
                GameController.TilePlacing.Current.expOnHarvest = expOnHarvest;
                GameController.TilePlacing.Current.harvestItemName = harvestItemName;
                GameController.TilePlacing.Current.harvestItemVal = harvestItemVal;
                GameController.TilePlacing.Current.HoursToComplete = HoursToComplete;
                GameController.TilePlacing.Current.MinutesToComplete = MinutesToComplete;
                GameController.TilePlacing.Current.numberOfSprites = numberOfSprites;
                // Unlike the decoration button, this enables the draggable sprite on every handled
                // drag, with no per-instance guard.
                GameController.SetDraggableSprite(true);
                GameObject.Find("UI - Item Store").GetComponent<StoreController>().CloseStore();
            }
        }
    }

    /// <summary>
    /// Positions the coin icon at minus half of the label's x plus width plus 10, and hides the
    /// diamond icon; ShowDiamond does the reverse.
    /// </summary>
    private void ShowCoin()
    {
        coinIcon.enabled = true;
        diamondIcon.enabled = false;
        UILabel priceLabel = objectLinks.discLabel.transform.GetComponent<UILabel>();
        float labelRight = objectLinks.discLabel.transform.localPosition.x + priceLabel.width + 10f;
        coinIcon.transform.localPosition = new Vector3(-(labelRight / 2f), coinIcon.transform.localPosition.y, 1f);
    }

    private void ShowDiamond()
    {
        diamondIcon.enabled = true;
        coinIcon.enabled = false;
        UILabel priceLabel = objectLinks.discLabel.transform.GetComponent<UILabel>();
        float labelRight = objectLinks.discLabel.transform.localPosition.x + priceLabel.width + 10f;
        diamondIcon.transform.localPosition = new Vector3(-(labelRight / 2f), diamondIcon.transform.localPosition.y, 1f);
    }
}
