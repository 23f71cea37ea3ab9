/*
 * Popup, loaded by the banner's openPopup, that shows the current offer's discount, title,
 * description, original and reduced price, bundle quantity and a countdown. Start reads the user
 * model once and finds the in-app product by a name built from bundle id and discount. Prices and
 * quantity stay unset if no such product exists. Purchaseitem starts the purchase only when both
 * the model and the product were found.
 */
using UnityEngine;
using System;

public class SpecialOfferPopupController : MonoBehaviour {
	[SerializeField]private UILabel timer;	
	[SerializeField]private UILabel currPrice;
	[SerializeField]private UILabel price;
	[SerializeField]private UILabel discountPercent;
	[SerializeField]private UILabel count;
	[SerializeField]private UILabel title,description;
	
	private long time;
	private SpecialOfferModel modelObject_;
   	private _GA.DiamondsData inAppItem;
	

	public void Start(){
		modelObject_ = SpecialOfferManager.getInstance ().getUserModel ();
		discountPercent.text = "-" + modelObject_.Discount + "%";

		description.text = SpecialOfferManager.getInstance ().getMetaModel ().Description;
		title.text = SpecialOfferManager.getInstance ().getMetaModel ().Title;

		// BundleId "3" with Discount 40 gives "discount03_40".
		inAppItem = _GA._getData ("discount0" + modelObject_.BundleId + "_" + modelObject_.Discount);

		if (inAppItem != null) {
			// Cost is divided by 100: a cost of 499 shows 4.99. A 40% discount gives 1.996,
			// rounded to 2.00, so the reduced price reads 2.99.
			float price_not_normalize=inAppItem.Cost / 100f ;
			float offer_price=price_not_normalize * (modelObject_.Discount / 100f);
			offer_price=(float)Math.Round(offer_price,2);


			price.text = string.Format ("{0:0.00}",price_not_normalize);
			count.text = inAppItem.Quantity + (string.Empty);
			currPrice.text = string.Format ("{0:0.00}",(price_not_normalize - offer_price));
		}

		InvokeRepeating ("RunTimer", 0, 1.0f);
		
	}

	
	public void RunTimer()
	{	
		timer.text = GFUtil.getFormattedTime(GFUtil.getRemainingTime(modelObject_.StartedAt, modelObject_.OfferDuration));
	}
	
	public void CrossClick(){
		// Destroys the object three parents up, which closes the whole popup and not just this
		// panel.
		Destroy (transform.parent.parent.parent.gameObject);
	}
	
	public void Purchaseitem(){
		if (modelObject_ != null && inAppItem != null) 
		{
			// Both flags are raised before the store call so other code can tell a purchase is
			// underway.
			SpecialOfferManager.goneForInApp=true;
			GameController.IsPurchasementInProgress=true;
			GanjaFarmerIAB.instance.PurchaseProduct (inAppItem.StrId);
		}
	}
	
	
	/// <summary>
	/// Closes the popup when the SpecialOfferExpired notification is received.
	/// </summary>
	void expireOffer (GlobalNotifier.NotificationId id)
	{
		switch (id) {
		case GlobalNotifier.NotificationId.SpecialOfferExpired:
			hideOffer ();
			break;
		}
		
	}

	void hideOffer ()
	{
		CrossClick();
	}
}
