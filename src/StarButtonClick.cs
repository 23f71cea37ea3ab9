/*
 * Opens the user stats popup for the level after the player's current one when the star button is
 * clicked.
 */
using UnityEngine;

public class StarButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		GFUtil.ShowUserStatsPopup (GameStateManager.Instance ().User.Level + 1);
	}
}
