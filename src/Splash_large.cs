/*
 * Tags a river child as the SplashLarge effect that RiverController clones.
 */
using UnityEngine;

public class Splash_large : RiverItemBase 
{
	public override RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.SplashLarge; } }

}
