/*
 * Keeps one shared registry of tiles keyed by string and, given the key being processed, picks
 * another tile to offer next. CheckNextTile first looks for a key that differs only in its last
 * character, replaced by a digit 1 to 9, then falls back to any other key. A found tile is
 * highlighted, gets an on-screen name and time-left message, and is passed to the skip container;
 * otherwise the skip container is closed. Callers fill and empty the registry through AddTile,
 * RemoveTile and ResetAvailableTiles.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
public class AvailableTiles
{
    #region Instance
    static AvailableTiles instance;
    #endregion


    public Dictionary<string, TileController> availableTiles;


    private AvailableTiles() 
    {
        availableTiles = new Dictionary<string, TileController>();   
    }

    /// <summary>
    /// Created lazily on the first call; every caller then shares the same registry.
    /// </summary>
    public static AvailableTiles getInstance()
    {
        if(instance == null)
        {
            instance = new AvailableTiles();
        }
        return instance;
    }
 
    public void ResetAvailableTiles()
    {
        availableTiles.Clear();   
    }

    /// <summary>
    /// Duplicate keys are ignored, so the first controller added for a key stays until it is
    /// removed.
    /// </summary>
    public void AddTile(string key, TileController val)
    {
        if(!availableTiles.ContainsKey(key))
            availableTiles.Add(key, val);
    }

    public void RemoveTile(string key)
    {
        if(availableTiles.ContainsKey(key))
            availableTiles.Remove(key);

    }
    
    public void CheckNextTile(string currentProcessingKey)
    {
        // An empty registry, or one holding only the current key, ends with the skip container
        // closed.
        if(availableTiles.Count > 0)
        {
            var tileToShow = GetClosestTile(currentProcessingKey);
            if(tileToShow != null)
            {
                ShowTileInfo(tileToShow);
                SkipContainerController.GetInstance().ShowNextTileOption(tileToShow);
            }
            else {
                SkipContainerController.GetInstance().CloseSkipContainer();
            }
        }else
        {
            SkipContainerController.GetInstance().CloseSkipContainer();
        }
    }
        
    private TileController GetClosestTile(string currentProcessingKey)
    {
        return FindTile(currentProcessingKey);
    }

    private TileController FindTile(string processingTileName)
    {
        var TileController = FindTileInternally(processingTileName);

        if(TileController == null)
        {
            TileController = FindTileExternally(processingTileName);
        }   

        return TileController;
    }
    
    /// <summary>
    /// Returns whichever other key the dictionary enumerates first; Dictionary does not define its
    /// enumeration order, so any other tile may come back.
    /// </summary>
    private TileController FindTileExternally(string processingTile)
    {
        
        foreach(string k in availableTiles.Keys)
        {
            
            if(k != processingTile)
            {
                return availableTiles[k];
            }
        }
        return null;
    }

    /// <summary>
    /// Expects a non-empty key, because Remove(length - 1) on an empty string throws.
    /// </summary>
    private TileController FindTileInternally(string processingTile)
    {
        string tempProcessingTileName = processingTile;
        int length = tempProcessingTileName.Length;
        TileController foundTileController = null;
        
        for(int i=1; i<10; i++)
        {
            // Each pass replaces only the last character with i, e.g. "Field3" tries "Field1" and
            // "Field2", skips itself, then tries "Field4" to "Field9", returning the first one
            // registered.
            tempProcessingTileName = tempProcessingTileName.Remove(length - 1);
            tempProcessingTileName = tempProcessingTileName.Insert(length - 1, i + "");
            
            if(!tempProcessingTileName.Equals(processingTile) && availableTiles.ContainsKey(tempProcessingTileName))
            { 
                return availableTiles[tempProcessingTileName];
            }
        }
        return foundTileController;
    }

    private void ShowTileInfo(TileController tileController)
    {
        tileController.ShowTileIndication();
        // Time left is split into whole minutes, passed to ShowProperTimeFormat, and remaining
        // seconds; 125 seconds gives minutes 2 and "5s".
        GameController.DisplayOnScreenMessage(GFUtil.GetPresentableName(tileController.tileModel.harvestItemName) + "\n" + Localization.Get("Time Left") + ": " + ((int)tileController.timeLeftToComplete / 60).ShowProperTimeFormat() + (int)tileController.timeLeftToComplete % 60 + "s",  tileController.gameObject.transform.position.x, tileController.gameObject.transform.position.y);
    }
}
