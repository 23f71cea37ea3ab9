/// <summary>
/// Holds a friend's id and name with an order index; the three-argument constructor sets all three
/// fields.
/// </summary>
public class BoatHelperModel 
{

		public string friendId;
		public string friendName;
		public int orderIndex;

		public BoatHelperModel()
		{
		}

		public BoatHelperModel (int orderindex, string friendid, string friendname)
		{
				orderIndex = orderindex;
				friendId = friendid;
				friendName = friendname;
		}
}
