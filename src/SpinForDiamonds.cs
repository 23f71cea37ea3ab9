/*
 * Runs a paid extra spin for the prize wheel. The button acts only after today's free spin has
 * been taken. It then charges the current cost, clears the stored spin date so the wheel accepts
 * another press, and doubles the cost up to 8. The cost is a static field, so all instances share
 * it, and it is not saved.
 */
using UnityEngine;

public class SpinForDiamonds : MonoBehaviour
{
    public static bool check;

    [SerializeField]
    UILabel diamondLabel;
    [SerializeField]
    UISprite bgSprite;
    [SerializeField]
    UISprite wheelSprite;
    [SerializeField]
    Animator animation;

    public static int diamondCost = 2;

    /// <summary>
    /// True greys the wheel, highlights the diamond button and turns on its animation and collider.
    /// False reverses the colours and turns both off, so the button ignores clicks.
    /// </summary>
    public void EnableSpinDiamondsIcon(bool val)
    {
        if(val)
        {
            bgSprite.color = Color.white;
            wheelSprite.color = Color.gray;
        }
        else
        {
            bgSprite.color = Color.gray;
            wheelSprite.color = Color.white;
        }

        animation.enabled = val;
        bgSprite.GetComponent<BoxCollider>().enabled = val;
    }

    public void SpinForDiamondButtonClick()
    {
        // The stored date equals today's server date only once today's spin has been taken, so
        // presses before that do nothing.
        if (PlayerPrefs.GetString("date") == GFUtil.GetServerTime().ToString("MM/dd/yyyy"))
        {
                // This is the same as Diamonds >= diamondCost: with 2 diamonds and a cost of 2, 0
                // > -1 passes.
                if (GameStateManager.Instance().User.Diamonds - diamondCost > -1)
                {
						PlayerPrefs.SetString("date", string.Empty);
	                    EnableSpinDiamondsIcon(false);
	                    GameStateManager.Instance().User.setDiamonds(diamondCost, arithMatic.subtract);
	                    // The cost goes 2, 4, 8; at 8 the doubled value 16 exceeds 8, so the cost
	                    // stays 8.
	                    if (diamondCost * 2 <= 8)
	                    {
	                        diamondCost = diamondCost * 2;
	                        diamondLabel.text = diamondCost + string.Empty;
	                    }
                } else
                {
                    GameController.OpenPurchasementScreen();
                }

        }
    }

	void Start()
	{
		diamondLabel.text = diamondCost + string.Empty;
	}
}
