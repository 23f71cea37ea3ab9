/*
 * Gathers a player's locally saved game data so it can be sent to the server in one piece. The
 * constructor calls one reader per kind of data. Each reader checks for its text file under
 * GFConstants.SAVED_DATA_PATH (or, for the boat, a PlayerPrefs entry), reads it whole and stores
 * the raw string in a shared Hashtable under the key the server state uses for that kind. Text of
 * five characters or fewer is skipped, so the table holds only data that was found. Callers
 * construct the object and then take the filled table from GetHashtable.
 */
using System.Collections;
using UnityEngine;
using System;
using System.IO;
using LitJson;

public class BackwardCompatibility
{
		/// <summary>
		/// Maps server state keys such as "gameUser" or "tiles" to the raw saved text.
		/// Hashtable.Add throws on a repeated key, but the fifteen readers each use a distinct key
		/// and each runs once per instance.
		/// </summary>
		Hashtable hashtable = new Hashtable ();

		/// <summary>
		/// All reading happens here, so the table is complete as soon as the object exists and is
		/// never refreshed afterwards.
		/// </summary>
		public BackwardCompatibility ()
		{
				PrepareAllModels ();	
		}
	
		/// <summary>
		/// Returns the live table rather than a copy, so any change the caller makes is seen by
		/// this instance too.
		/// </summary>
		public Hashtable GetHashtable ()
		{
				return hashtable;
		}

		/// <summary>
		/// The call order only sets the order of the log lines. Each reader touches only its own
		/// key, and a missing or short source just leaves that key out.
		/// </summary>
		private void PrepareAllModels ()
		{
				GetUser ();
				GetStash ();
				GetTiles ();
				GetMachines ();
				GetStoreMachines ();
				GetDecorations ();
				GetInventoryDecorations ();
				GetUserAchievements ();
				GetMysteryBox ();
				GetSpecialoffer ();
				GetBoatOrders ();
				GetFields ();
				GetPlaneOrders ();
				GetRSSModel ();
				GetBoatModel ();
		}

		private void GetUser ()
		{
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "UserModel.txt")) {
						string strUserModel = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "UserModel.txt");
						// The length check drops empty or near-empty files: a file holding "[]" (2
						// characters) or nothing adds no entry.
						if (strUserModel != null && strUserModel.Length > 5) {
								hashtable.Add ("gameUser", strUserModel);
								Debug.Log ("user:\t" + strUserModel);
						}
			
				}
		}

		private void GetStash ()
		{
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "StashItems.txt")) {
						string strStashModel = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "StashItems.txt");
						if (strStashModel != null && strStashModel.Length > 5) {
								hashtable.Add ("inventories", strStashModel);
								Debug.Log ("stash:\t" + strStashModel);
						}
				}
		}

		private void GetTiles ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "alreadyPlacedTiles.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "alreadyPlacedTiles.txt");
				
						if (dataString != null && dataString.Length > 5) {
								dataString.Replace ("alreadyPlacedTiles,", string.Empty);
								// Removes every "alreadyPlacedTiles," label from the text before
								// storing it, so "alreadyPlacedTiles,{...}" is kept as "{...}".
								dataString = dataString.Replace ("alreadyPlacedTiles,", string.Empty);
								hashtable.Add ("tiles", dataString);
								
								Debug.Log ("tiles:\t" + dataString);
						}
				}
		}
	
		private void GetMachines ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "alreadyPlacedMachine.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "alreadyPlacedMachine.txt");
						if (dataString != null && dataString.Length > 5) {
								dataString.Replace ("alreadyPlacedMachine,", string.Empty);
								// Removes the "alreadyPlacedMachine," label in the same way, and
								// stores the result under the plural key "alreadyPlacedMachines".
								dataString = dataString.Replace ("alreadyPlacedMachine,", string.Empty);
								hashtable.Add ("alreadyPlacedMachines", dataString);
								Debug.Log ("machines:\t" + dataString);
						}
				}
		}

		private void GetStoreMachines ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "machineList.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "machineList.txt");
						if (dataString != null && dataString.Length > 5) {
								// Strips the "machineList," label. The file is machineList.txt,
								// but the key stored is "machines".
								dataString = dataString.Replace ("machineList,", string.Empty);
								hashtable.Add ("machines", dataString);
								Debug.Log ("storemachines:\t" + dataString);
						}
				}
		}

		private void GetDecorations ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "decorations.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "decorations.txt");
						if (dataString != null && dataString.Length > 5) {
								// The label removed is "decorationList,", which differs from the
								// file name decorations.txt.
								dataString = dataString.Replace ("decorationList,", string.Empty);
								hashtable.Add ("decorations", dataString);
								Debug.Log ("decorations:\t" + dataString);
						}
				}
		}

		private void GetInventoryDecorations ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "InventoryDecorationList.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "InventoryDecorationList.txt");
						if (dataString != null && dataString.Length > 5) {
								// Stored exactly as read, with no label removed.
								hashtable.Add ("inventoryDecorations", dataString);
								Debug.Log ("inventoryDecoration:\t" + dataString);
						}
				}
		}

		private void GetUserAchievements ()
		{
				string dataString = string.Empty;
			
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "achievements.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "achievements.txt");
						if (dataString != null && dataString.Length > 5) {
								// Strips the "userAchievements," label and stores the rest under
								// "achievements".
								dataString = dataString.Replace ("userAchievements,", string.Empty);
								hashtable.Add ("achievements", dataString);
								Debug.Log ("Achievements:\t" + dataString);
						}
				}
		}

		private void GetMysteryBox ()
		{
				string dataString = string.Empty;
		
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "mysteryBox.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "mysteryBox.txt");
						if (dataString != null && dataString.Length > 5) {
								dataString = dataString.Replace ("mysteryBox,", string.Empty);
								hashtable.Add ("mysteryBox", dataString);
								Debug.Log ("MysteryBox:\t" + dataString);
						}
				}
		}

		private void GetSpecialoffer ()
		{
				string dataString = string.Empty;
			
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "userOffer.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "userOffer.txt");
						if (dataString != null && dataString.Length > 5) {
								// The userOffer.txt text goes in under "specialOffer" unchanged.
								hashtable.Add ("specialOffer", dataString);
								Debug.Log ("Specialoffers:\t" + dataString);
						}
				}
		}

		private void GetBoatOrders ()
		{
				string dataString = string.Empty;
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "BoatOrdersList.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "BoatOrdersList.txt");
						
						
						if (dataString != null && dataString.Length > 5) {
								hashtable.Add ("boatOrders", dataString);
								Debug.Log ("boatOrders:\t" + dataString);
						}
				}
		}

		private void GetFields ()
		{
				string dataString = string.Empty;	
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "fields.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "fields.txt");
						if (dataString != null && dataString.Length > 5) {
								hashtable.Add ("fields", dataString);
								Debug.Log ("fields:\t" + dataString);
						}
				}
		}

		private void GetPlaneOrders ()
		{
				string dataString = string.Empty;	
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "PlaneOrdersList.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "PlaneOrdersList.txt");
						if (dataString != null && dataString.Length > 5) {
								hashtable.Add ("planeOrders", dataString);
								Debug.Log ("planeorders:\t" + dataString);
						}
				}
		}

		private void GetRSSModel ()
		{
				string dataString = string.Empty;	
				if (File.Exists (GFConstants.SAVED_DATA_PATH + "RSSModel.txt")) {
						dataString = GFUtil.ReadWholeFile (GFConstants.SAVED_DATA_PATH + "RSSModel.txt");
						if (dataString != null && dataString.Length > 5) {
								// Stored under "rss_slots", the same key LoadGameState reads from
								// the server's game state.
								hashtable.Add ("rss_slots", dataString);
								Debug.Log ("rssmodel:\t" + dataString);
						}
				}
		}

		private void GetBoatModel ()
		{
				// Unlike the other readers, this one reads PlayerPrefs. A missing entry gives an
				// empty string, which then fails the length check.
				string strModel = PlayerPrefs.GetString ("BoatModel", string.Empty);
				if (strModel != null && strModel.Length > 5) {
						hashtable.Add ("boatModel", strModel);
						Debug.Log ("boat model:\t" + strModel);
				}

		}

}
