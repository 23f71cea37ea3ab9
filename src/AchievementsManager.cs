/*
 * Singleton that holds the achievement definitions parsed from the "AchievementsMeta" XML resource
 * and the player's progress array. populateAchivementsMeta must run before
 * populateUserAchievements, because the progress array is sized and back-filled from the
 * definitions. performAchievementAction adds points, detects a tier crossing, marks the reward
 * pending, fires the popup and the Google unlock, and saves through DeltaManager as JSON.
 * completedAchievements counts reached tiers, up to three per achievement, for the progress UI.
 */
using System.Xml;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

using LitJson;



public class AchievementsManager
{
	private const string ACHIEVEMENTS_XML = "AchievementsMeta";
	private const string ACHIEVEMENTS_KEY = "achievements";
	private const string ACHIEVEMENT = "achievement";

	private const string KEY_ID = "identifier";
	private const string KEY_STAGE = "stage";
	private const string KEY_REWARDS = "rewards";
	private const string KEY_XPS = "xps";
	private const string KEY_GEMS = "gems";
	private const string KEY_ITEM = "item";
	private const string KEY_DESCRIPTION = "description";
	private const string KEY_NAME = "name";
	private const string KEY_COUNT = "count";

	private List<AchievementMeta> achievementsList;
	private UserAchievement[] userAchievements;
	private static AchievementsManager sharedInstance;
	private int completedAchievements;
	private string completedAchievementName;
	/// <summary>
	/// Private, so the only instance comes from getInstance.
	/// </summary>
	private AchievementsManager ()
	{
		achievementsList = new List<AchievementMeta> ();
		completedAchievements = 0;
		GameController.ShowAchievementIcon(false);
	}

	public string CompletedAchievementName {
		get {
			return completedAchievementName;
		}
	}
	
	public UserAchievement[] UserAchievementsList{
		get{
			return userAchievements;
		}
	}

	public static AchievementsManager getInstance ()
	{
		if (null == sharedInstance) {
			sharedInstance = new AchievementsManager ();
		}
		return sharedInstance;
	}

	public int CompletedAchievements {
		get {
			return completedAchievements;
		}
	}

	/// <summary>
	/// Each achievement has three tiers. For example, 11 achievements give 33.
	/// </summary>
	public int TotalAchievements ()
	{
		if(userAchievements != null)
			return userAchievements.Length * 3;
		
		return 0;
	}
	/*
	 * rules :
	 * steps to check whether a stage is achieved
	 * 
	 * getCurrentStage(entireCount);
	 * getCurrentStage(entireCount + count);
	 * 
	 * if difference then true; else false;
	 * */
	public void performAchievementAction (achievementId Id, int count)
	{
		// The enum value must equal the identifier read from XML.
		int intId = ((int)(Id));
		AchievementMeta ach = getAchievementById (intId);
		
		if (ach != null) {
			UserAchievement uAch = getUserAchievementById (ach.Id);
			if (uAch != null) {
				// val is the new stage (2 to 4) when the added points cross a threshold, or -1
				// otherwise.
				int val = hasStageChanged (ach, uAch, count);
				if (val != -1) {
					showAchievementCompletedPopup (ach.Name, val);
					GameController.ShowAchievementIcon(true);
					// A crossing sets the stage and the pending-reward flag that AchievementsCell
					// shows as a claim button.
					uAch.currentStage = val;
					uAch.isCompleted = 1;
					updateUserAchievement (uAch);
					completedAchievements++;
				}	
				
				
				// Points are added after hasStageChanged has read the old total. Doing it earlier
				// would make the before and after stages equal.
				uAch.currentPoints = uAch.currentPoints + count;
				updateUserAchievement (uAch);
				SaveAchievementsData ();
			}
		}
		
		
	}
	
	public void SaveAchievementsData ()
	{
		// The whole progress array is serialized with LitJson and handed to DeltaManager for
		// saving.
		string json = JsonMapper.ToJson (userAchievements);
		DeltaManager.sharedDeltaManager ().UpdateObject (json, objectType.achievement);
	}

	/// <summary>
	/// Example with counts 10, 50 and 100: 8 points plus 5 gives stage 1 before and stage 2 after,
	/// so it returns 2. With no crossing, or a null argument, it returns -1.
	/// </summary>
	private int hasStageChanged (AchievementMeta ach, UserAchievement uAch, int count)
	{
		
		if (ach != null && uAch != null) {
			int totalCount = uAch.currentPoints;
			int preCount = getCurrentStage (ach, totalCount);
			int postCount = getCurrentStage (ach, totalCount + count);
			if (postCount > preCount)
				return postCount;
		}
		
		
		return -1;
		
		
	}

	/// <summary>
	/// Stage is 1 below Stages[1].count, 2 below Stages[2].count, 3 below Stages[3].count, and 4
	/// after that. All three stage keys must be present.
	/// </summary>
	private int getCurrentStage (AchievementMeta ach, int count)
	{
		if (count < ach.Stages [1].count) {
			return 1;
		} else if (count < ach.Stages [2].count) {
			return 2;
		} else if (count < ach.Stages [3].count) {
			return 3;
		} else {
			return 4;
		}
	}

	/// <summary>
	/// Linear search by id. Returns null when no definition matches.
	/// </summary>
	public AchievementMeta getAchievementById (int id)
	{
		
		foreach (AchievementMeta achiev in achievementsList) {
			if (achiev.Id == id) {
				return achiev;
			}
		}
		return null;
	}

	/// <summary>
	/// ReadToFollowing only moves forward, so each achievement's elements must appear in this
	/// order: identifier, name, stage1 (count, xps, gems, description), stage2, stage3. Entries are
	/// appended each time, so a second call adds duplicates.
	/// </summary>
	public void populateAchivementsMeta ()
	{

		TextAsset localFile = Resources.Load (ACHIEVEMENTS_XML) as TextAsset;
		XmlReader reader = XmlReader.Create (new StringReader (localFile.text));
	
		while (reader.Read ()) {
			// The do-while walks the sibling achievement elements after the first one.
			if (reader.ReadToFollowing (ACHIEVEMENT)) {
				do {
					AchievementMeta ach = new AchievementMeta ();
				  
					if (reader.ReadToFollowing (KEY_ID)) {
						ach.Id = reader.ReadElementContentAsInt ();
					}
					if (reader.ReadToFollowing (KEY_NAME)) {
						ach.Name = reader.ReadElementContentAsString ();
					}
				
					//first stage
				  
					if (reader.ReadToFollowing ("stage1")) {
						achivementStage stage1 = new achivementStage ();
						if (reader.ReadToFollowing (KEY_COUNT)) {
							stage1.count = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_XPS)) {
							stage1.xps = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_GEMS)) {
							stage1.gems = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_DESCRIPTION)) {
							stage1.description = reader.ReadElementContentAsString ();
						}
						ach.Stages.Add (1, stage1);
					}
				
					//second stage

					if (reader.ReadToFollowing ("stage2")) {
						achivementStage stage2 = new achivementStage ();
						if (reader.ReadToFollowing (KEY_COUNT)) {
							stage2.count = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_XPS)) {
							stage2.xps = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_GEMS)) {
							stage2.gems = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_DESCRIPTION)) {
							stage2.description = reader.ReadElementContentAsString ();
						}
						ach.Stages.Add (2, stage2);
					}
				
					//third stage
					if (reader.ReadToFollowing ("stage3")) {
						achivementStage stage3 = new achivementStage ();
						if (reader.ReadToFollowing (KEY_COUNT)) {
							stage3.count = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_XPS)) {
							stage3.xps = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_GEMS)) {
							stage3.gems = reader.ReadElementContentAsInt ();
						}
						if (reader.ReadToFollowing (KEY_DESCRIPTION)) {
							stage3.description = reader.ReadElementContentAsString ();
						}
						ach.Stages.Add (3, stage3);
					}
					achievementsList.Add (ach);
				} while(reader.ReadToNextSibling (ACHIEVEMENT));
			}
		}
	}
	
	
	public void populateUserAchievements (UserAchievement[] achievementListFromServer)
	{
		
		// A new array, sized to the definition count, replaces any earlier progress.
		userAchievements = new UserAchievement[achievementsList.Count];
		
		// With no server data, every definition gets a fresh record, which is saved at once.
		if (achievementListFromServer == null || achievementListFromServer.Length < 1) {
			loadDefaultAchievements ();
		} else {
			int index = 0;
			foreach (UserAchievement uAch in achievementListFromServer) {
				if (uAch != null) {
					// Server entries beyond the definition count are dropped with an error log.
					if (index > userAchievements.Length - 1) {
						Debug.LogError (" userAchievements was created with " + userAchievements.Length + " elements, but JSON has more elements;\n ----  temp fix: break loop instead of exception and continue ---");
						break;
					}
					userAchievements [index++] = uAch;
					// The completed-tier count is rebuilt from the loaded stages.
					updateCompletedAchievements (uAch);
				}
			}
			// Definitions with no server record get a fresh one in the next free slot.
			compareAndUpdateUserAchievements ();
		}
		
		
	}

	private void updateCompletedAchievements (UserAchievement uAch)
	{
		if (uAch != null) {
			// Stage 4 adds 3, stage 3 adds 2, and stage 2 adds 1, which is the number of tiers
			// reached.
			switch (uAch.currentStage) {
			case 4:
				completedAchievements += 3;
				break;
			case 3:
				completedAchievements += 2;
				break;
			case 2:
				completedAchievements++;
				break;
			default:
				break;
			}
		}
	}

	private void compareAndUpdateUserAchievements ()
	{
		
		foreach (AchievementMeta ach in achievementsList) {
			if (!isPresentInUserAchievements (ach.Id)) {
				addToUserAchievements (ach);
			}
		}
	}

	/// <summary>
	/// The new record goes into the first null slot. If the array has no null slot, it is not
	/// added.
	/// </summary>
	private void addToUserAchievements (AchievementMeta ach)
	{
		UserAchievement uAch = new UserAchievement (ach);
		int present = 0;
		foreach (UserAchievement uach in userAchievements) {
			if (uach == null) {
				break;
			}
			present++;
		}
		if (userAchievements.Length > present) {
			userAchievements [present] = uAch;
		}
	}
	
	
	private bool isPresentInUserAchievements (int id)
	{
		foreach (UserAchievement uAch in userAchievements) {
			if (uAch != null && uAch.metaModelId == id) {
				return true;
			}
		}
		
		return false;
	}

	private void loadDefaultAchievements ()
	{
		int i = 0;
		foreach (AchievementMeta ach in achievementsList) {
			UserAchievement uAch = new UserAchievement (ach);
			userAchievements [i++] = uAch;
		}
		SaveAchievementsData ();
	}

	private UserAchievement getUserAchievementById (int id)
	{
		// Reads metaModelId on every slot without a null check, so the array must be filled before
		// performAchievementAction runs.
		foreach (UserAchievement uAch in userAchievements) {
			if (uAch.metaModelId == id) {
				return uAch;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces every slot whose metaModelId matches with the given object.
	/// </summary>
	public void updateUserAchievement (UserAchievement updatedAch)
	{
		int present = 0;
		foreach (UserAchievement uAch in userAchievements) {
			if (uAch != null && uAch.metaModelId == updatedAch.metaModelId) {
				userAchievements [present] = updatedAch;
			}
			present++;
		}
	}
	
	
	private void showAchievementCompletedPopup (string _name, int _stage)
	{
		// Stored for AchievementsCompleted, which reads it when the additive scene below starts.
		completedAchievementName = _name;
		GameController.ShowAchievementIcon(true);
		AchievementMapperFroGoogle.UpdateGoogleAchievement (_name, _stage);
		AudioBox.PlayAudio ("levelup");
		Application.LoadLevelAdditive ("AchievementCompleted");
	}
}
