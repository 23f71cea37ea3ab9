/*
 * Renders one row of the achievements list from a UserAchievement and its metadata. init picks
 * which stage's rewards, description and target count to show, and shows the claim button when a
 * reward is pending. claimRewards grants the just-reached stage's xp and gems, clears the pending
 * flag, saves, and re-runs init. It also floats two reward labels, found by scene object name, up
 * from the claim button. The medal tooltip is opened by the showMedal methods and closed by a
 * frame countdown in Update.
 */
using UnityEngine;

public class AchievementsCell : MonoBehaviour
{
	private GameObject claimedGems;
	private GameObject claimedXps;
	
	[SerializeField]
	private UILocalize _name;
	[SerializeField]
	private UILocalize description;
	[SerializeField]
	
	private UILabel points;
	
	[SerializeField]
	private UILabel gems;
	
	[SerializeField]
	private UILabel xps;
	
	[SerializeField]
	private UIProgressBar progressBar;
	
	[SerializeField]
	private UISprite firstStage;
	
	[SerializeField]
	private UISprite secondStage;
	
	[SerializeField]
	private UISprite thirdStage;

	[SerializeField]
	private GameObject claimBtn;

	private UserAchievement uAchievement;
	private AchievementMeta _metaModel;
	
	[SerializeField]
	private UILabel medalDescription;
	
	[SerializeField]
	private GameObject medalToolTip;
	
	private int medalTimer;
	
	/// <summary>
	/// Can be called again on the same cell, as claimRewards does, so it always rewrites the labels
	/// from the current state.
	/// </summary>
	public void init (UserAchievement achievement, UIScrollView scrolView = null)
	{
		transform.localScale = new Vector3(1,1,1);
		uAchievement = achievement;
		transform.localPosition = Vector3.zero;
		AchievementMeta meta = AchievementsManager.getInstance ().getAchievementById (achievement.metaModelId);
		if (meta != null) {
			_metaModel = meta;
			_name.key = meta.Name;
			// Stages 1 to 3 still have a next target. Stage 4 means all three tiers are reached
			// and is handled in the else branch.
			if (achievement.currentStage <= 3) {
				
				if(uAchievement.isCompleted == 1)
				{
					
					// With a pending reward, currentStage-1 is the tier just reached. For example,
					// currentStage 2 reads Stages[1]'s gems and xp.
					achivementStage currentStage = meta.Stages [achievement.currentStage-1]; 
					gems.text = currentStage.gems+"";
					xps.text = currentStage.xps+"";
					description.key = currentStage.description;
				}
				else
				{
					// Without a pending reward, the row shows the next target tier. For example,
					// currentStage 1 shows Stages[1].
					gems.text = meta.Stages [achievement.currentStage].gems+"";					
					xps.text = meta.Stages [achievement.currentStage].xps+"";
					description.key = meta.Stages [achievement.currentStage].description;
				}
				// Progress is measured against the next tier's count. For example, 30 points
				// toward a count of 50 shows "30/50" and a bar value of 0.6.
				points.text = achievement.currentPoints + "/" +meta.Stages [achievement.currentStage].count;
				float val = (float)achievement.currentPoints/(float)meta.Stages [achievement.currentStage].count;
				
				progressBar.value = val;
				
			} else {
				// A finished achievement shows the last tier's rewards and a full bar. The count
				// text is replaced by "100%" right after.
				gems.text = meta.Stages [3].gems+"";
				xps.text = meta.Stages [3].xps+"";
				points.text = meta.Stages [3].count+"";
				progressBar.value = 1;
				points.text = "100%";
				
			}
		}
		// Medal sprites: stage 1 hides all three, stage 2 shows only the first, stage 3 shows the
		// first two, and stage 4 shows all three.
		switch (achievement.currentStage) {
		
		case 1:
			firstStage.gameObject.SetActive (false);
			secondStage.gameObject.SetActive (false);
			thirdStage.gameObject.SetActive (false);
			break;
		case 2:
			thirdStage.gameObject.SetActive (false);
			secondStage.gameObject.SetActive(false);
			break;
		case 3:
			thirdStage.gameObject.SetActive (false);
			break;
		default:
			break;
		}
		
		// A pending reward hides the progress bar's parent. OnAnimationDone turns it back on after
		// a claim.
		if (achievement.isCompleted == 1) {
			progressBar.transform.parent.gameObject.SetActive (false);
			claimBtn.SetActive (true);
		}
		
	}

	public void claimRewards ()
	{
		AudioBox.PlayAudio ("speedup");
		// The flag is cleared before the init call below, so the row redraws showing the next
		// target instead of the claim state.
		uAchievement.isCompleted = 0;
		AchievementMeta meta = AchievementsManager.getInstance ().getAchievementById (uAchievement.metaModelId);
		// Rewards come from the tier just reached, currentStage-1, and match what init displayed.
		int xps = meta.Stages [uAchievement.currentStage -1].xps;
		int gems = meta.Stages [uAchievement.currentStage -1].gems;
		GameController.AddData ("exp", xps);
		GameController.AddData ("diamonds", gems);
		
		PlayDiamondAnimation(gems+"");
		PlayXpAnimation(xps+"");
		AchievementsManager.getInstance ().updateUserAchievement (uAchievement);
		AchievementsManager.getInstance ().SaveAchievementsData ();
		claimBtn.SetActive(false);
		// Only stages up to 3 have a next tier to describe.
		if (uAchievement.currentStage <= 3) {
			description.key = meta.Stages[uAchievement.currentStage].description;
		}
		GameController.ShowAchievementIcon(false);
		init (uAchievement);
		// Rows are laid out by a UIGrid on the parent, when one is present.
		UIGrid grid = transform.parent.GetComponent<UIGrid>();
		if(grid!=null)
			grid.Reposition();
		
		
	}
	
	
	/// <summary>
	/// Places the shared "claimedgems" object just left of the claim button and tweens it 50 local
	/// units up over 3 seconds. It then parks the object far off screen.
	/// </summary>
	private void PlayDiamondAnimation (string gems)
	{	
		claimedGems = GameObject.Find("claimedgems");
		ClaimedRewards script = claimedGems.GetComponent<ClaimedRewards>();		
		script.SetDiamonds(gems);		
		
		claimedGems.transform.position =  new Vector2(claimBtn.transform.position.x - 0.1f, claimBtn.transform.position.y );
		
		Vector3 targetPosition = new Vector3( claimedGems.transform.localPosition.x , claimedGems.transform.localPosition.y + 50f, 0f );
		LeanTween.moveLocal (claimedGems,targetPosition , 3f).setEase(LeanTweenType.easeInSine).setOnComplete (HideDiamond);
	}
	
	private void HideDiamond ()
	{
		claimedGems.transform.position =  new Vector3 (1000f,1000f,0f );
	}
	
	private void HideXps ()
	{
		claimedXps.transform.position =  new Vector3 (1000f,1000f,0f );
	}
	
	/// <summary>
	/// Same as the gem animation, but for "claimedxps" and offset to the right. Its completion also
	/// restores the progress bar.
	/// </summary>
	private void PlayXpAnimation (string xps)
	{
		claimedXps = GameObject.Find("claimedxps");
		ClaimedRewards script = claimedXps.GetComponent<ClaimedRewards>();		
		script.SetXps(xps);	
		
		claimedXps.transform.position =  new Vector2(claimBtn.transform.position.x+0.3f , claimBtn.transform.position.y ); 
		
		Vector3 targetPosition = new Vector3(claimedXps.transform.localPosition.x, claimedXps.transform.localPosition.y + 50f, 0f );
		LeanTween.moveLocal (claimedXps,targetPosition , 3f).setEase(LeanTweenType.easeInSine).setOnComplete (OnAnimationDone);
	}
	
	private void OnAnimationDone ()
	{
		progressBar.transform.parent.gameObject.SetActive (true);
		HideXps();
	}
	
	
	/// <summary>
	/// Each medal tooltip reads the description of its own tier (Stages 1, 2 or 3) and sits at its
	/// own x offset. It stays visible for 100 Update frames.
	/// </summary>
	public void showMedal1Info ()
	{
		medalToolTip.SetActive(false);
		if(_metaModel != null){
			medalDescription.text = Localization.Get(_metaModel.Stages[1].description);
			medalToolTip.transform.localPosition = new Vector3(20,0,0);
			medalToolTip.SetActive(true);
			
			medalTimer = 100;
		}
	}
	
	public void showMedal2Info ()
	{
		medalToolTip.SetActive(false);
		if(_metaModel != null){
			medalDescription.text = Localization.Get(_metaModel.Stages[2].description);
			medalToolTip.transform.localPosition = new Vector3(40,0,0);
			medalToolTip.SetActive(true);
			
			medalTimer = 100;
		}
	}
	
	public void showMedal3Info ()
	{
		medalToolTip.SetActive(false);
		if(_metaModel != null){
			medalDescription.text = Localization.Get(_metaModel.Stages[3].description);
			medalToolTip.transform.localPosition = new Vector3(80,0,0);
			medalToolTip.SetActive(true);
			
			medalTimer = 100;
		}
	}
	
	void Update ()
	{
		// Counts down once per frame. At zero, the tooltip is hidden on every frame.
		if(medalTimer > 0) {
			medalTimer--;
		} else {
			medalToolTip.SetActive(false);
		}
	}
}
