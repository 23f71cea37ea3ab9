/*
 * Shows one store entry for a tree that can be dragged onto the farm. Start locks or unlocks the
 * entry by comparing the player's level with the entry's level, then fills in its labels, icons
 * and sprite. Unity delivers press and drag events: a press blocks grid touches, and a drag copies
 * every field of the entry into TreePlacing.Current, which the placement code shares, and then
 * closes the store.
 */
using UnityEngine;
using CommonDialogsNs;




[AddComponentMenu("GanjaFarm/Buttons/Buy Store Item")]
public class ButtonBuyPlaceTreeItem : MonoBehaviour
{
    /// <summary>
    /// Set on the first drag event; nothing in this class clears it, so the drag body runs once per
    /// component.
    /// </summary>
    private bool performanceCheckWhileDragging = false;
    /// <summary>
    /// Stays true until Start finds the player's level high enough; OnDrag does nothing while it is
    /// true.
    /// </summary>
    private bool locked = true;
    public int level = 0;

    public string spriteName = "decoration_empty";
    public string iconSpriteName = string.Empty;

    public bool isDraggableSpriteSet = false;
    public int cashCost = 0;
    public int diamondCost = 0;


    public int expOnPlace = 0;
    public int expOnHarvest = 0;

    public UnityEngine.GameObject inventoryAmountObj;
    public UILabel inventoryAmountLabel;

    public UISprite coinIcon;
    public UISprite diamondIcon;

    public UISprite newSprite;

    public string harvestItemName;
    public int harvestItemVal1;
    public int harvestItemVal2;
    public int harvestItemVal3;
    public int harvestItemVal4;
    public int HoursToComplete = 1;
    public int MinutesToComplete = 0;
    public int numberOfSprites = 0;
    public string Name;

    public ObjectLinks objectLinks;

    [System.Serializable]
    public class ObjectLinks
    {
        public UILocalize nameLabel;
        public UILocalize discLabel;
        public UISprite itemSprite;
    }

    private void Start()
    {
        // Equal levels unlock the entry, e.g. user level 5 unlocks an item with level 5.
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
            inventoryAmountObj.SetActive(false);
            // A locked entry shows the required level in place of the price, e.g. "Level: 7".
            objectLinks.discLabel.key = Localization.Get("Level") + ": " + level.ToString();
            objectLinks.nameLabel.key = Name;
            BabySitter.FindChild(gameObject, "Frame").GetComponent<UISprite>().color = Color.gray;
            BabySitter.FindChild(gameObject, "Sprite Item").GetComponent<UISprite>().alpha = 0.5f;
            coinIcon.enabled = false;
            diamondIcon.enabled = false;
        }
        else
        {
            objectLinks.discLabel.key = string.Empty; //reset string
            if (cashCost > 0)
            {
                // The label is built from the costs, e.g. cashCost 100 and diamondCost 0 gives "
                // 100\n"; if both are set, the diamond amount goes on the second line.
                objectLinks.discLabel.key += " " + cashCost + "\n";
                // ShowCoin reads the label's width, so it runs through Invoke a moment later
                // rather than at once.
                Invoke("ShowCoin", .05f);
            }
            if (diamondCost > 0)
            {
                objectLinks.discLabel.key += " " + diamondCost;
                Invoke("ShowDiamond", .05f);
            }
            objectLinks.nameLabel.key = Name;
            // Appending string.Empty turns the stash count into text.
            inventoryAmountLabel.text = StashManager.getInstance().getItemCount(harvestItemName) + string.Empty;
            IsNewAvailableOnLevelUp();
        }

        // The store shows the "_final" sprite of the tree, made pixel perfect and then halved in
        // scale.
        objectLinks.itemSprite.spriteName = spriteName + "_final";
        objectLinks.itemSprite.MakePixelPerfect();
        objectLinks.itemSprite.gameObject.transform.localScale = new Vector3(.5f, .5f, 1f);
    }

    #region Place dragging / EventManager
    /// <summary>
    /// Turns on the "new" badge when the level-up manager lists this entry's harvest item among its
    /// unlocked trees.
    /// </summary>
    private void IsNewAvailableOnLevelUp()
    {
        if (LevelUpManager.getInstance().unlockedTrees != null)
        {
            if (LevelUpManager.getInstance().isTreeExists(harvestItemName))
            {
                newSprite.enabled = true;
            }
        }
    }

    private void OnPress(bool val)
    {
        // Grid touches stay off while the finger is down, so pressing the button does not also pan
        // the farm.
        if (val)
            GameController.GridMovement.DisableTouches();
        else
            GameController.GridMovement.EnableTouches();
    }

    private void OnDrag()
    {
        if (performanceCheckWhileDragging == false)
        {
            performanceCheckWhileDragging = true;

            if (!locked)
            {
                if (!TreePlacing.Current.dragging)
                {
                    Debug.Log("<b>BUTTON BUY PLACE ITEM</b>: Started placing: " + spriteName + " - For " + cashCost + "$ and " + diamondCost + " Dia.\n");
                }

                // These copies are the only link between the store and TreePlacing; placement
                // reads the price, experience, harvest values and timing from here.
                TreePlacing.Current.dragging = true;
                TreePlacing.Current.treeName = Name;
                TreePlacing.Current.spriteName = spriteName;
                TreePlacing.Current.iconSpriteName = iconSpriteName;
                TreePlacing.Current.cashCost = cashCost;
                TreePlacing.Current.diamondCost = diamondCost;

                TreePlacing.Current.expOnPlace = expOnPlace;
                TreePlacing.Current.expOnHarvest = expOnHarvest;

                TreePlacing.Current.harvestItemName = harvestItemName;
                TreePlacing.Current.harvestItemVal1 = harvestItemVal1;
                TreePlacing.Current.harvestItemVal2 = harvestItemVal2;
                TreePlacing.Current.harvestItemVal3 = harvestItemVal3;
                TreePlacing.Current.harvestItemVal4 = harvestItemVal4;

                TreePlacing.Current.HoursToComplete = HoursToComplete;
                TreePlacing.Current.MinutesToComplete = MinutesToComplete;
                TreePlacing.Current.numberOfSprites = numberOfSprites;

                // The draggable sprite is switched on only on the first drag handled by this
                // instance.
                if (!isDraggableSpriteSet)
                {
                    isDraggableSpriteSet = true;
                    GameController.SetTreeDraggableSprite(true);
                }

                UnityEngine.GameObject.Find("UI - Item Store").GetComponent<StoreController>().CloseStore();
            }
        }
    }

    private void ShowCoin()
    {
        coinIcon.enabled = true;
        diamondIcon.enabled = false;

        UILabel labelObj = objectLinks.discLabel.transform.GetComponent<UILabel>();
        // The icon sits left of the text: for a label at x 0 and 60 wide, the total is 70 and the
        // icon goes to x -35.
        float totalWidthOfLabelAndIcon = objectLinks.discLabel.transform.localPosition.x + labelObj.width + 10;
        coinIcon.transform.localPosition = new Vector3(-(totalWidthOfLabelAndIcon / 2), coinIcon.transform.localPosition.y, 1);
    }
    private void ShowDiamond()
    {
        diamondIcon.enabled = true;
        coinIcon.enabled = false;

        UILabel labelObj = objectLinks.discLabel.transform.GetComponent<UILabel>();
        float totalWidthOfLabelAndIcon = objectLinks.discLabel.transform.localPosition.x + labelObj.width + 10;
        diamondIcon.transform.localPosition = new Vector3(-(totalWidthOfLabelAndIcon / 2), diamondIcon.transform.localPosition.y, 1);
    }

    #endregion
}
