/*
 * Maps an in-game achievement name plus a stage digit to a Google Play Games achievement id and
 * unlocks that id through Prime31's PlayGameServices. The lookup table is built lazily by init the
 * first time UpdateGoogleAchievement runs, so the table is never touched before it exists.
 * UpdateGoogleAchievement turns a reached stage number into a key suffix.
 * CheckForUnlockedAchievements replays the progress loaded from the server, so tiers the player
 * already reached are unlocked on Google as well.
 */
using UnityEngine;
using System;
using Prime31;
using System.Collections.Generic;

public static class AchievementMapperFroGoogle{

	static Dictionary<string ,string> achievementMapperGoogle = null;
	
	private static void init(){
		// Returns at once once the table is built, so the table is filled only on the first call.
		if(achievementMapperGoogle != null) return;
		
		Debug.Log("init is called");
		achievementMapperGoogle = new Dictionary<string, string>();
		achievementMapperGoogle.Add("WeedBoss1","ACHIEVEMENT_ID_01");
		achievementMapperGoogle.Add("WeedBoss2","ACHIEVEMENT_ID_02");
		achievementMapperGoogle.Add("WeedBoss3","ACHIEVEMENT_ID_03");
		achievementMapperGoogle.Add("GreenThumbs1","ACHIEVEMENT_ID_04");
		achievementMapperGoogle.Add("GreenThumbs2","ACHIEVEMENT_ID_05");
		achievementMapperGoogle.Add("GreenThumbs3","ACHIEVEMENT_ID_06");
		achievementMapperGoogle.Add("CakeBoss1","ACHIEVEMENT_ID_07");
		achievementMapperGoogle.Add("CakeBoss2","ACHIEVEMENT_ID_08");
		achievementMapperGoogle.Add("CakeBoss3","ACHIEVEMENT_ID_09");
		achievementMapperGoogle.Add("LordOfTheSky1","ACHIEVEMENT_ID_10");
		achievementMapperGoogle.Add("LordOfTheSky2","ACHIEVEMENT_ID_11");
		achievementMapperGoogle.Add("LordOfTheSky3","ACHIEVEMENT_ID_12");
		achievementMapperGoogle.Add("SkunkFarmer1","ACHIEVEMENT_ID_13");
		achievementMapperGoogle.Add("SkunkFarmer2","ACHIEVEMENT_ID_14");
		achievementMapperGoogle.Add("SkunkFarmer3","ACHIEVEMENT_ID_15");
		achievementMapperGoogle.Add("LandOwner1","ACHIEVEMENT_ID_16");
		achievementMapperGoogle.Add("LandOwner2","ACHIEVEMENT_ID_17");
		achievementMapperGoogle.Add("LandOwner3","ACHIEVEMENT_ID_18");
		achievementMapperGoogle.Add("MoonShiner1","ACHIEVEMENT_ID_19");
		achievementMapperGoogle.Add("MoonShiner2","ACHIEVEMENT_ID_20");
		achievementMapperGoogle.Add("MoonShiner3","ACHIEVEMENT_ID_21");
		achievementMapperGoogle.Add("ShroomFarmer1","ACHIEVEMENT_ID_22");
		achievementMapperGoogle.Add("ShroomFarmer2","ACHIEVEMENT_ID_23");
		achievementMapperGoogle.Add("ShroomFarmer3","ACHIEVEMENT_ID_24");
		achievementMapperGoogle.Add("MoonshineLegend1","ACHIEVEMENT_ID_25");
		achievementMapperGoogle.Add("MoonshineLegend2","ACHIEVEMENT_ID_26");
		achievementMapperGoogle.Add("MoonshineLegend3","ACHIEVEMENT_ID_27");
		// These keys contain a space, so the achievement Name read from the metadata must contain
		// the same space for the lookup to match.
		achievementMapperGoogle.Add("Boat Orders1","ACHIEVEMENT_ID_28");
		achievementMapperGoogle.Add("Boat Orders2","ACHIEVEMENT_ID_29");
		achievementMapperGoogle.Add("Boat Orders3","ACHIEVEMENT_ID_30");
		achievementMapperGoogle.Add("Boat Shipment1","ACHIEVEMENT_ID_31");
		achievementMapperGoogle.Add("Boat Shipment2","ACHIEVEMENT_ID_32");
		achievementMapperGoogle.Add("Boat Shipment3","ACHIEVEMENT_ID_33");
		
		
	}
	
	public static void UpdateGoogleAchievement (string name, int stage)
	{
		
		init();
		// Stage numbers count reached tiers plus one, so the suffix is stage-1, and anything above
		// 3 is clamped to 3. For example, stage 2 becomes "WeedBoss1", and stage 5 becomes
		// "WeedBoss3". Stage 1 gives suffix 0, which has no entry.
		int intendedStage = stage-1;
		if(intendedStage  > 3) {
			intendedStage = 3;
		}
		
		string id = name + intendedStage;
		
		string outId = string.Empty;
		// On a missing key, TryGetValue sets outId to null, and the check below then skips the
		// unlock.
		achievementMapperGoogle.TryGetValue(id, out outId);
		Debug.LogError("MAPPER NAME : "+id +"   --outId : " + outId);
		// Every id in the table is longer than 3 characters, so any key that was found passes this
		// check.
		if (outId != null && outId.Length > 3) {
			PlayGameServices.unlockAchievement(achievementMapperGoogle[id] ,true);
		}
	}
	
	public static void CheckForUnlockedAchievements(UserAchievement [] achievementListFromServer){
		// A user with no achievements on the server has a null list (ServerGameManager.PopulateAchievements).
		if (achievementListFromServer == null) return;
		// Null slots in the server list are skipped.
		foreach (UserAchievement uAch in achievementListFromServer) {
			if (uAch != null) {
				UpdateAlreadyCompletedAchievementsOnGoogle(uAch);
			}
		}
	}
	
	private static void UpdateAlreadyCompletedAchievementsOnGoogle(UserAchievement achObj){
		// The achievement name comes from the metadata entry with this id. If there is no such
		// entry, the name stays empty and no unlock happens.
		int achId = achObj.metaModelId;
		string achievementName = string.Empty;
		
		AchievementMeta currentAch = AchievementsManager.getInstance().getAchievementById(achId);
		
		if(currentAch!=null){
			achievementName = currentAch.Name;
		}
		
		// Each reached tier is unlocked again, from the lowest up. Stage 2 unlocks tier 1, stage 3
		// unlocks tiers 1 and 2, and stage 4 unlocks all three. Stage 1 and any other value unlock
		// nothing.
		if(achObj.currentStage == 2 && !achievementName.Equals(string.Empty)){
			UpdateGoogleAchievement(achievementName,2);
		}
		else if (achObj.currentStage == 3 && !achievementName.Equals(string.Empty)) {
			UpdateGoogleAchievement(achievementName,2);
			UpdateGoogleAchievement(achievementName,3);
		}
		else if (achObj.currentStage == 4 && !achievementName.Equals(string.Empty)) {
			UpdateGoogleAchievement(achievementName,2);
			UpdateGoogleAchievement(achievementName,3);
			UpdateGoogleAchievement(achievementName,4);
		}
		
	}
}
