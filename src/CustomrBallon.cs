/*
 * Shows a speech balloon with the icon of the offer a customer wants, fades it in, keeps it for
 * three seconds, then fades it out and raises onBallonHide. ShowCustomerBallon reads the
 * customer's current offer id from GameController.GlobalCustomerData. It looks up the icon only
 * when that id differs from the cached one, then starts the fade-in coroutine. The fade-in
 * schedules HideCustomerBallon, which runs the fade-out coroutine. The icon name and the cached id
 * are fields kept between calls.
 */
using UnityEngine;
using System.Collections;

public class CustomrBallon : MonoBehaviour {
	public UISprite customerBuyItemSprite;
	public UISprite ballonSprite;
	public delegate void OnBallonHide();
	public OnBallonHide onBallonHide;

	/// <summary>
	/// -1 matches no offer id, so the first ShowCustomerBallon always loads an icon.
	/// </summary>
	int cachedOfferId = -1;
	string iconSpriteName = string.Empty;
	
	void GetIconFromXMLOnce (GameController.GlobalCustomerData.Customer customer)
	{		
		OffersModel offer = new OffersModel ();
		int offerId = 0;
		string iconname = string.Empty;
		if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
			offerId = GameController.GlobalCustomerData.currentOfferA;			
			Debug.Log ("Current offer is " + offerId);
			offer = GameController.GlobalCustomerData.offerList [offerId];			
			iconSpriteName = offer.iconname;
			cachedOfferId = offerId;
		} else if (customer == GameController.GlobalCustomerData.Customer.CustomerB) {
			offerId = GameController.GlobalCustomerData.currentOfferB;			
			Debug.Log ("Current offer is " + offerId);
			// For CustomerB an offer id of 0 is read as 1; cachedOfferId then holds 1 while
			// currentOfferB stays 0, so this lookup repeats on each show.
			if (offerId == 0) offerId = 1;
			offer = GameController.GlobalCustomerData.offerList [offerId];			
			iconSpriteName = offer.iconname;
			cachedOfferId = offerId;
		}	
	}

	int GetOfferId(GameController.GlobalCustomerData.Customer customer){
		if(customer==GameController.GlobalCustomerData.Customer.CustomerA) return GameController.GlobalCustomerData.currentOfferA;
		return GameController.GlobalCustomerData.currentOfferB;		
	}
	
	public void ShowCustomerBallon(GameController.GlobalCustomerData.Customer customer){

		// Only the offer id is compared, so the last loaded icon is reused even when it was loaded
		// for the other customer with the same id.
		if (cachedOfferId != GetOfferId (customer)) {
			GetIconFromXMLOnce (customer);
		}
		// With no icon name nothing is shown and no hide is scheduled.
		if (iconSpriteName != null && iconSpriteName.Length > 0) {
			customerBuyItemSprite.spriteName = iconSpriteName;
			ballonSprite.alpha = 0;
			gameObject.SetActive (true);
			StartCoroutine (ShowBallonAnimation ());
		}
	}
	
	public void HideCustomerBallon(){
		if(gameObject.activeSelf){
			StartCoroutine (HideBallonAnimation ());
		}
	}

	IEnumerator ShowBallonAnimation(){
		ballonSprite.alpha=0;
		// Alpha rises by 0.15 every 0.03 s, so it passes 1 after seven steps (1.05), about 0.21 s,
		// and is then clamped to 1.
		while (ballonSprite.alpha < 1) {
			yield return new WaitForSeconds(0.03f);		
			ballonSprite.alpha +=0.15f;
		}
		ballonSprite.alpha =1;
		// Called by name, so renaming HideCustomerBallon stops the three second auto-hide.
		Invoke ("HideCustomerBallon", 3);
	}

	IEnumerator HideBallonAnimation(){
		if(ballonSprite==null) yield break;
		ballonSprite.alpha=1;
		while (ballonSprite.alpha >0) {
			yield return new WaitForSeconds(0.03f);		
			ballonSprite.alpha -=0.15f;
		}
		ballonSprite.alpha =0;
		// A listener must be assigned to onBallonHide by now, or calling the null delegate throws.
		onBallonHide.Invoke ();
	}
}
