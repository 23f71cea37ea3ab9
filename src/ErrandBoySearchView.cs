/*
 * Shows three purchase options for one item and a countdown until the errand boy returns. Each
 * option's price is its quantity times the unit price, rounded by Convert.ToInt32. When the player
 * picks an option, the price is read back from the label and DeductCoins runs. With enough coins
 * the purchase completes at once. Otherwise the cost and quantity are stored and a missing-coins
 * dialog opens; its diamonds button later runs DeductCoinsForItem with the stored values.
 */
using System;
using System.Collections;
using UnityEngine;

public class ErrandBoySearchView : MonoBehaviour
{
	[SerializeField]
	private UISprite itemSprite1;

	[SerializeField]
	private UISprite itemSprite2;

	[SerializeField]
	private UISprite itemSprite3;

	[SerializeField]
	private UILabel itemQuantity1;

	[SerializeField]
	private UILabel itemQuantity2;

	[SerializeField]
	private UILabel itemQuantity3;

	[SerializeField]
	private UILabel itemPrice1;

	[SerializeField]
	private UILabel itemPrice2;

	[SerializeField]
	private UILabel itemPrice3;

    private ErrandBoyController errandBoyController;

    [SerializeField]
    private UILabel remainingTime;

    [SerializeField]
    private CloseAndScaleButton closeButton;

	/// <summary>
	/// Quantities of the three options, kept so the selection handlers can pass them on.
	/// </summary>
	private int q1;
	private int q2;
	private int q3;
    /// <summary>
    /// Cost and quantity saved for the deferred purchase that DeductCoinsForItem completes.
    /// </summary>
    private int coinsCost;
    private int itemQuantity;

    private long remaingTimeInSeconds;
    
    // Use this for initialization
	void Start ()
	{
        GameObject obj = GameObject.FindGameObjectWithTag ("ErrandBoyController");
        if (obj != null) {
            errandBoyController = obj.GetComponent<ErrandBoyController> ();
        }

       // ShowRemainingTime uses errandBoyController, so it depends on the tag lookup above having
       // found the controller.
       ShowRemainingTime();
	}

	public void ShowErrandBoyUI(int quantity1, int quantity2, int quantity3, float price, string imageName)
	{
		q1 = quantity1;
		q2 = quantity2;
		q3 = quantity3;



		itemQuantity1.text = quantity1 + "x";
		itemQuantity2.text = quantity2 + "x";
		itemQuantity3.text = quantity3 + "x";


		// Convert.ToInt32 rounds to the nearest integer, with ties going to even. For example, 3 x
		// 2.5 = 7.5 shows 8, while 1 x 2.5 = 2.5 shows 2.
		itemPrice1.text = Convert.ToInt32((quantity1 * price)) + "";
		itemPrice2.text = Convert.ToInt32((quantity2 * price)) + "";
		itemPrice3.text = Convert.ToInt32((quantity3 * price)) + "";


		SetSprites(imageName);

	}

	private void SetSprites(string imageName)
	{
		itemSprite1.spriteName = imageName;
		itemSprite2.spriteName = imageName;
		itemSprite3.spriteName = imageName;

		itemSprite1.MakePixelPerfect();
		itemSprite2.MakePixelPerfect();
		itemSprite3.MakePixelPerfect();
	}

    public void FirstItemSelected ()
    {
        AudioBox.PlayAudio("tap");

        // The price comes from the label text, so that label must hold a plain integer for the
        // parse to succeed.
        DeductCoins (Convert.ToInt32 (itemPrice1.text), q1);
    }

    public void SecondItemSelected ()
    {
        AudioBox.PlayAudio("tap");

        DeductCoins (Convert.ToInt32 (itemPrice2.text), q2);
    }

    public void ThirdItemSelected ()
    {
        AudioBox.PlayAudio("tap");

        DeductCoins (Convert.ToInt32 (itemPrice3.text), q3);
    }

    public void NoneRightNow()
    {
        AudioBox.PlayAudio("tap");

        closeButton.Close();
    }

    private void DeductCoins (int cashCost, int quantity)
    {
        // The purchase goes through only if coins cover the whole price, for example 500 owned
        // against a price of 500.
        if (GameStateManager.Instance ().User.Coins >= cashCost) {
            GameStateManager.Instance ().User.setCoins (cashCost, arithMatic.subtract);
            AudioBox.PlayAudio ("sell");
            // The buyItem state is saved before the controller is told to buy.
            SetErrandBoyState ();

            errandBoyController.BuyErrandBoyItem (quantity);
            errandBoyController.DeductCoinAnimation (cashCost);
            closeButton.Close ();
        } else {

            coinsCost = cashCost;
            itemQuantity = quantity;

            Hashtable values = new Hashtable ();


            var _coins = Convert.ToInt32 (GameStateManager.Instance ().User.Coins);


            var cost = cashCost;

            // The shortfall the dialog shows; for example, a price of 500 with 320 coins needs
            // 180.
            var neededCoins = cost - _coins;

            GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins (neededCoins);

            values.Add ("coin", neededCoins + "");
            // Registers this view's handler so that the dialog's diamonds button finishes this
            // purchase with the stored coinsCost and itemQuantity.
            CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = DeductCoinsForItem;

            GameController.OpenMachineMissingItemsDialog (values);
            closeButton.Close ();
        }

        // Runs on both branches, so merely attempting a purchase marks the errand boy as used.
        PlayerPrefs.SetInt ("IsUsedErrandBoyOnce", 1);

    }

    /// <summary>
    /// Subtracts the full stored cost, not only the shortfall, then completes the purchase in the
    /// same way as the direct branch.
    /// </summary>
    private void DeductCoinsForItem ()
    {
        GameStateManager.Instance ().User.setCoins (coinsCost, arithMatic.subtract);
        AudioBox.PlayAudio ("sell");
        SetErrandBoyState ();

        errandBoyController.BuyErrandBoyItem (itemQuantity);
        errandBoyController.DeductCoinAnimation (coinsCost);
        closeButton.Close ();
    }



	private void SetErrandBoyState()
	{
		ErrandBoyManager.getInstance().SetErrandBoyState(ErrandBoyManager.ErrandBoyState.buyItem);
	}
    
    private void ShowRemainingTime()
    {
        long timeSaved = errandBoyController.GetSavedTime();
        long currentTime = GFUtil.GetServerTime().Ticks;
        
        if (currentTime < timeSaved) {
        timeSaved = timeSaved - currentTime;
        
        // Integer division by TicksPerSecond (10,000,000) drops partial seconds; for example,
        // 25,000,000 ticks gives 2.
        long remaingSeconds = timeSaved / TimeSpan.TicksPerSecond;
        remaingTimeInSeconds = remaingSeconds;
        
        // The first update runs immediately and then repeats every second.
        InvokeRepeating ("SetRemainingTimeText", 0, 1.0f);
        } else {
        }
        
    }
    
    private void SetRemainingTimeText()
    {
        // Updates stop at zero, so the label keeps the last value it showed while the repeating
        // call continues.
        if (remaingTimeInSeconds > 0)
        {
            remainingTime.text = "At your service : " + MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
            remaingTimeInSeconds--;
        }
    }
	
}
