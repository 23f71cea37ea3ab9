/*
 * Sets up one store entry at start: it works out how many of the item the player's level allows,
 * counts how many are already placed, and shows either a price or a level requirement. Both counts
 * feed the locked flag, and OnDrag checks that flag before it starts placement. To start
 * placement, OnDrag copies the item's fields into the shared MachinePlacing.Current object and
 * then closes the store. ShowCoin and ShowDiamond are called on a delay from Start to place the
 * price icons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * This file is attached to every store item that players see in the store
 * It shows the price of the item in coins and diamonds
 * It's checks the max amount of the item user can place per his level. 
 * if the user's level increase the state changes and allow him to place a new one
 * This file also controls the dragging of the item and will place the item on the screen.
 */

[AddComponentMenu("GanjaFarm/Buttons/Buy Store Item")]
public class ButtonBuyPlaceMachineItem : MonoBehaviour
{
    #region Member variables
    //Item Specifications 
	public string level = "0";
    /// <summary>
    /// Set in Start: true when the allowed count minus the placed count is zero or less. While
    /// true, OnDrag does nothing.
    /// </summary>
    private bool locked = true;                 
    /// <summary>
    /// Dash-separated counts that pair by index with the dash-separated levels in level. Each part
    /// is added to the total once its level is reached.
    /// </summary>
    public string amount = "0";                    
    public string spriteName = "machine_empty";    
    public string iconSpriteName = string.Empty;
    public string storeName = "Sand";              
    public int cashCost = 0;                       
    public int diamondCost = 0;                    
    public int expOnPlace = 0;                     
    public int unlockingMinutes = 0;               
    public int unlockingHours = 0;                 
    public int upgradingMinutes = 0;               
    public int upgradingHours = 0;                 

    //used for multiple sprites 
    public int numberOfSprites;                    

    public ObjectLinks objectLinks;                //object links list

    /// <summary>
    /// Set on the first OnDrag call and never cleared in this class, so each later OnDrag call on
    /// this component returns without doing anything.
    /// </summary>
    private bool performanceCheckWhileDragging = false; 
    /// <summary>
    /// Makes sure GameController.SetMachineDraggableSprite(true) is called only once per component.
    /// </summary>
    public bool isDraggableSpriteSet = false;          
    public UISprite coinIcon;                          
    public UISprite diamondIcon;                       
    public UISprite newSprite;                         
	#endregion
        
    private void Start()
    {
		int itemAvailableCount = this.GetAvailableCountToCurrentLevel();		
		int currentPlaceAmount = this.GetPlacedAmount (storeName);		
		int placeAmountLeft = itemAvailableCount - currentPlaceAmount;
		
		// Example: 3 allowed and 3 already placed leaves 0, so the item is locked. With 2 placed,
		// 1 is left and the item is unlocked.
		if (placeAmountLeft > 0) 
			this.locked = false;
		else 
			this.locked = true;
		
		if (this.locked) {
			// While locked, the price label shows the next level at which more of this item
			// unlock, and the item is drawn grey and half transparent.
			this.objectLinks.discLabel.key = Localization.Get("Level") + ": " + this.GetNextLevel();
            this.objectLinks.nameLabel.key = CheckIfDisplayNameChange(storeName);
            BabySitter.FindChild(gameObject, "Frame").GetComponent<UISprite>().color = Color.gray;
			BabySitter.FindChild(gameObject, "Sprite Item").GetComponent<UISprite>().alpha = 0.5f;

			// A count of zero means no level listed for this item has been reached yet, so a "0/0"
			// counter would mean nothing and the label is hidden.
			if (itemAvailableCount == 0) {
				this.objectLinks.amountLabel.enabled = false;
			} else {
				this.objectLinks.amountLabel.text = currentPlaceAmount + "/" + itemAvailableCount;
			}

			this.coinIcon.enabled = false; 
			this.diamondIcon.enabled = false;
		} 
		else {
            this.objectLinks.discLabel.key = "";
			if (cashCost > 0) 
            {
				this.objectLinks.discLabel.key += " " + cashCost + "\n";
				// The icons are positioned 0.05 seconds later by Invoke. Each of the two helpers
				// hides the other icon, so only one icon is visible afterwards.
				Invoke("ShowCoin", 0.05F);
			}
			
			if (diamondCost > 0) 
            {		
				this.objectLinks.discLabel.key += " " + diamondCost;	
				Invoke("ShowDiamond", 0.05F);
			}
           
			this.objectLinks.nameLabel.key = CheckIfDisplayNameChange(storeName);
			this.objectLinks.amountLabel.text = currentPlaceAmount + "/" + itemAvailableCount;
		}

		this.objectLinks.itemSprite.spriteName = this.spriteName;
		// MakePixelPerfect sets the sprite to its native size, and the next line then scales it
		// down to a third.
		this.objectLinks.itemSprite.MakePixelPerfect();
        this.objectLinks.itemSprite.transform.localScale = new Vector2(0.33f, 0.33f);

        IsNewAvailableOnLevelUp();
    }

    void IsNewAvailableOnLevelUp()
    {
        if (LevelUpManager.getInstance().unlockedMachines != null)
        {
            // Turns on the "new" badge only when the level-up manager lists this store name among
            // its unlocked machines.
            if (LevelUpManager.getInstance().isMachineExists(storeName))
            {
                newSprite.enabled = true;
            }
        }
    }

    public string CheckIfDisplayNameChange(string meName)
    {
        // Only two store names get a different display name. Every other name is returned
        // unchanged.
        switch (meName)
        {
            case "Molly Machine": return "Cannabis Oil";
            case "Sewing Machine": return "Loom Machine";
            default: return meName;
        }
    }
	
    private int GetAvailableCountToCurrentLevel() 
    {
        int availableCount = 0;
        String[] levelArray;
		
        // A one-character level is a single level paired with a single amount. Anything longer is
        // split on '-'.
        if (this.level.Length > 1) {
            levelArray = this.level.Split('-');
        } else {
            int singleLevel = Convert.ToInt32(this.level);
            if (singleLevel <= GameStateManager.Instance().User.Level) {
                return Convert.ToInt32(this.amount);
            } else {
                return 0;
            }
        }
		
		// Counts how many of the listed levels the user has reached. For example, level "1-5-10"
		// at user level 6 gives 2.
		for (int i = 0; i < levelArray.Length; ++i) {
            int curLevel = Convert.ToInt32(levelArray[i]);
            if (GameStateManager.Instance().User.Level >= curLevel) {
                availableCount++;
			}
		}
		
		int itemAvailableCount = 0;
		const string delimiter = "-";
		String[] amountArray = this.amount.Split (delimiter.ToCharArray()[0]);


		// Adds up the first availableCount amounts. For example, amount "1-2-3" with a count of 2
		// gives 1+2 = 3.
		for (int i = 0; i < availableCount; ++i) {
			itemAvailableCount += Convert.ToInt32(amountArray[i]);
		}

		return itemAvailableCount;
    }

    private int GetNextLevel() 
    {
        int count = 0;
        // For example, level "1-5-10" at user level 6 returns 10, the first listed level above the
        // user's level.
        if (this.level.Length > 1) {
            String[] levelArray = this.level.Split('-');

            for (int i = 0; i < levelArray.Length; ++i) {
                int curLevel = Convert.ToInt32(levelArray[i]);

                if (curLevel <= GameStateManager.Instance().User.Level) {
                    count++;
                } else {
                    return Convert.ToInt32(levelArray[i]);
                }
            }
        } else {
            return Convert.ToInt32(this.level);
        }
		
		// Reached only when the user is at or above every listed level. The user's own level is
		// returned in that case.
		return GameStateManager.Instance().User.Level;
    }

	private int GetPlacedAmount(string macName) 
    {
		int count = 0;
        // If the server map or its "machines" list is null, the count stays 0.
        if (ServerGameManager.getInstance().StoreMachinesMap != null)
        {
            IList machines = ServerGameManager.getInstance().StoreMachinesMap.GetIList("machines");
            if (machines != null)
            {
                foreach (ELMap machinesProperty in machines)
                {
                    MachineModel machine = new MachineModel(machinesProperty);
                    // Each server entry is wrapped in a MachineModel, and entries are matched by
                    // exact name. Each match adds one to the count.
                    if (machine.Name.Equals(macName))
                    {
                        count++;
                    }
                }
            }
        }
		return count;
	}
    
	private void OnPress(bool val)
    {          
        // Grid touch handling is turned off while the button is held down and turned back on when
        // it is released.
        if (val)  GameController.GridMovement.DisableTouches();
        else GameController.GridMovement.EnableTouches();
    }

    /// <summary>
    /// When user start draggin the item
    /// </summary>
	private void OnDrag() 
    {
        if (performanceCheckWhileDragging == false) 
        {      
            performanceCheckWhileDragging = true;
            
            if (locked == false) 
            {
                // The log line is written only when placement is not already in progress.
                if ( !MachinePlacing.Current.dragging ) 
                {
                    Debug.Log("<b>BUTTON BUY PLACE ITEM</b>: Started placing: " + spriteName + " - For " + cashCost + "$ and " + diamondCost + " Dia.\n");
                }
                
				// MachinePlacing.Current is shared placement state. All of this item's
				// specifications are copied into it so that placement can go on after the store
				// closes.
				MachinePlacing.Current.dragging = true; 
				
				MachinePlacing.Current.machineName = storeName;
				MachinePlacing.Current.spriteName = spriteName;
                MachinePlacing.Current.iconSpriteName = this.iconSpriteName;
	            MachinePlacing.Current.cashCost = cashCost;
	            MachinePlacing.Current.diamondCost = diamondCost;
	            MachinePlacing.Current.expOnPlace = expOnPlace;
	            MachinePlacing.Current.unlockingMinutes = unlockingMinutes;
	            MachinePlacing.Current.unlockingHours = unlockingHours;
	            MachinePlacing.Current.upgradingMinutes = upgradingMinutes;		
	            MachinePlacing.Current.upgradingHours = upgradingHours;	
				
				//for vacuum	
				MachinePlacing.Current.numberOfSprites = numberOfSprites;
                                
				if (!isDraggableSpriteSet) 
                {
					isDraggableSpriteSet = true;
					GameController.SetMachineDraggableSprite( true );
				}
				
				// Closes the store by finding its UI object by name.
				GameObject.Find("UI - Item Store").GetComponent<StoreController>().CloseStore();
			}       
        }        
	}
	
	#region Helpers	
	private void ShowCoin()
    {
		coinIcon.enabled = true; 
		diamondIcon.enabled = false; 

        UILabel tempPriceLabel = this.objectLinks.discLabel.transform.GetComponent<UILabel>();
        // The icon goes to the left of the label's centre. For example, a label at x 0 with width
        // 40 gives 44, which puts the icon at -22.
        float width = this.objectLinks.discLabel.transform.localPosition.x + tempPriceLabel.width + 4;
        this.coinIcon.transform.localPosition = new Vector3(-(width / 2), this.coinIcon.transform.localPosition.y, 1f);
	}
	
	private void ShowDiamond()
    {
		diamondIcon.enabled = true; 
		coinIcon.enabled = false; 
		
		UILabel tempPriceLabel = this.objectLinks.discLabel.transform.GetComponent<UILabel>();
		float width = this.objectLinks.discLabel.transform.localPosition.x + tempPriceLabel.width + 4;
		this.diamondIcon.transform.localPosition = new Vector3(-(width/2), this.diamondIcon.transform.localPosition.y, 1f);
	}
	#endregion
    
    /// <summary>
    /// All usefull objects 
    /// </summary>
    [System.Serializable]
	public class ObjectLinks
    {
		public UILocalize nameLabel;
		/// <summary>
		/// Holds either the price text or the level requirement, depending on whether the item is
		/// locked.
		/// </summary>
		public UILocalize discLabel;		
		public UISprite itemSprite;
		/// <summary>
		/// Shows placed/allowed, for example "2/3".
		/// </summary>
		public UILabel amountLabel;
	}
}
