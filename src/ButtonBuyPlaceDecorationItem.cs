/*
 * Sets up one decoration entry in the item store and starts placing it when the player drags it.
 * Start works out how many copies the player's level allows, from the dash-separated level and
 * amount strings. It counts the copies already placed and held in inventory from the server's
 * decorations list. From these it either shows a locked card with the next unlock level, or a card
 * with stored count or price and icon. The first drag copies the entry's data into
 * DecorationPlacing.Current and closes the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Buy Store Item")]
public class ButtonBuyPlaceDecorationItem : MonoBehaviour
{
    [Serializable]
    public class ObjectLinks
    {
        public UILocalize nameLabel;
        public UILocalize discLabel;
        public UISprite itemSprite;
        public UILabel amountLabel;
    }

    /// <summary>
    /// Either a single level or dash-separated levels such as "5-10-20", paired by position with
    /// the parts of amount.
    /// </summary>
    public string level = "0";
    private bool locked = true;
    public string amount = "0";
    /// <summary>
    /// Set on the first drag and never reset in this class, so each instance hands its data to the
    /// placer only once.
    /// </summary>
    private bool performanceCheckWhileDragging;
    public string spriteName = "decoration_empty";
    public string iconSpriteName = string.Empty;
    public int expOnPlace;
    public string storeName = "Sand";
    public int cashCost;
    public int diamondCost;
    public bool isAnimated;
    public int numberOfSprites;
    public bool isDraggableSpriteSet;
    public ButtonBuyPlaceDecorationItem.ObjectLinks objectLinks;
    public UISprite coinIcon;
    public UISprite diamondIcon;
    public UISprite newSprite;
    /// <summary>
    /// True when a stored copy exists; the placer is told to take that copy instead of charging the
    /// price.
    /// </summary>
    private bool isInInventory;

    private void Start()
    {
        int availableCountToCurrentLevel = GetAvailableCountToCurrentLevel();
        int placedAmount = GetPlacedAmount(storeName);
        // Locked covers both a level that is too low and the case where every allowed copy is
        // already placed.
        if (availableCountToCurrentLevel - placedAmount > 0)
        {
            locked = false;
        }
        else
        {
            locked = true;
        }

        if (locked)
        {
            // The next unlock level comes from GetNextLevel, so a fully placed decoration points
            // at the next tier's level.
            objectLinks.discLabel.key = Localization.Get("Level") + ": " + GetNextLevel();
            objectLinks.nameLabel.key = storeName;
            BabySitter.FindChild(base.gameObject, "Frame").GetComponent<UISprite>().color = Color.gray;
            BabySitter.FindChild(base.gameObject, "Sprite Item").GetComponent<UISprite>().alpha = 0.5f;
            // With no copies available at this level, the count label is hidden rather than
            // showing 0/0.
            if (availableCountToCurrentLevel == 0)
            {
                objectLinks.amountLabel.enabled = false;
            }
            else
            {
                objectLinks.amountLabel.text = placedAmount + "/" + availableCountToCurrentLevel;
            }
            coinIcon.enabled = false;
            diamondIcon.enabled = false;
        }
        else
        {
            objectLinks.discLabel.key = string.Empty;
            // Stored copies replace the price display, and the coin icon is hidden.
            int decorationInventoryAmount = GetDecorationInventoryAmount(storeName);
            if (decorationInventoryAmount > 0)
            {
                isInInventory = true;
                objectLinks.discLabel.key = Localization.Get("Stored") + " :" + decorationInventoryAmount.ToString();
                coinIcon.enabled = false;
            }
            else
            {
                // The cash price is followed by a newline so that a diamond price, if present,
                // goes on the next line.
                if (cashCost > 0)
                {
                    UILocalize discLabel = objectLinks.discLabel;
                    discLabel.key = discLabel.key + " " + cashCost + "\n";
                    // The icon is positioned 0.05 s later by ShowCoin or ShowDiamond. Each of them
                    // disables the other icon, so only one icon ends up shown.
                    Invoke("ShowCoin", 0.05f);
                }
                if (diamondCost > 0)
                {
                    UILocalize discLabel = objectLinks.discLabel;
                    discLabel.key += " " + diamondCost;
                    Invoke("ShowDiamond", 0.05f);
                }
            }
            objectLinks.nameLabel.key = storeName;
            objectLinks.amountLabel.text = placedAmount + "/" + availableCountToCurrentLevel;
        }
        // MakePixelPerfect sets the native size first, so the width test below compares the
        // sprite's own pixel width.
        objectLinks.itemSprite.spriteName = spriteName;
        objectLinks.itemSprite.MakePixelPerfect();
        // Small sprites under 71 pixels wide are scaled to 0.7, and larger ones to 0.33.
        if (objectLinks.itemSprite.width < 71)
        {
            objectLinks.itemSprite.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        else
        {
            objectLinks.itemSprite.transform.localScale = new Vector2(0.33f, 0.33f);
        }
        IsNewAvailableOnLevelUp();
    }

    private void IsNewAvailableOnLevelUp()
    {
        if (LevelUpManager.getInstance().unlockedCrops != null)
        {
            if (LevelUpManager.getInstance().isDecorationExists(storeName))
            {
                newSprite.enabled = true;
            }
        }
    }

    private void ShowCoin()
    {
        coinIcon.enabled = true;
        diamondIcon.enabled = false;
        UILabel priceLabel = objectLinks.discLabel.transform.GetComponent<UILabel>();
        float labelRight = objectLinks.discLabel.transform.localPosition.x + priceLabel.width + 10f;
        // Places the icon left of the price text; with x 20 and width 80, labelRight is 110 and
        // the icon sits at -55.
        coinIcon.transform.localPosition = new Vector3(-(labelRight / 2f), coinIcon.transform.localPosition.y, 1f);
    }

    /// <summary>
    /// Same placement as ShowCoin: the icon's x is minus half of the label's x plus width plus 10.
    /// </summary>
    private void ShowDiamond()
    {
        diamondIcon.enabled = true;
        coinIcon.enabled = false;
        UILabel priceLabel = objectLinks.discLabel.transform.GetComponent<UILabel>();
        float labelRight = objectLinks.discLabel.transform.localPosition.x + priceLabel.width + 10f;
        diamondIcon.transform.localPosition = new Vector3(-(labelRight / 2f), diamondIcon.transform.localPosition.y, 1f);
    }

    /// <summary>
    /// Counts the levels in the list that the player has reached, then sums that many amounts from
    /// the front of the amount list. This pairing relies on the levels being listed in ascending
    /// order. For example, with level "5-10-20", amount "1-2-3" and player level 12, two levels are
    /// reached and the total is 1 + 2 = 3. A single level returns the whole amount once it is
    /// reached, otherwise 0.
    /// </summary>
    private int GetAvailableCountToCurrentLevel()
    {
        int unlockedCount = 0;
        // Only strings longer than one character are split, so "7" goes to the single-level branch
        // while "12" splits into one part, with the same result.
        if (level.Length > 1)
        {
            string[] levels = level.Split(new char[]
            {
                '-'
            });
            for (int i = 0; i < levels.Length; i++)
            {
                int unlockLevel = Convert.ToInt32(levels[i]);
                if (GameStateManager.Instance().User.Level >= unlockLevel)
                {
                    unlockedCount++;
                }
            }
            int total = 0;
            string[] amounts = amount.Split(new char[]
            {
                '-'
            });
            for (int j = 0; j < unlockedCount; j++)
            {
                total += Convert.ToInt32(amounts[j]);
            }
            return total;
        }
        int singleLevel = Convert.ToInt32(level);
        if (singleLevel <= GameStateManager.Instance().User.Level)
        {
            return Convert.ToInt32(amount);
        }
        return 0;
    }

    /// <summary>
    /// Each entry of the server's decorations list is wrapped in a Decoration, and the count
    /// includes only copies with this name that are flagged as inventory items.
    /// </summary>
    private int GetDecorationInventoryAmount(string decoName)
    {
        int count = 0;
        IList iList = ServerGameManager.getInstance().DecorationsMap.GetIList("decorations");
        if (iList != null)
        {
            foreach (ELMap elMap in iList)
            {
                Decoration decoration = new Decoration(elMap);
                if (decoration.Name.Equals(decoName) && decoration.IsInventoryItem)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the first listed level above the player's, or the single level itself. When every
    /// listed level is reached, it falls back to the player's current level. For example, "5-10-20"
    /// at level 12 returns 20.
    /// </summary>
    private int GetNextLevel()
    {
        if (level.Length > 1)
        {
            string[] levels = level.Split(new char[]
            {
                '-'
            });
            for (int i = 0; i < levels.Length; i++)
            {
                int unlockLevel = Convert.ToInt32(levels[i]);
                if (unlockLevel > GameStateManager.Instance().User.Level)
                {
                    return unlockLevel;
                }
            }
        }
        else
        {
            return Convert.ToInt32(level);
        }
        return GameStateManager.Instance().User.Level;
    }

    /// <summary>
    /// Mirror of GetDecorationInventoryAmount that counts copies of this name that are not
    /// inventory items, meaning ones placed on the map.
    /// </summary>
    private int GetPlacedAmount(string decoName)
    {
        int count = 0;
        IList iList = ServerGameManager.getInstance().DecorationsMap.GetIList("decorations");
        if (iList != null)
        {
            foreach (ELMap elMap in iList)
            {
                Decoration decoration = new Decoration(elMap);
                if (decoration.Name.Equals(decoName) && !decoration.IsInventoryItem)
                {
                    count++;
                }
            }
        }
        return count;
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
            // Only the first drag event per instance is handled; later drag events do nothing.
            performanceCheckWhileDragging = true;
            if (!locked)
            {
                if (!DecorationPlacing.Current.dragging)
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
                DecorationPlacing.Current.dragging = true;
                DecorationPlacing.Current.decorationName = storeName;
                DecorationPlacing.Current.spriteName = spriteName;
                DecorationPlacing.Current.iconSpriteName = iconSpriteName;
                DecorationPlacing.Current.cashCost = cashCost;
                DecorationPlacing.Current.diamondCost = diamondCost;
                DecorationPlacing.Current.expOnPlace = expOnPlace;
                DecorationPlacing.Current.isFromInventory = isInInventory;
                DecorationPlacing.Current.isAnimated = isAnimated;
                // The draggable decoration sprite is enabled only once per instance, guarded by
                // isDraggableSpriteSet.
                if (!isDraggableSpriteSet)
                {
                    isDraggableSpriteSet = true;
                    GameController.SetDecorationDraggableSprite(true);
                }
                GameObject.Find("UI - Item Store").GetComponent<StoreController>().CloseStore();
            }
        }
    }
}
