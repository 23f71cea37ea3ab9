/*
 * Sets the floating reward labels, prefixing each amount with a plus sign.
 */
using UnityEngine;

public class ClaimedRewards : MonoBehaviour
{
	
	[SerializeField]
	
	private UILabel xpsLabel;
	
	[SerializeField]
	private UILabel diamondsLabel;


	public void SetXps (string text)
	{
		xpsLabel.text = "+ " + text; 
	}
	
		public void SetDiamonds (string text)
	{
		diamondsLabel.text = "+ " + text;
	}

}
