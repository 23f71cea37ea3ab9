/*
 * Shows and hides a loading overlay with either an opaque texture or a transparent sprite as
 * background. Friend loads always use the opaque background and add a random tip.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour {

	public GameObject loadingPrefab;
	public UITexture background;
	public UISprite transparentBg;
	public UILabel friendTipLabel;

	string []tips;
	
	// Use this for initialization
	void Start () {

		// Tips are filled in Start, so ShowFriendIndicator must not run before Start.
		tips = new string[11];
		tips[0] = " Poppy finds best deal in town for you.  ";
		tips[1] = " Wheel of fortune give's you special items. ";
		tips[2] = " You can sell items to your friends using the dispensary. ";
		tips[3] = " You can buy items from your friends using the Newspaper. ";
		tips[4] = " You can costumize your Ganja Farmer experience from settings panel. ";
		tips[5] = " Visit your friends to get rewards. ";
		tips[6] = " Who said money doesn't grow on tree's has never sold weed! ";
		tips[7] = " Riding the magic dragon. ";
		tips[8] = " You can’t complain when you have Mary Jane. ";
		tips[9] = " Study high, take the test high, get high scores! ";
		tips[10] = " Study high, take the test high, get high scores! ";
	}

	public void ShowIndicator(bool isTransparent)
	{
		loadingPrefab.SetActive (true);
		// Regular loads clear any tip left from a friend load.
		friendTipLabel.text = string.Empty;
		if (isTransparent) {
			background.enabled = false;
			transparentBg.enabled = true;
		} else {
			transparentBg.enabled = false;
			background.enabled = true;
		}
	}

	public void HideIndicator()
	{
		loadingPrefab.SetActive (false);
	}

	public void ShowFriendIndicator()
	{
		loadingPrefab.SetActive (true);
		background.enabled = true;
		transparentBg.enabled = false;

		ShowTip ();
		
	}

	private void ShowTip()
	{
		// The integer Random.Range excludes its maximum, so with 11 tips the index falls in 0 to
		// 9.
		int randomIndex = Random.Range(0,tips.Length-1);
		friendTipLabel.text = "" + tips[randomIndex];
	}
}
