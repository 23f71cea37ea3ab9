/*
 * Per-user state of the current special offer, saved and restored through ELMap. The parameterless
 * constructor is used before populate restores saved values, while the Offer constructor starts a
 * fresh offer from the settings. getJsonMap and getAsJson write the same ten keys, with booleans
 * as 0 or 1, and populate reads those keys back. getMap round-trips getAsJson through the JSON
 * decoder into a Dictionary.
 */
using System;
using System.Collections.Generic;
using Utils;

public class SpecialOfferModel
{
		public SpecialOfferModel ()
		{
				cid = GameStateManager.Instance ().getClientId ();
		}

		public SpecialOfferModel (Offer offer)
		{
				// A null offer returns before anything is assigned, so every field, including cid,
				// keeps its default.
				if (offer == null)
						return;

				isIntervalOn = false;
				appearanceCount = 0;
				// Starts at 1 so the session that created the offer counts.
				sessionsCount = 1;

				discount = offer.Discount;
				offerDuration = offer.Duration;
				// The upper bound is exclusive: IntervalMin 2 and IntervalMax 5 give 2, 3 or 4
				// days of cooldown.
				interval = new System.Random ().Next (offer.IntervalMin, offer.IntervalMax);

				startedAt = GFUtil.getServerTimeInSeconds ();

				// Yields bundle "2" or "3" for nonpaying users and "4" or "5" otherwise; the popup
				// builds the product id from it.
				if (offer.SpendingBehaviour == "nonpaying")
						bundleId = new System.Random ().Next (2, 4).ToString ();
				else
						bundleId = new System.Random ().Next (4, 6).ToString ();

				cid = GameStateManager.Instance ().getClientId ();
		}

		const string KEY_DISCOUNT = "discount";
		const string KEY_BUNDLE_ID = "bundleId";
		const string KEY_OFFER_DURATION = "offerDuration";
		const string KEY_STARTED_AT = "startedAt";
		const string KEY_SESSIONS_COUNT = "sessionsCount";
		const string KEY_APPEARANCE_COUNT = "appearanceCount";
		const string KEY_IS_INTERVAL_ON = "isIntervalOn";
		const string KEY_INTERVAL = "interval";
		const string KEY_IS_OFFER_ACTIVE = "isOfferActive";

		private int discount;
		private string bundleId;
		private int offerDuration;
		private long startedAt;
		private int sessionsCount;
		private int appearanceCount;
		private int interval;
		private int cid;
		private bool isIntervalOn;
		private bool isOfferActive;

		//properties
		
		public int Discount {
				get {
						return discount;
				}
				set {
						discount = value;
				}
		}

		public string	BundleId {
				get {
						return bundleId;
				}
				set {
						bundleId = value;
				}
		}

		public int OfferDuration {
				get {
						return offerDuration;
				}
				set {
						offerDuration = value;
				}
		}

		public long StartedAt {
				get {
						return startedAt;
				}
				set {
						startedAt = value;
				}
		}

		public int SessionsCount {
				get {
						return sessionsCount;
				}
				set {
						sessionsCount = value;
				}
		}
		
		public bool IsIntervalOn {
				get {
						return isIntervalOn;
				}
				set {
						isIntervalOn = value;
				}
		}

		public int AppearanceCount {
				get {
						return appearanceCount;
				}
				set {
						appearanceCount = value;
				}
		}

		public int Interval {
				get {
						return interval;
				}
				set {
						interval = value;
				}
		}

		public bool IsOfferActive {
				get {
						return isOfferActive;
				}
				set {
						isOfferActive = value;
				}
		}
		
		// data population from backup
		public void populate (ELMap map)
		{
				if (map != null) {
						string str_ = map.GetStringValueForKey (KEY_BUNDLE_ID, string.Empty);
						if (str_ != string.Empty) {
								bundleId = str_;
						}
						
						int id_ = map.GetIntValueForKey (KEY_OFFER_DURATION, -1);
						if (id_ != -1) {
								offerDuration = id_;
						}
						
						// Read as a long with -1 as the absent marker, because StartedAt holds
						// server seconds.
						long l = map.GetLongValueForKey (KEY_STARTED_AT, -1);
						if (l != -1) {
								startedAt = l;
						}
						
						id_ = map.GetIntValueForKey (KEY_DISCOUNT, -1);
						if (id_ != -1) {
								discount = id_;
						}
						id_ = map.GetIntValueForKey (KEY_APPEARANCE_COUNT, -1);
						if (id_ != -1) {
								appearanceCount = id_;
						}
						
						id_ = map.GetIntValueForKey (KEY_SESSIONS_COUNT, -1);
						if (id_ != -1) {
								sessionsCount = id_;
						}
						
						id_=map.GetIntValueForKey(KEY_IS_INTERVAL_ON,-1);
						if(id_ != -1)
						{
								// Only 1 becomes true; any other stored value except -1 becomes
								// false.
								isIntervalOn = id_ == 1 ? true : false;
						}

						id_=map.GetIntValueForKey(KEY_IS_OFFER_ACTIVE,-1);
						if(id_ != -1)
						{
							isOfferActive = id_ == 1 ? true : false;
						}

						id_=map.GetIntValueForKey(KEY_INTERVAL,-1);
						if(id_ != -1)
						{
							Interval = id_;
						}



				// Unlike the other keys, a missing cid falls back to the current client id rather
				// than keeping the old value.
				id_ = map.GetIntValueForKey ("cid", GameStateManager.Instance ().getClientId ());

				cid = id_;
				}
				
		}

		public ELMap getJsonMap ()
		{
				ELMap map = new ELMap ();
				
				map.SetProperty<int> (KEY_DISCOUNT, discount);
				
				map.SetProperty<long> (KEY_STARTED_AT, startedAt);
				
				map.SetProperty<int> (KEY_OFFER_DURATION, offerDuration);
				
				map.SetProperty<string> (KEY_BUNDLE_ID,bundleId);

				map.SetProperty<int>(KEY_SESSIONS_COUNT, sessionsCount);
				
				map.SetProperty<int>(KEY_APPEARANCE_COUNT, appearanceCount);

				map.SetProperty<int>(KEY_IS_INTERVAL_ON,isIntervalOn ? 1:0);

				map.SetProperty<int>("cid",cid);

				map.SetProperty<int>(KEY_INTERVAL,interval);

				map.SetProperty<int>(KEY_IS_OFFER_ACTIVE,isOfferActive ? 1:0);
				
				return map;
		}

		public string getAsJson ()
		{
				// Writes the same keys as getJsonMap by string concatenation; a null bundleId
				// becomes an empty quoted string.
				return "{\"discount\":" + discount + ",\"startedAt\":" + startedAt + ",\"offerDuration\":" + offerDuration + ",\"bundleId\":\"" + bundleId +
						"\",\"sessionsCount\":"+sessionsCount+",\"appearanceCount\":"+appearanceCount+
						",\"cid\":"+cid+",\"isIntervalOn\":"+ (isIntervalOn ? 1:0) +
						",\"interval\":"+interval+",\"isOfferActive\":"+(isOfferActive ? 1:0)+"}";

		}
		
		public Dictionary<string, object> getMap ()
		{
				// Decodes the hand-built JSON and copies it into a new Dictionary.
				ELMap map = new ELMap (Utils.JsonSerializer.Decode (getAsJson ()) as System.Collections.Hashtable);
				return new Dictionary<string, object> (map.GetDictionary ());
		}
}
