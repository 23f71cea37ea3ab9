/*
 * Popup that awards ten diamonds per pending gift; claiming re-enables touches, fades the grid
 * box, adds the diamonds and closes itself.
 */
using UnityEngine;
using Utils;

public class UserMessagePopupController : MonoBehaviour {

	[SerializeField] private UILabel diamondsCount;
	private int coinsCount;

	void Start () {
		// Computed once in Start, so 3 gifts give 30.
		coinsCount = BoatOrderCloudController.Instance.GetGiftsList ().Count * 10;
		diamondsCount.text = coinsCount + string.Empty;
	}

	public void ClaimReward()
	{
		GameController.GridMovement.EnableTouches ();
		OnGridBox.Instance.removeFromGrid ();
		GameController.AddData ("diamonds", coinsCount);
		Destroy (this.gameObject);
	}

}
