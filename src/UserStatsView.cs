/*
 * Shows a farm info panel with a level tab and a stats tab, for the player or a visited neighbour.
 * Start sets the farm title, opens one tab and fills the stats labels once from the server stats
 * map, after which the click handlers only switch tabs.
 */
using UnityEngine;


public class UserStatsView : MonoBehaviour {
	
	public GameObject levelTab;
	public GameObject statsTab;
	
	public UILabel planeCount;
	public UILabel visitCount;
	public UILabel rssCount;
	public UILabel followerCount;

	public UISprite levelSprite;
	public UISprite statsSprite;
	
	/// <summary>
	/// The active tab's sprite gets colorON and the other gets colorOFF.
	/// </summary>
	Color colorOFF = new Color(0.75f, 0.5f, 0.25f);
	Color colorON = new Color(1f, 0.95f, 0.7f); 

	public UILabel farmName;
	public UILabel nextLevelLabel;

	
	void Start () {

		if(GameController.GetGameDataController().IsOnFriend)
			farmName.text =  GameStateManager.Instance().Neighbour.UserName + "'s Farm";
		else
			farmName.text =  GameStateManager.Instance().User.UserName + "'s Farm";
	
		if(GameController.GetGameDataController().IsOnFriend)
		{
			ShowStatsTab();
			// On a friend's farm the level sprite's collider is switched off, so taps on it no
			// longer register.
			DisableLevelTab();
		}
		else{
			ShowLevelTab();
		}
		
		PopulateUserStatsInfo();

	}

	void DisableLevelTab()
	{
		levelSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	void PopulateUserStatsInfo() {

		// When the map is null, the labels keep their existing text.
		if(ServerGameManager.getInstance().UserStasMap != null) {

			ELMap statsMap = ServerGameManager.getInstance().UserStasMap;

			rssCount.text = statsMap.GetIntValueForKey("max_rss_revenue",0) + "";

			visitCount.text = statsMap.GetIntValueForKey("max_user_visit",0) + "";

			planeCount.text = statsMap.GetIntValueForKey("max_plane_delev",0) + "";

			followerCount.text = ServerGameManager.getInstance().FollowerCountForUserStats +"";
		}
	}

	public void LevelItemOnClick() {
		ShowLevelTab();
	}
	
	public void UserStatsOnClick() {
		ShowStatsTab();
	}

	void ShowLevelTab() {
		
		// Uses the player's level plus one, so level 4 gives "(5 )".
		nextLevelLabel.text = "Reach the next Level ("+ (GameStateManager.Instance().User.Level + 1)+" ) to unlock:";

		levelTab.SetActive(true);
		statsTab.SetActive(false);	

		levelSprite.color = colorON;
		statsSprite.color = colorOFF;
	
	}

	void ShowStatsTab() {
		
		levelTab.SetActive(false);
		statsTab.SetActive(true);

		levelSprite.color = colorOFF;
		statsSprite.color = colorON;
	}

}
