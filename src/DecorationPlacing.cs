//class used to hold informationof the decoration which is going to place.
public class DecorationPlacing  
{
	
	public Current current;
	
	public class Current{
		public static bool dragging=false;
		public static string spriteName=null;
		public static string iconSpriteName=null;
		public static int cashCost=0;
		public static int diamondCost=0;
		public static int expOnPlace=0;
		public static bool isAnimated=false;
        public static bool isFromInventory = false;
        public static string decorationName=null;
	}	 
}
