/// <summary>
/// Holds one leaderboard entry. The ELMap constructor reads user_id, user_name, userDisplayName,
/// score and user_level, and uses empty strings, score 0 and level 1 for missing keys.
/// </summary>
public class LbItemModel  {
	public   string  userId;
	public   string  userName;
	public   string  displayName;
	public   int     level;
	public   int     score;
	

	public LbItemModel () {
		userId = string.Empty;
		userName = string.Empty;
		displayName = string.Empty;
		score = 0;
		level = 1;
	}
	
	public LbItemModel (string aUserId, string username, int aScore, string aDName, int aLevel) {
		userId   = aUserId;
		userName = username;
		score    = aScore;
		displayName    = aDName;
		level    = aLevel;
	}
	
	public LbItemModel (ELMap map) {
		userId   = map.GetStringValueForKey("user_id",string.Empty);
		userName = map.GetStringValueForKey("user_name",string.Empty);
		displayName = map.GetStringValueForKey("userDisplayName", string.Empty);
		score    = map.GetIntValueForKey("score",0);
		level    = map.GetIntValueForKey("user_level",1);
	}
}
