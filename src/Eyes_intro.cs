/*
 * Tags a river child as the EyesIntro effect that RiverController clones.
 */
using UnityEngine;

public class Eyes_intro : RiverItemBase 
{
	public override RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.EyesIntro; } }
	
}
