/// <summary>
/// Data for one boat order. The parameterized constructor raises expearn and coinsearn by 35%,
/// rounding through Convert.ToInt32 (20 becomes 27), and takes cid from GameStateManager. The empty
/// constructor leaves every field at its default.
/// </summary>
public class BoatOrderModel
{
		public int offerId;
		public int expEarn;
	public int coinsEarn;
		public int cid;
		public string itemName;
	public int quantityRequired;
	public int isCompleted;
	public int isPutOnHelp;
	public string friendId;


	public BoatOrderModel()
		{
		}
	public BoatOrderModel (int id, int expearn, int coinsearn, string itemname, int quantityreq, int iscompleted, int isputonhelp = 0, string friendid = "")
		{
				offerId = id;
				expEarn = System.Convert.ToInt32 (expearn + expearn*0.35f);
		coinsEarn = System.Convert.ToInt32(coinsearn + coinsearn*0.35f);
				itemName = itemname;
		quantityRequired = quantityreq;
		isCompleted = iscompleted;
		isPutOnHelp = isputonhelp;
		friendId = friendid;
		cid = GameStateManager.Instance().getClientId();
		}
}
