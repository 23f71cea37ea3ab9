/*
 * Tags a river child as the SplashSmall effect that RiverController clones.
 */
using UnityEngine;

public class Splash_small : RiverItemBase 
{
	public override RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.SplashSmall; } }
}
