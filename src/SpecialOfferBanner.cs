/*
 * Shows the special-offer banner with the discount and a live countdown, reading both from
 * SpecialOfferManager's user model. showBanner subscribes to GlobalNotifier and starts two
 * repeating calls, each once per second. One refreshes the timer label; the other asks the manager
 * to expire the offer once no time remains. The manager's SpecialOfferExpired broadcast then
 * reaches expireOffer, and hideOffer unsubscribes, stops both repeats and hides the container.
 */
using UnityEngine;

public class SpecialOfferBanner : MonoBehaviour 
{
	private static SpecialOfferBanner banner;

	[SerializeField]private GameObject container;
	[SerializeField]private UILabel discount;
	[SerializeField]private UILabel timer;


	void Start()
	{
		// getInstance returns null until this Start has run.
		banner = this;
	}

	public static SpecialOfferBanner getInstance()
	{
		return banner;
	}

	public void showBanner(long remainingTime)
	{
		container.SetActive (true);
		discount.text = SpecialOfferManager.getInstance ().getUserModel ().Discount + "%";

		GlobalNotifier.NotificationEvent += expireOffer;

		InvokeRepeating("notifyManager", 0 , 1);
		InvokeRepeating ("RunTimer", 0, 1.0f);
	}

	
	public void RunTimer()
	{
		timer.text = GFUtil.getFormattedTime(GFUtil.getRemainingTime(SpecialOfferManager.getInstance().getUserModel().StartedAt, SpecialOfferManager.getInstance().getUserModel().OfferDuration));
    }
	public void openPopup()
	{
		Application.LoadLevelAdditive ("SpecialOfferPopup");
	}

	void expireOffer(GlobalNotifier.NotificationId id)
	{
		switch (id)
		{
		case GlobalNotifier.NotificationId.SpecialOfferExpired:
			hideOffer();
			break;
		}

	}

	void notifyManager()
	{
		long timeRem = GFUtil.getRemainingTime (SpecialOfferManager.getInstance ().getUserModel ().StartedAt, SpecialOfferManager.getInstance ().getUserModel ().OfferDuration);
				// While time remains this tick does nothing; at zero or below it calls
				// offerExpired, whose broadcast leads to hideOffer cancelling this repeat.
				if (timeRem > 0)
						return;

		SpecialOfferManager.getInstance ().offerExpired ();
	}

	void hideOffer()
	{
		GlobalNotifier.NotificationEvent -= expireOffer;
		// CancelInvoke with no arguments stops both notifyManager and RunTimer.
		CancelInvoke ();
		container.SetActive (false);
	}
}
