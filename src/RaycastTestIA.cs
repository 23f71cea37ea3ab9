/*
 * Lets the player harvest, seed or collect trees by dragging: every frame while a drag is in
 * progress, it casts a ray from the mouse through the main camera and acts on the objects hit.
 */
using UnityEngine;

public class RaycastTestIA : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (GameController.isHarvestingActive || GameController.isSeedingActive) {
			
			if( GameController.TilePlacing.Current.dragging )
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Only the nearest hit counts here, and its collider name must contain TileHold.
				// If harvesting and seeding are both on, the tile is harvested first and then
				// TryPlaceTile runs on it.
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.name.Contains ("TileHold")) {
						if( GameController.isHarvestingActive )
						{
							TileController tileControllerScript = (TileController)hit.collider.gameObject.GetComponent<TileController>();
							// Tiles whose sprite is tile_empty or tile_akker_empty are skipped
							// even when marked ready.
							if( tileControllerScript.readyToHarv && tileControllerScript.tileModel.spriteName != "tile_empty" && tileControllerScript.tileModel.spriteName != "tile_akker_empty" )
							{
								tileControllerScript.TryHarvTile();
							}
						}
						if( GameController.isSeedingActive )
						{
							TileController tileControllerScript = (TileController)hit.collider.gameObject.GetComponent<TileController>();
							tileControllerScript.TryPlaceTile();
						}
					}
				}
			}
		}


		if (GameController.isTreeHarvestingActive  )
		{
			if( TreePlacing.Current.dragging )
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// RaycastAll is used so that a tree is still found when other colliders lie in
				// front of it.
				RaycastHit [] hit = Physics.RaycastAll( ray );
				foreach (RaycastHit item in hit)
				{
					if (item.collider.name.Contains ("TreePrefab")) {
						TreeController _controller = (TreeController)item.collider.gameObject.GetComponent<TreeController>();
						if( _controller != null )
						{	
							if( GameController.isTreeHarvestingActive && _controller.isReadyToHarv )
							{
								_controller.CollectTreeItemsAndSetNextState();
							}
						}	
					}
				}
			}
			
		}
	}
}
