/*
 * Presents the rehire offer once the errand boy's paid time has run out, charging diamonds for 1,
 * 5 or 10 more days. Start finds the scene's ErrandBoyController by tag, sets the manager to idle
 * and checks for a discount, which fills in reduced prices. Each purchase button charges through
 * CheckDiamonds, shows the deduction, extends the unlock and closes the view. While a discount was
 * shown, every exit path schedules the controller's RemoveDiscounts, sooner after a purchase than
 * after a dismissal.
 */
using UnityEngine;

public class ErrandBoyBuyAgainView : MonoBehaviour
{
	[SerializeField]
	private CloseAndScaleButton closeButton = null;
	[SerializeField]
	private UILabel message = null;
	[SerializeField]
	private UILabel discountPercentage5days = null;
	[SerializeField]
	private UILabel discountPercentage10days = null;
	[SerializeField]
	private UILabel diamondsFor5Days = null;
	[SerializeField]
	private UILabel diamondsFor10Days = null;
	[SerializeField]
	private GameObject discount5Days = null;
	[SerializeField]
	private GameObject discount10Days = null;

	/// <summary>
	/// These are the amounts taken off the 60 and 100 diamond prices. Without a discount they stay
	/// 0, so the buttons charge full price.
	/// </summary>
	private int diamonds5DaysDiscount=0;
	private int diamonds10DaysDiscount=0;
	private bool isDiscountAvailable=false;

	private ErrandBoyController errandBoyController;

	// Use this for initialization
	void Start ()
	{
		GameObject errandControllerObject = GameObject.FindGameObjectWithTag ("ErrandBoyController");
		if (errandControllerObject != null) {
			errandBoyController = errandControllerObject.GetComponent<ErrandBoyController> ();
		}
		ErrandBoyManager.getInstance().SetErrandBoyState(ErrandBoyManager.ErrandBoyState.idle);
		CheckForDiscount ();
	}

	private void CheckForDiscount(){
		// Both the stored offer window and the static animation flag must be open, and
		// errandBoyController must have been found in Start. StopRemoveDiamonds then cancels any
		// pending removal so the offer holds while this view is open.
		if (errandBoyController.isErrandBoyDiscountAvailable () && ErrandBoyAnimation.isDiscountActive) {
			isDiscountAvailable = true;
			errandBoyController.StopRemoveDiamonds();
			message.text = "Thanks for hiring me previously. I'll give you a " +
				           "discount if you re-hire me in the next few minutes.";
			// The stored value is 1, 2 or 3, which maps to 10, 20 or 30 percent; the default of 10
			// matches no case and leaves 10 percent.
			int percentage = PlayerPrefs.GetInt("errandBoyDiscountPercentage", 10);
			int discount = 10;
			switch (percentage) {
				case 1:
					discount = 10;
					break;
				case 2:
					discount = 20;
					break;
				case 3:
					discount = 30;
					break;
			}
			discountPercentage5days.text = "-" + discount + "%";
			discountPercentage10days.text = "-" + discount + "%";
			// Integer math, e.g. at 20 percent: 60*20/100 = 12 off, showing 48, and 100*20/100 =
			// 20 off, showing 80.
			diamonds5DaysDiscount = 60 * discount / 100;
			diamonds10DaysDiscount = 100 * discount / 100;
			diamondsFor5Days.text = (60 - diamonds5DaysDiscount) + string.Empty;
			diamondsFor10Days.text = (100 - diamonds10DaysDiscount) + string.Empty;
			discount5Days.SetActive(true);
			discount10Days.SetActive(true);
		}
	}

	public void UnlockFor1Day(){
		if (CheckDiamonds(15)) {
			errandBoyController.DeductDiamondAnimation (15);
			errandBoyController.UnlockErrandBoyForDays (1);
			if (isDiscountAvailable) {
				errandBoyController.RemoveDiscountAfterInterval ();
			}
			closeButton.Close ();
		}
	}

	public void UnlockFor5Day(){
		if (CheckDiamonds(60 - diamonds5DaysDiscount)) {
			errandBoyController.DeductDiamondAnimation (60 - diamonds5DaysDiscount);
			errandBoyController.UnlockErrandBoyForDays (5);
			if (isDiscountAvailable) {
				errandBoyController.RemoveDiscountAfterInterval ();
			}
			closeButton.Close ();
		}
	}

	public void UnlockFor10Day(){
		if (CheckDiamonds(100 - diamonds10DaysDiscount)) {
			errandBoyController.DeductDiamondAnimation (100 - diamonds10DaysDiscount);
			errandBoyController.UnlockErrandBoyForDays (10);
			if (isDiscountAvailable) {
				errandBoyController.RemoveDiscountAfterInterval ();
			}
			closeButton.Close ();
		}
	}

	public void NoThanksButtonClick(){
		if (PlayerPrefs.GetInt("IsUsedErrandBoyOnce",0) == 1) {
			errandBoyController.ShowNiceWorkUI ();
			PlayerPrefs.SetInt("IsUsedErrandBoyOnce", 0);
		}
		if (isDiscountAvailable) {
			errandBoyController.RemoveDiscountAfterInterval (500);
		}
		closeButton.Close ();
	}

	public void CloseButtonClick(){
		if (isDiscountAvailable) {
			errandBoyController.RemoveDiscountAfterInterval (60);
		}
		closeButton.Close ();
	}

	/// <summary>
	/// Deducts the cost at once when affordable. Otherwise it opens the purchase screen and leaves
	/// diamonds untouched, so callers apply the unlock only on true.
	/// </summary>
	bool CheckDiamonds(int cost){
		if(cost <= GameStateManager.Instance().User.Diamonds){
			GameController.AddData("diamonds",-cost);
			return true;
		} else {
			GameController.OpenPurchasementScreen();
			return false;
		}
	}
}
