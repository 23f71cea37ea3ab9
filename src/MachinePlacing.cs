/// <summary>
/// The nested Current class holds, in static fields shared across the program, the sprite, cost,
/// experience, name, sprite count and unlock and upgrade times of a machine to place.
/// </summary>
public class MachinePlacing {

	public Current current;
	
	public class Current{
		public static bool dragging;
		public static string spriteName=null;
		public static string iconSpriteName=null;
		public static int cashCost;
		public static int diamondCost;
		public static int expOnPlace;
		public static int numberOfSprites;
		public static string machineName=null;
		public static int unlockingMinutes=0;
		public static int unlockingHours=0;
		public static int upgradingMinutes=0;
		public static int upgradingHours=0;

	}	 
}
