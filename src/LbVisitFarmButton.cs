/*
 * Loads a friend's farm from a leaderboard entry, plays a tap sound and closes the panel.
 */
using UnityEngine;

public class LbVisitFarmButton : MonoBehaviour {

	public CloseAndScaleButton closeAndScaleButton;
	public string userId = string.Empty;
	public string userName = string.Empty;


	void OnClick() {

		// Requires a userId of at least two characters; otherwise a click does nothing.
		if(userId.Length>1)
		{
			GFUtil.ShowLoadingIndicatorForFriend(true);
			GFUtil.LoadFarm(true, userId, userName);
			
			AudioBox.PlayAudio("tap");
			closeAndScaleButton.Close();
		}
	}
}
