/*
 * Drives one crop plot: it holds the plot's TileModel, plants seeds dropped on it, harvests it,
 * and steps its growth sprite from the server clock. LoadTile must run first, since it fetches the
 * saved model from ServerGameManager and starts the repeating harvest check and sprite timers.
 * During a drag, Update resets the shared GameController.TilePlacing.Current state on mouse
 * release. TryPlaceTile and TryHarvTile apply a drop to this plot. Each plant or harvest rewrites
 * the model, saves it to the server and records it with DeltaManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Tile")]
public class TileController : MonoBehaviour
{
	/// <summary>
	/// Persisted state of the plot; Awake creates an empty one and LoadTile replaces it with the
	/// saved copy when one exists.
	/// </summary>
	public TileModel tileModel;
	/// <summary>
	/// Seconds of growth left, as last computed from the model's start time and duration; OnClick
	/// shows it as minutes and seconds.
	/// </summary>
	public long timeLeftToComplete = 0;
	/// <summary>
	/// Parent object name joined to this object's name; it is the key this plot uses with
	/// AvailableTiles.
	/// </summary>
	[HideInInspector]
	public string tileName = string.Empty;
	private UISprite sprite;
	/// <summary>
	/// Set once the remaining time reaches zero; TryHarvTile clears it, and TryPlaceTile clears it
	/// when a new seed is planted.
	/// </summary>
	public bool readyToHarv = false;

	private int doneAnimationTimer = 0;
	private bool isUpdateLevelUnlockItem;
	
	static Dictionary<string, int> lt;
	private static int countSelf = 1;

	void Awake()
	{
		// Sets up a blank model and caches the sprite before any saved data is loaded, so
		// RefreshView has something to read on the first frames.
		this.tileModel = new TileModel();
		sprite = gameObject.GetComponent<UISprite>();
		tileName = transform.parent.name + gameObject.name;
	}

	void Update()
	{
		RefreshView();
	}

	void ShowTile()
	{
		InvokeRepeating("checkIfReadyToHarvest", 1, 3); //checking for harvest availability every 3 sec
		scheduleSpriteChange();
		changeSprite();
	}

	public void RefreshView()
	{
		// Runs every frame, so each plot checks for the mouse release that ends a drag and resets
		// the shared placing state.
		if(GameController.TilePlacing.Current.isHarvesting)
		{
			UpdateTryHarvestTile();
		}
		else
		{
			UpdateTryPlaceTile();
		}
		
		if(GameController.TilePlacing.Current.dragging)
		{
			sprite.alpha = 1.0f;
		}
		else
		{
			// Untouched soil fades by 0.1 alpha per frame once dragging stops, so it is fully
			// hidden after ten frames and shows again only while a drag is active.
			if(this.tileModel.spriteName == "tile_empty" && sprite.alpha > 0.0f)
			{
				sprite.alpha -= 0.1f;
			}
		}
	}

	private void scheduleSpriteChange()
	{
		// Plain soil has a single look, so only planted or plowed plots get the frame update,
		// every 5 s after a 1 s delay.
		if(this.tileModel.spriteName != "tile_empty")
		{
			InvokeRepeating("changeSprite", 1, 5);
		}
	}

	public void checkIfReadyToHarvest()
	{
		// On the first check that finds the crop done, the frame timer is stopped, the final frame
		// is drawn and the tile is removed from AvailableTiles; later checks return early.
		timeLeftToComplete = GFUtil.getRemainingTime(this.tileModel.startTime, this.tileModel.timeToComplete);
		if (timeLeftToComplete <= 0 && !readyToHarv)
		{
			readyToHarv = true;
			CancelInvoke("changeSprite");
			changeSprite();
			AvailableTiles.getInstance().RemoveTile(tileName);
			doneAnimationTimer++;
			if (GetComponent<Animation>() != null && tileModel.spriteName != "tile_empty" && tileModel.spriteName != "tile_akker_empty")
			{
				
				// The finished-crop animation replays every 10 s, starting 10 s after the crop is
				// found done, and only on a planted plot that has an Animation component.
				InvokeRepeating("PlayAnimationAfterInterval", 10, 10);
			}
			doneAnimationTimer = 0;
		}
		else 
		{
			// A crop still growing gets its frame refreshed and is put into AvailableTiles under
			// tileName, with its animation turned off.
			if(timeLeftToComplete > 0)
			{
				this.changeSprite();
				readyToHarv = false;
			}			
			
			if(readyToHarv)
			{
				return;
			}

			// Make this tile available for harvesting
			AvailableTiles.getInstance().AddTile(tileName, this);
			readyToHarv = false;
			//disable animation of a tile
			GetComponent<Animation>().enabled = false;
			doneAnimationTimer = 0;
		}
	}

	private void PlayAnimationAfterInterval()
	{
		GetComponent<Animation>().Play();
	}
	
	public void changeSprite()
	{
		// The growth time is split evenly across the sprite frames, rounded up. For example, 3600
		// s with 5 frames gives 720 s per frame; with 1200 s left, ceil(1200/720) = 2, so frame 5
		// - 2 = 3 is shown. The frame number is kept between 1 and the last frame (a crop sped
		// up with diamonds has its start time at 0, so far past its end).
		int spriteChangeTime = Mathf.CeilToInt((float)tileModel.timeToComplete/(float)tileModel.numberOfSprites);
		// A zero duration, as set after harvest or in the tutorial, skips the division and shows a
		// fixed frame instead.
		if(spriteChangeTime > 0)
		{
			long remaining = GFUtil.getRemainingTime(this.tileModel.startTime, this.tileModel.timeToComplete);
			int currentSpriteToSet = Mathf.CeilToInt((float)remaining/(float)spriteChangeTime);
			
			int spriteNumber = tileModel.numberOfSprites - currentSpriteToSet;
			
			sprite.spriteName = tileModel.spriteName + "_" + Mathf.Clamp(spriteNumber, 1, tileModel.numberOfSprites);
		}
		else
		{
			// Plowed soil always uses frame 1; any other sprite with frames jumps to its last
			// frame.
			if (tileModel.spriteName != "tile_akker_empty" && tileModel.numberOfSprites>0 )
			    sprite.spriteName = tileModel.spriteName + "_"+tileModel.numberOfSprites;
			else
				sprite.spriteName = tileModel.spriteName + "_1";
		}
	}
	
	void OnClick()
	{
		// Marks the click as handled for PinchController.
		PinchController.IsCancelClick = true;
		// Tile is disabled in case of friends.
		if(GameController.GetGameDataController().IsOnFriend)
		{
        	GameController.DisplayOnScreenMessage(GFUtil.GetPresentableName(tileModel.harvestItemName), transform.position.x , transform.position.y);
			return;
		}
		
		// Both plain and plowed soil open the store for choosing a seed, except during the
		// tutorial step that waits for a crop to finish.
		if(tileModel.spriteName == "tile_empty" || tileModel.spriteName == "tile_akker_empty")
		{
			//plant seed
			if(TutorialController.isTutorialActive && TutorialController.GetTutorialController() != null)
			{
				if(TutorialController.GetTutorialController().GetCurrentState() == TutorialController.TUTORIAL_STEP.COMPLETE_CROP)
				{
					return;
				}
			}
			// Clicking on an empty pot opens the store.
			GameController.TilePlacing.Store.isFromTile = true;
			GameController.OpenStore();		
		}
		else
		{
			// The check is rerun here so a crop that finished between the 3 s checks is
			// harvestable at once.
			checkIfReadyToHarvest();
			if (readyToHarv)
			{
				GameController.DisplayOnScreenMessage(GFUtil.GetPresentableName(tileModel.harvestItemName), transform.position.x , transform.position.y);
				ShowHarvestAxe();
			}
			else 
			{			
				//show skip button
				this.timeLeftToComplete = GFUtil.getRemainingTime(this.tileModel.startTime, this.tileModel.timeToComplete);

				// The whole minutes are passed to the formatter and the leftover seconds follow;
				// for 125 s left, 2 minutes are formatted and "5s" is appended.
				GameController.DisplayOnScreenMessage(GFUtil.GetPresentableName(tileModel.harvestItemName) + "\n" + Localization.Get("Time Left") + ": " + MathUtil.ShowProperTimeFormat((int)this.timeLeftToComplete/60) + (int)this.timeLeftToComplete%60 + "s", gameObject.transform.position.x, gameObject.transform.position.y);
				GameController.OpenSkipContainer(this);
			}
		}
	}
	
	private void ShowHarvestAxe()
	{
		if(TutorialController.isTutorialActive)
		{
			TutorialController.GetTutorialController().ShowPointingArrow(false);
		}
		
        // The harvest axe is one shared scene object, moved to this plot's position.
        GameObject.Find ("AxeHarvest").GetComponent<HarvestButtonHandler>().ShowHarvestAxe(transform.position);
	}
	
	void UpdateTryHarvestTile()
	{
		// Releasing the mouse ends a harvest drag: the tutorial arrow returns, both harvesting and
		// dragging are cleared and grid touches come back.
		if(GameController.TilePlacing.Current.dragging && Input.GetMouseButtonUp(0))
		{
			if(TutorialController.isTutorialActive)
			{
				TutorialController.GetTutorialController().ShowPointingArrow(true);
			}
			
			GameController.TilePlacing.Current.isHarvesting = false;
			GameController.TilePlacing.Current.dragging = false;
			GameController.TilePlacing.Current.spriteName = string.Empty;
			
			GameController.SetDraggableSprite(false);
			
			GameController.GridMovement.EnableTouches();
		}
	}
	
	void UpdateTryPlaceTile()
	{
		if(GameController.TilePlacing.Current.dragging && Input.GetMouseButtonUp(0))
		{
			GameController.TilePlacing.Current.dragging = false;
			GameController.TilePlacing.Current.spriteName = string.Empty;
			isUpdateLevelUnlockItem = false;
			GameController.SetDraggableSprite(false);
			GameController.GridMovement.EnableTouches();
		}
	}
	
	public void TryHarvTile()
	{
		if(GameController.TilePlacing.Current.dragging)
		{
            if(GameStateManager.Instance().User.stashState != THStashState.NOT_AVAILABLE)
            {            
                // When the stash feature is on, the harvest is refused if it would overflow the
                // barn: with 10 items, 95 already stored and a limit of 100, the total of 105 is
                // too many.
                int barnCapicity = tileModel.harvestItemVal + StashManager.getInstance().getBarnCount();
                if(barnCapicity > BarnData.storageLimit)
                {
					GameController.DisplayOnScreenMessage(Localization.Get("StorageFullWarning"), transform.position.x , transform.position.y);
					
					GameController.GridMovement.DisableTouches();
					GameController.TilePlacing.Current.dragging = false;
					
					GameObject harvButton = GameObject.Find ("AxeHarvest");
					harvButton.GetComponent<HarvestButtonHandler>().HideHarvestAxe();

					GameObject go = GameObject.Find("Sprite Dragable");
					go.GetComponent<UISprite>().enabled = false;
					// The drag is stopped and the axe and dragged sprite are hidden before the
					// storage popup scene is loaded on top.
					Application.LoadLevelAdditive("StoragePopup");

					GameController.TilePlacing.Current.isHarvesting = false;
					return ;
                }    
            }

			AudioBox.PlayAudio("harv_1");
			
			GameController.HarvesRandomItem(transform.position);
			GameController.AddData("exp", tileModel.expOnHarvest);
			GameController.AddData(tileModel.harvestItemName, tileModel.harvestItemVal);			

			switch (tileModel.harvestItemName) 
			{
				case "weed" :
						AchievementsManager.getInstance().performAchievementAction(achievementId.greenThumbs, tileModel.harvestItemVal);
						break;
				case "skunk" :
						AchievementsManager.getInstance().performAchievementAction(achievementId.skunkFarmer, tileModel.harvestItemVal);
						break;
				case "wonderland" :
						AchievementsManager.getInstance().performAchievementAction(achievementId.shroomFarmer, tileModel.harvestItemVal);
						break;
			}
						
			if(this.tileModel.iconSpriteName.Contains("icon"))
			{
				GameController.MoveOnScreenIcon(transform.position, new Vector2(0, 0.6f), 2.0f, 0F, this.tileModel.iconSpriteName, "+ " + this.tileModel.harvestItemVal.ToString());
			}
			else
			{
				GameController.MoveOnScreenIcon(transform.position, new Vector2(0, 0.6f), 2.0f, 0F, "icon_" + this.tileModel.iconSpriteName, "+ " + this.tileModel.harvestItemVal.ToString());
			}
				
			GameController.MoveOnScreenIcon(transform.position, new Vector2(0, 0.5f), 2.0f, 0.5f, "icon_exp", "+ " + this.tileModel.expOnHarvest.ToString());
				
			// The harvested plot becomes plowed soil with a zero duration and one frame, so
			// changeSprite and later checks treat it as empty, and the reset state is saved.
			this.tileModel.spriteName = "tile_akker_empty";
			DisableAnimation();
			this.tileModel.startTime = GFUtil.getServerTimeInSeconds();
			this.tileModel.timeToComplete = 0;
			this.tileModel.numberOfSprites = 1;
			this.tileModel.expOnHarvest = 0;
			this.tileModel.harvestItemName = string.Empty;
			this.tileModel.harvestItemVal = 0;
			readyToHarv = false;
			sprite.spriteName = tileModel.spriteName + "_1";

			SaveOnHarvetingFinished();
			
			if(TutorialController.isTutorialActive)
			{
				TutorialController.GetTutorialController().IncreaseTotalHarvestedTiles();
			}
            if (GameStateManager.Instance().User.stashState != THStashState.NOT_AVAILABLE)
            {   
                GlobalNotifier.Notify(GlobalNotifier.DataChangedNotificationId.BarnItemsQuantityChanged);
            }

		}
	}
	
	void DisableAnimation()
	{
		GetComponent<Animation>().enabled = false;
	}
	
	public void TryPlaceTile()
	{
		if(GameController.TilePlacing.Current.dragging)
		{
			// Only place if enough cash is there
			if(GameStateManager.Instance().User.Coins >= GameController.TilePlacing.Current.cashCost)
			{
				if(GameStateManager.Instance().User.Diamonds >= GameController.TilePlacing.Current.diamondCost)
				{			
					// Seeds go only onto plowed soil showing its first frame; drops on plain soil
					// or on a growing crop do nothing.
					if(sprite.spriteName == "tile_akker_empty_1")
					{
						Vector3 vectVal = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);

						// Placing
						AudioBox.PlayAudio("seed_1");
						LevelUpManager.getInstance().UpdateCropList(GameController.TilePlacing.Current.harvestItemName);
						GameController.HarvesRandomItem(transform.position);

						this.tileModel.spriteName = GameController.TilePlacing.Current.spriteName;
						this.tileModel.iconSpriteName = GameController.TilePlacing.Current.iconSpriteName;
						this.tileModel.numberOfSprites = GameController.TilePlacing.Current.numberOfSprites;
						this.tileModel.expOnHarvest = GameController.TilePlacing.Current.expOnHarvest;
						this.tileModel.harvestItemName = GameController.TilePlacing.Current.harvestItemName;
						this.tileModel.harvestItemVal = GameController.TilePlacing.Current.harvestItemVal;
						this.tileModel.startTime = GFUtil.getServerTimeInSeconds();
						// The growth time comes from the dragged item in seconds; 1 h 30 min gives
						// 3600 + 1800 = 5400.
						this.tileModel.timeToComplete = GameController.TilePlacing.Current.HoursToComplete * 60 * 60 + GameController.TilePlacing.Current.MinutesToComplete * 60;
						readyToHarv = false;
						sprite.spriteName = tileModel.spriteName + "_1";
						// The model is fully set before this check, save and timer setup, because
						// all three read its start time and duration.
						checkIfReadyToHarvest();
						SaveOnPlantPlaced();
						scheduleSpriteChange();

						StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(.1f, vectVal, vectVal.y-1.0f, 0.6f, 0F, "icon_gold", "- " + GameController.TilePlacing.Current.cashCost, null));
						Hashtable ht = iTween.Hash("x",1.3f, "y",1.3f,"z",0f,"time",1f,"easetype", "easeOutElastic");
						iTween.ScaleFrom(gameObject, ht);
						

						if(TutorialController.isTutorialActive)
						{
							TutorialController.GetTutorialController().IncreaseTotalSeededTiles();
						}
					}
				}
				else
				{
					// Popup if not enough diamonds
					GameController.PopupMessage(Localization.Get("Not enough diamonds"), Localization.Get("You need more diamonds to buy this."), Localization.Get("Okay"));
					Debug.Log("<b>TILE CONTROLLER</b>: Stopped placing: Aborted not enough diamonds\n");
				}
			}
			else
			{
				Debug.Log("<b>TILE CONTROLLER</b>: Stopped placing: Aborted not enough cash\n");
				GameController.DisplayOnScreenMessage(Localization.Get("NotEnoughCash"), gameObject.transform.position.x , gameObject.transform.position.y);
			}
		}
	}

	public void SaveOnPlantSpeedUp()
	{
		DoSaveToPrefs();
	}
	
	void SaveOnPlantPlaced()
	{
		DoSaveToPrefs();
		GameStateManager.Instance().User.setCoins(GameController.TilePlacing.Current.cashCost, arithMatic.subtract);
		GameStateManager.Instance().User.setDiamonds(GameController.TilePlacing.Current.diamondCost, arithMatic.subtract);
		GameController.AddData("exp",GameController.TilePlacing.Current.expOnPlace);
		// Besides saving and charging the coin and diamond costs, this schedules one extra harvest
		// check for the moment the crop should finish.
		Invoke("checkIfReadyToHarvest", (float)tileModel.timeToComplete);
	}
	
	void SaveOnHarvetingFinished()
	{
		DoSaveToPrefs();
	}
	
	public void DoSaveToPrefs()
	{
		// LoadTile and ResetTile build this same key from the parent and object names, so renaming
		// either object loses the link to the saved data.
		string tileId = "GanjaFarm_TileData_" + transform.parent.gameObject.name + "_" + gameObject.name + "_";
		tileModel.tileId = tileId;
		ServerGameManager.getInstance().SaveTile(tileModel);
		// Called here to be triggered every time a tile is dropped or farmed
		DeltaManager.sharedDeltaManager().UpdateObject(tileModel.getMap(),objectType.tile, false);
	}
	
	public void ResetTile()
	{
		string tileId = "GanjaFarm_TileData_" + transform.parent.gameObject.name + "_" + gameObject.name + "_";
		tileModel = ServerGameManager.getInstance().getRelevantTile(tileId);
		this.tileModel = new TileModel();
	}
	
	public void LoadTile()
	{
		string tileId = "GanjaFarm_TileData_" + transform.parent.gameObject.name + "_" + gameObject.name + "_";
		
		tileModel = ServerGameManager.getInstance().getRelevantTile(tileId);
		sprite = gameObject.GetComponent<UISprite>();
		tileName = transform.parent.name + gameObject.name;
		
		// With no saved data the plot starts as a fresh model; either way the key is written back
		// so the next save goes to the same entry.
		if(tileModel == null)
		{
			this.tileModel = new TileModel();
			tileName = transform.parent.name + gameObject.name;
		}
		
		this.tileModel.tileId = tileId;
	
		ShowTile();
	}
	
	public void ShowTileIndication()
	{
		if(sprite != null)
		{
			sprite.color = Color.green;
			// The green highlight lasts 3 s before RevertTileIndication restores white.
			Invoke("RevertTileIndication", 3.0f);
		}
	}
	
	public void RevertTileIndication()
	{
		if(sprite != null)
		{
			sprite.color = Color.white;			
		}
	}
	
	public void ForTutorial()
	{
		this.tileModel.spriteName = "tile_plant_weed";
		this.tileModel.iconSpriteName = "top_green";
		this.tileModel.numberOfSprites = 5;
		this.tileModel.expOnHarvest = 2;
		this.tileModel.harvestItemName = "weed";
		this.tileModel.harvestItemVal = 10;
		this.tileModel.startTime = GFUtil.getServerTimeInSeconds();
		// A zero duration makes changeSprite show the last frame, so the tutorial crop looks grown
		// at once.
		this.tileModel.timeToComplete = 0;
		
		sprite.spriteName = tileModel.spriteName + "_1";
		
		checkIfReadyToHarvest();
		
		DoSaveToPrefs();
	}
}
