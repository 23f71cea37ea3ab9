/*
 * Lazily created singleton that decides, when checkConditionToShowPopUp runs, whether to show the
 * special offer. It loads offer settings from a JSON resource, picks the offer for the stored
 * spending behaviour, and restores the user model from the given map. A first run creates an
 * offer. After that, sessions are counted up to a threshold. The offer is then shown up to an
 * appearance limit, followed by a cooldown measured in days, and the cycle repeats. State changes
 * are saved to both ServerGameManager and DeltaManager. offerExpired resets the model and
 * broadcasts SpecialOfferExpired.
 */
using System;
using System.Collections;
using UnityEngine;
using Utils;

public class SpecialOfferManager
{
	
		private SpecialOfferManager ()
		{
			specialOfferMeta = new SpecialOfferMeta ();
			specialOfferModel = new SpecialOfferModel ();

		}

		private static SpecialOfferManager sharedInstance = null;

		public static SpecialOfferManager getInstance ()
		{
			if (sharedInstance == null)
				sharedInstance = new SpecialOfferManager ();

			return sharedInstance;
		}

		private const string META_JSON_PATH = "SpecialOfferMeta";
		private SpecialOfferMeta specialOfferMeta;
		private SpecialOfferModel specialOfferModel;
		private Offer offerForUser;
		private bool isFirstTime = false;
		/// <summary>
		/// Set to true by the popup just before it starts an in-app purchase.
		/// </summary>
		public static bool goneForInApp = false;

		// Meta
		private void loadMetaFromJson ()
		{
			TextAsset asset = Resources.Load (META_JSON_PATH) as TextAsset;
			string jsonText = asset.text;
			Hashtable map = JsonSerializer.Decode (jsonText) as Hashtable;
			ELMap elmap = new ELMap (map);
	

			// Only the "specialOffer" subtree feeds the settings; if it is missing, the settings
			// keep their defaults.
			elmap = elmap.GetProperty ("specialOffer") as ELMap;
			if (elmap != null) {
				specialOfferMeta.populate (elmap);
			}

			// Falls back to "nonpaying" when no spending behaviour is stored; offerForUser is null
			// when no offer matches.
			offerForUser = specialOfferMeta.getOfferForUser (PlayerPrefs.GetString ("spendingBehaviour", "nonpaying"));
		}

		private void loadPersistedModel (ELMap userOffer)
		{
			if (userOffer != null) {
				specialOfferModel.populate (userOffer);
			} else {
				// A null map means no offer has been saved yet, which routes the next check to
				// createOffer.
				isFirstTime=true;
			}
			
		}

		public SpecialOfferMeta getMetaModel ()
		{
			return specialOfferMeta;
		}

		public SpecialOfferModel getUserModel ()
		{
			return specialOfferModel;
		}

		private void createOffer ()
		{
			specialOfferModel = new SpecialOfferModel (offerForUser);
		}

		// Check Conditions

		private bool disableIntervalIfRequired ()
		{
			if (!isFirstTime && specialOfferModel.IsIntervalOn) {
				long startTime = specialOfferModel.StartedAt;
				// Interval is in days: an Interval of 3 gives 3*3600*24 = 259200 seconds after
				// StartedAt.
				long offerDuration = specialOfferModel.Interval * 3600 * 24;

				long currTime = GFUtil.getServerTimeInSeconds ();		
			
				long intervalDuration = startTime + offerDuration;
			
				if (currTime >= intervalDuration) {
					specialOfferModel.IsIntervalOn = false;
					SaveSpecialOfferData();
					// True means the cooldown just ended, and the caller then tries to show the
					// offer.
					return true;
				}
			}
			return false;
		}

		private bool enableIntervalIfRequired ()
		{
			// Once appearances reach the offer's limit, the cooldown starts and the count resets
			// to 0, so the next cycle begins fresh.
			if (!isFirstTime && !specialOfferModel.IsIntervalOn &&
				specialOfferModel.AppearanceCount >= offerForUser.AppearanceCount) {
				specialOfferModel.IsIntervalOn = true;
				specialOfferModel.AppearanceCount = 0;
				SaveSpecialOfferData();
				return true;
			}
			return false;
		}

		public void checkConditionToShowPopUp (ELMap offerMap)
		{
			loadMetaFromJson ();
			loadPersistedModel (offerMap);

			if (isFirstTime) {
				createOffer ();
				isFirstTime = false;
				SaveSpecialOfferData ();
			} else if (specialOfferModel.SessionsCount >= offerForUser.SessionsCount) {
				if (specialOfferModel.IsIntervalOn) {
					bool isPopShown = disableIntervalIfRequired ();
					if (isPopShown) 
						showOfferIfAvailable ();
				} else {
					// If the cooldown was just switched on, nothing is shown this session.
					bool isPopShown = enableIntervalIfRequired ();
					if (!isPopShown)
						showOfferIfAvailable ();
				}
			} else {
				specialOfferModel.SessionsCount++;
				SaveSpecialOfferData ();
			}

		}

		private bool isOfferExpired()
		{
			long startTime = specialOfferModel.StartedAt;
			int offerActiveTime = specialOfferModel.OfferDuration;
			long currTime = GFUtil.getServerTimeInSeconds ();
			// OfferDuration is added to StartedAt as seconds, so a 3600 duration started at time T
			// expires at T+3600.
			long expiry = startTime + offerActiveTime;
			if (currTime >= expiry) {
				return true;
			}
			return false;
		}


		private void showOfferIfAvailable ()
		{
			// Compares with less-than-or-equal, so an appearance count equal to the limit can
			// still show or regenerate an offer.
			if (specialOfferModel.AppearanceCount <= offerForUser.AppearanceCount) {

				// The first appearance stamps the start time, which starts the countdown the
				// banner and popup display.
				if (specialOfferModel.AppearanceCount <= 0) {
					//start time
					specialOfferModel.StartedAt = GFUtil.getServerTimeInSeconds ();
					specialOfferModel.AppearanceCount++;
					SaveSpecialOfferData();

					showOffer ();

				} else {
				
					// An existing offer that has run out is replaced only when a new one is
					// rolled; otherwise the user sees nothing.
					if(isOfferExpired())
					{
						if(tryToGenerateNewOffer())
						{
							specialOfferModel.AppearanceCount++;
							SaveSpecialOfferData();
						}else
						{
							// user got no offer --- dont show offer banner try to leave user alone
				            return;
						}
					}

					showOffer ();

				}
			} else {
				// More appearances than allowed turns on the cooldown directly.
				specialOfferModel.IsIntervalOn=true;
				SaveSpecialOfferData();
			}
			
		}

	//try to generate if offer is not active
	private bool tryToGenerateNewOffer()
	{
		//check if offer is currently active
		if (specialOfferModel.IsOfferActive) 
		{
				// An offer still flagged active is only retired here, and this also zeroes
				// SessionsCount; no new offer is rolled on this pass.
				offerExpired ();
				SaveSpecialOfferData();
				return false;
		}

		System.Random random = new System.Random ();
		// Random.Next excludes its upper bound, so this yields 1 to 99. With OfferChance 30, 30 of
		// those 99 values pass.
		int randNumber = random.Next (1, 100);

		if (randNumber <= specialOfferMeta.OfferChance) 
		{
			// Kept because the new model from createOffer resets AppearanceCount to 0 and
			// SessionsCount to 1.
			int appearanceCount=specialOfferModel.AppearanceCount;
			int sessionsCount=specialOfferModel.SessionsCount;
			// generate new  offer
			createOffer ();
			specialOfferModel.AppearanceCount=appearanceCount;
			specialOfferModel.SessionsCount=sessionsCount;
			return true;
		} else 
		{
			 return false;
		}
	}

		private void showOffer ()
		{
			
				long startTime = specialOfferModel.StartedAt;
				int expiryTime = specialOfferModel.OfferDuration;
				long currTime = GFUtil.getServerTimeInSeconds ();
				long expiry = startTime + expiryTime;
				if (!specialOfferModel.IsOfferActive) {
					specialOfferModel.IsOfferActive = true;
					SaveSpecialOfferData ();
				}
				// Passes the remaining seconds, start plus duration minus now, to the banner.
				SpecialOfferBanner.getInstance ().showBanner (expiry - currTime);
		}

		private void waitForOfferToExpire ()
		{
			// send event to hide
			offerExpired ();
		}

		public void offerPurchased ()
		{
			
			offerExpired();
			SpecialOfferBanner.getInstance().StopCoroutine("waitForOfferToExpire");
		}
		
		public void offerExpired ()
		{

			// Clears the start time and session count so the cycle restarts; saving is left to
			// callers.
			specialOfferModel.StartedAt = 0;
		
			specialOfferModel.SessionsCount = 0;
			specialOfferModel.IsOfferActive = false;
	
			GlobalNotifier.Notify (GlobalNotifier.NotificationId.SpecialOfferExpired);
		}

		
		private void SaveSpecialOfferData ()
		{
		    Debug.LogError("Save Special offer is calleds");
			// The same state is built into a map twice, once for the server save and once for the
			// delta update.
			ServerGameManager.getInstance ().SaveSpecialOffer (specialOfferModel.getJsonMap ());
			DeltaManager.sharedDeltaManager ().UpdateObject (specialOfferModel.getJsonMap (), objectType.specailOffer, false);
		}
}
