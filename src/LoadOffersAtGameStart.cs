/*
 * Fills the offer data once, as soon as this component awakens.
 */
using UnityEngine;

public class LoadOffersAtGameStart : MonoBehaviour {
	void Awake(){
		OffersManager.PopulateOffers();
	}
}
