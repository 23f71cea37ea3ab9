/*
 * Builds and keeps the boat's order list in a lazily created singleton. PopulateBoatOrders draws
 * random products, and sometimes one crop order, from OffersManager, and stores four copies of
 * each order in an ArrayList. It then passes half the experience total to BoatManager and saves
 * the list as JSON through DeltaManager. LoadBoatOrders populates only when no list is held, while
 * SetBoatOrderList can replace the list directly.
 */
using UnityEngine;
using System;        
using System.Collections;                
using System.Collections.Generic;                

public class BoatOrderManager
{
		/// <summary>
		/// Created by the first getInstance call; the public constructor can still make separate
		/// instances that do not share this list.
		/// </summary>
		static BoatOrderManager sharedInstance;
		ArrayList boatOrdersList;
		public int BoatFillExperience;

		public BoatOrderManager()
		{
				
		}

		public static BoatOrderManager getInstance()
		{
				if (sharedInstance == null) {
						sharedInstance = new BoatOrderManager ();
				}
				return sharedInstance;
		}



		public ArrayList GetBoatOrderList()
		{
				return boatOrdersList;
		}
		public void SetBoatOrderList(ArrayList boatList)
		{
				boatOrdersList = boatList;
		}

		/// <summary>
		/// Also resets the BoatOrdersHelpCount preference to 3 on every call. Because each order is
		/// stored four times, indexes 0, 5 and 9 fall in the first, second and third orders (copies
		/// 0–3, 4–7, 8–11). A list must exceed ten entries to be filtered, so a two-order list of
		/// eight passes through untouched.
		/// </summary>
		List<OffersModel> RemovePreviousOrders(List<OffersModel> availableProductsList)
		{

				PlayerPrefs.SetInt("BoatOrdersHelpCount", 3);
			
				List<OffersModel> neworders = new List<OffersModel>(); 

				if (boatOrdersList != null && boatOrdersList.Count >10) {
						var prevorder1 = ((BoatOrderModel)boatOrdersList [0]).itemName;
						var prevorder2 = ((BoatOrderModel)boatOrdersList [5]).itemName;
						var prevorder3 = ((BoatOrderModel)boatOrdersList [9]).itemName;

						foreach (OffersModel offer in availableProductsList) {
								if (offer.name.Equals(prevorder1) || offer.name.Equals(prevorder2) || offer.name.Equals(prevorder3))
									{
								}
								else
									{
											neworders.Add(offer);
									}


						}
						return neworders;
				}
				else
				{
					return availableProductsList;
				}
		}


		public void PopulateBoatOrders()
		{
			// Below level 22 nothing changes: the current list and experience are left as they
			// were.
			if (GameStateManager.Instance ().User.Level < 22)
				return;
			Debug.LogError ("NEW ORDERS ARE CREATED");
				BoatFillExperience = 0;

				List<OffersModel> boatOprions = OffersManager.GetUnlockedProductsList ();
				if (boatOprions == null || boatOprions.Count < 1)
						return;

				boatOprions = RemovePreviousOrders (boatOprions);

				boatOrdersList = new ArrayList ();
				int expValue = 0;
				// Random.Range(1, 4) yields 1, 2 or 3. Only 2 switches to two product orders plus
				// one crop order, so there are three orders in every case unless products run out.
				var totalOrders = 3;
				int crpoorders = 0;
				var cropOrders = UnityEngine.Random.Range(1, 4);
						if (cropOrders ==2)
					{
						crpoorders = 1;
						totalOrders = 2;
					}


				for (int i= 0; i < totalOrders; i++) {
						var boatorderModel = GetProductOrder (boatOprions);
						// Stops early if products run out; the shorter list is still saved and its
						// experience set below.
						if (boatorderModel == null)
								break;

						var temp = boatorderModel;

						// Experience is summed from the single drawn order, not its four copies.
						// Each copy's own expEarn is raised 35% by the BoatOrderModel constructor.
						BoatFillExperience = BoatFillExperience + boatorderModel.expEarn;
						for (int j = 0; j < 4; j++) {
								boatorderModel = new BoatOrderModel(temp.offerId,
								                                        temp.expEarn,
								                                    temp.coinsEarn,
								                                    temp.itemName,  
								                                    temp.quantityRequired,
								                                    temp.isCompleted,
								                                    0,
								                                    string.Empty);
								                                    boatOrdersList.Add (boatorderModel);
						}	
				}

		// GetCropOrder has no null path, so the crop order is added whenever crpoorders is 1.
		for (int i= 0; i < crpoorders; i++) {
						var boatorderModel = GetCropOrder ();
						var temp = boatorderModel;
						BoatFillExperience = BoatFillExperience + boatorderModel.expEarn;
						for (int j = 0; j < 4; j++) {
				boatorderModel = new BoatOrderModel(temp.offerId,
								                                        temp.expEarn,
								
									                                    temp.coinsEarn,
			                                    		temp.itemName,
			                                   		temp.quantityRequired,
			                                    		temp.isCompleted,
			                                    		0,
			                                    		string.Empty
									                                    );



								                                    boatOrdersList.Add (boatorderModel);
						}	
				}
				// Integer division: orders worth 61 experience in total give 30.
				BoatFillExperience = BoatFillExperience/2;

				Debug.Log("EXperience set is " + BoatFillExperience);
				BoatManager.getInstance().SetBoatExperience(BoatFillExperience);

				SaveBoatData ();
				}

		public void SaveBoatData()
		{
			Debug.LogError("SaveBoatOrders");

				string jsontext = LitJson.JsonMapper.ToJson (boatOrdersList);
				Debug.LogError (jsontext);
				DeltaManager.sharedDeltaManager().UpdateObject(jsontext, objectType.boatorders);
		}

		/// <summary>
		/// Fisher–Yates shuffle done in place; the same list object is returned, so the caller's
		/// list is reordered too.
		/// </summary>
		public List<OffersModel> ShuffleList (List<OffersModel> list) {
				System.Random rng = new System.Random();
				int n = list.Count;
				while (n > 1) {
						n--;
						int k = rng.Next(n + 1);
						OffersModel value = list[k];
						list[k] = list[n];
						list[n] = value;
				}
				return list;             
		}

		public void LoadBoatOrders()
		{
				if (boatOrdersList == null)  {
				PopulateBoatOrders ();
				}

		}

		/// <summary>
		/// Removes the drawn offer from the list that was passed in. PopulateBoatOrders reuses that
		/// list across calls, so no product is drawn twice in one fill.
		/// </summary>
		BoatOrderModel GetProductOrder(List<OffersModel> availableProductsList)
		{
				if (availableProductsList == null || availableProductsList.Count == 0)
						return null;
				
				availableProductsList = ShuffleList (availableProductsList);
		var rndOffer = availableProductsList[0];
				availableProductsList.Remove(rndOffer);
				
			var boatordermodel = new BoatOrderModel();
			boatordermodel.offerId = rndOffer.offerChance;
				boatordermodel.itemName = rndOffer.name;
		boatordermodel.cid = GameStateManager.Instance().getClientId();
				// create order for 2-4
			boatordermodel.quantityRequired = UnityEngine.Random.Range (2, 5);
			boatordermodel.expEarn = rndOffer.xp * boatordermodel.quantityRequired;
			boatordermodel.coinsEarn = System.Convert.ToInt32 (rndOffer.offerReward * boatordermodel.quantityRequired);
				boatordermodel.isCompleted = 0;

				return boatordermodel;
		}

		BoatOrderModel GetCropOrder()
		{
				BoatOrderModel boatorderModel = new BoatOrderModel ();

				// The crop quantity comes from OffersManager.GetQuantity rather than a random 2 to
				// 4.
				var offername = OffersManager.ReadForUseableOffers (false);
			OffersModel offermodel = OffersManager.GetCropOfferModel(offername);
			boatorderModel.offerId = offermodel.offerChance;
			boatorderModel.itemName = offermodel.name;
			boatorderModel.cid = GameStateManager.Instance().getClientId();

			boatorderModel.quantityRequired = OffersManager.GetQuantity (offermodel.offerChance);
			boatorderModel.expEarn = offermodel.xp * boatorderModel.quantityRequired;
			boatorderModel.coinsEarn = System.Convert.ToInt32 (offermodel.offerReward * boatorderModel.quantityRequired);
			boatorderModel.isCompleted = 0;
				return boatorderModel;
		}
		
		/// <summary>
		/// Returns null when no list has been built or set.
		/// </summary>
		public string getOrdersListJson()
		{
				if (boatOrdersList != null) {
						return LitJson.JsonMapper.ToJson (boatOrdersList);
				}
				
				
				return null;
		}
}
