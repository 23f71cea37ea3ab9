/*
 * Holds the special-offer settings read from JSON: a shared title, description, master duration
 * and chance percentage, plus one Offer per spending behaviour. populate copies a value only when
 * it is present, treating an empty string or -1 as absent, so missing keys leave earlier values or
 * defaults untouched. getOfferForUser returns the first Offer whose SpendingBehaviour equals the
 * given string.
 */
using System.Collections.Generic;
using Utils;

/// <summary>
/// Plain data for one spending segment. SpecialOfferModel uses the interval bounds and discount,
/// and SpecialOfferManager compares the appearance and session thresholds.
/// </summary>
public class Offer
{
		public 	string SpendingBehaviour {
				get;
				set;
		}

		public 	int Discount {
				get;
				set;
		}

		public 	int Duration {
				get;
				set;
		}

		public	int IntervalMax {
				get;
				set;
		}

		public  int IntervalMin {
				get;
				set;
		}

		public  int AppearanceCount {
				get;
				set;
		}

		public 	int SessionsCount {
				get;
				set;
		}
}

public class SpecialOfferMeta
{
		private const string KEY_MASTER_DURATION = "masterDuration";
		private const string KEY_TITLE = "title";
		private const string KEY_DESCRIPTION = "description";
		private const string KEY_SESSION_COUNT = "sessionsCount";
		private const string KEY_APPEARANCE_COUNT = "appearanceCount";
		private const string KEY_INTERVAL_MIN = "intervalMin";
		private const string KEY_INTERVAL_MAX = "intervalMax";
		private const string KEY_DURATION = "duration";
		private const string KEY_DISCOUNT = "discount";
		private const string KEY_SPENDING_BEHAVIOUR = "spendingBehaviour";
		private const string KEY_OFFER = "offer";
		private const string KEY_OFFER_CHANCE = "offerChance";

		public	SpecialOfferMeta ()
		{
				// Starts empty, so getOfferForUser returns null before populate adds anything.
				offersList = new List<Offer> ();
		}

		private int masterDuration;
		private string title;
		private string description;
		private int offerChance;
		private List<Offer> offersList;

		public int MasterDuration {
				get {
						return masterDuration;
				}
		}

		public string Title {
				get {
						return title;
				}
		}

		public List<Offer> OffersList {
				get {
						return offersList;
				}
		}

		public string Description {
			get {
				return description;
			}
		}

		public int OfferChance {
			get {
				return offerChance;
			}
		}

		public void populate (ELMap map)
		{
				string title_ = map.GetStringValueForKey (KEY_TITLE, string.Empty);
				// Because empty means absent here, an empty title in the data cannot clear an
				// earlier one; likewise a real -1 below is ignored.
				if (title_ != string.Empty) {
						title = title_;
				}

				title_ = map.GetStringValueForKey (KEY_DESCRIPTION, string.Empty);
				if(title_ != string.Empty)
				{
					description = title_;
				}
				int masterDuration_ = map.GetIntValueForKey (KEY_MASTER_DURATION, -1);
				if (masterDuration_ != -1) {
						masterDuration = masterDuration_;
				}

				masterDuration_ = map.GetIntValueForKey (KEY_OFFER_CHANCE, -1);
				if (masterDuration_ != -1) {
					offerChance = masterDuration_;
				}

				object offers_ = map.GetProperty (KEY_OFFER);
				// Accepts the offer list through GetIList, or by casting the raw property when
				// that returns null.
				System.Collections.IList list = map.GetIList (KEY_OFFER);
				if (list == null)
						list = offers_ as System.Collections.IList;
				if (list != null) {
						// The foreach casts each element to ELMap; null entries are skipped.
						foreach (ELMap m in list) {
								if (m != null) {
										Offer temp = new Offer ();
				
										// spending behaviour
										title_ = m.GetStringValueForKey (KEY_SPENDING_BEHAVIOUR, string.Empty);
										if (title_ != string.Empty) {
												temp.SpendingBehaviour = title_;
										}
				
										// discount
										masterDuration_ = m.GetIntValueForKey (KEY_DISCOUNT, -1);
										if (masterDuration_ != -1) {
												temp.Discount = masterDuration_;
										}
										// Duration
										masterDuration_ = m.GetIntValueForKey (KEY_DURATION, -1);
										if (masterDuration_ != -1) {
												temp.Duration = masterDuration_;
										}
										//Interval max
										masterDuration_ = m.GetIntValueForKey (KEY_INTERVAL_MAX, -1);
										if (masterDuration_ != -1) {
												temp.IntervalMax = masterDuration_;
										}
										//Interval min
										masterDuration_ = m.GetIntValueForKey (KEY_INTERVAL_MIN, -1);
										if (masterDuration_ != -1) {
												temp.IntervalMin = masterDuration_;
										}
										//Appearance count
										masterDuration_ = m.GetIntValueForKey (KEY_APPEARANCE_COUNT, -1);
										if (masterDuration_ != -1) {
												temp.AppearanceCount = masterDuration_;
										}
										//Sessions count
										masterDuration_ = m.GetIntValueForKey (KEY_SESSION_COUNT, -1);
										if (masterDuration_ != -1) {
												temp.SessionsCount = masterDuration_;
										}
										// Offers are appended without clearing, so calling
										// populate again adds duplicates; lookup still returns the
										// first match.
										offersList.Add (temp);
								}
						
						}
				}
				
		}

		public Offer getOfferForUser (string behavior)
		{
				foreach (Offer i in offersList) {
						if (i != null) {
								// Plain string equality, so the match is exact and case-sensitive.
								if (i.SpendingBehaviour == behavior)
										return i;
						}
				}
				return null;
		}
}
