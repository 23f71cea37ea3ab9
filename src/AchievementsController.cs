/*
 * Builds the achievements screen. It makes one cell prefab per user achievement under the grid and
 * scrolls to the first row with a pending reward. It fills the overall progress bar and label, and
 * moves claimedReward up one parent. It also shows the Play Games button only when the player is
 * signed in.
 */
using System;
using UnityEngine;
using Prime31;

public class AchievementsController : MonoBehaviour
{
	
	private const string ACHIEVEMENTS_CELL_PREFAB = "Prefabs/AchievementsCell";

	[SerializeField]
	private GameObject claimedReward;
	
	[SerializeField]
	private UIGrid grid;
	
	[SerializeField]
	private UIScrollView scrolView;
	
	[SerializeField]
	private UIProgressBar slider;
	
	[SerializeField]
	private UILabel countLabel;
	
	[SerializeField]
	private GameObject googleAchievementButton;
	
	void Start ()
	{
		populateAchivements ();
		
		ChangePosition ();
		if(PlayGameServices.isSignedIn()){		
			googleAchievementButton.SetActive(true);
		}
		else {		
			googleAchievementButton.SetActive(false);		
		}
		
	}
	
	private void populateAchivements ()
	{
		UserAchievement[] array = AchievementsManager.getInstance ().UserAchievementsList;
		
		int i = 0;
		int markY = 0;
		bool isVoid = true;
		// Null slots in the user array get no row.
		foreach (UserAchievement ach in array) {
			if (ach != null) {
				GameObject _cell = Instantiate(Resources.Load(ACHIEVEMENTS_CELL_PREFAB)) as GameObject; 
				_cell.transform.parent = grid.transform;
				_cell.GetComponent<UIDragScrollView>().scrollView = scrolView;
				AchievementsCell cell = _cell.GetComponent<AchievementsCell> ();
				Debug.Log(i++);
				if (cell != null) {
					cell.init (ach, scrolView);
				}	
				if (ach.isCompleted == 1)
					isVoid = false;
				// markY grows by one row height for each row before the first completed one.
				// isVoid turns false before the check, so the completed row itself is not counted.
				// For example, completion at the third row gives markY 188.
				if (isVoid) // Do not move even on clicking claim
					markY += 94; // because height of cell is 94 
			}
		}
		grid.Reposition ();
		if (!isVoid)
			SpringPanel.Begin(scrolView.gameObject, new Vector3(0,markY,0), 1.1f);
		
		float totalUserAchievements = AchievementsManager.getInstance ().CompletedAchievements;
		float allAchievements = AchievementsManager.getInstance ().TotalAchievements ();
		// Stages reached over three per achievement. For example, 4 reached across 11 achievements
		// gives 4/33.
		slider.value = totalUserAchievements / allAchievements;
		countLabel.text = "Overall Progress "+totalUserAchievements + "/" + allAchievements;
	}
	
	//Change the parent of this label as levels will be destoryed. 
	private void ChangePosition ()
	{
		claimedReward.transform.parent = gameObject.transform.parent;
	}
	
}
