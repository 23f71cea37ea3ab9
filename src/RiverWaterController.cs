/*
 * Tags the tappable water item, whose taps RiverController answers by spawning a random effect.
 */
using UnityEngine;

public class RiverWaterController : RiverItemBase 
{
	public override RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.RiverWater; } }
}
