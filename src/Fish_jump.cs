/*
 * Tags a river child as the FishJump effect that RiverController clones.
 */
using UnityEngine;

public class Fish_jump : RiverItemBase 
{
	public override RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.FishJump; } }
}
