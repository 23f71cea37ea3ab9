//From this class, we are able to get the information about the tree, if the tree is about to place
public class TreePlacing {
	public Current current;
	
	public class Current{
		public static bool isHarvesting=false;
		public static bool isHelping=false;
		public static bool isRemoving=false;
		
		
		public static bool dragging=false;
		public static string spriteName=null;
		public static string iconSpriteName=null;
		public static int cashCost=0;
		public static int diamondCost=0;
		public static int expOnPlace=0;
		public static int expOnHarvest=0;
		public static string harvestItemName=null;
		public static int harvestItemVal1=0;
		public static int harvestItemVal2=0;
		public static int harvestItemVal3=0;
		public static int harvestItemVal4=0;
		public static int HoursToComplete=0;
		public static int MinutesToComplete=0;
		public static int numberOfSprites=0;
		public static string treeName=null;
		
	}	 


    
}
