/*
 * Handles a level-up share button for Facebook. A click posts an image to the wall when the
 * session already holds publish_actions. If the session is valid but lacks that permission, the
 * click asks for it instead. With no valid session, the click does nothing. Helper methods read
 * and write the auto-post setting in PlayerPrefs.
 */
using UnityEngine;

public class FacebookShareLevelUp : MonoBehaviour {

	private bool canPost;
	public UIToggle toggle;
	private bool doOnce;
	private bool isPosted;

	[SerializeField]
	private GameObject shareButton;

	void Start () {
	}

	private void SetToggleButtonState()
	{
	}

	public void ShareButtonClicked()
	{
		if(FacebookCombo.isSessionValid() && isPermissionGranted ("publish_actions"))
		{
			GFUtil.PostImageOnWall();
		}else if(FacebookCombo.isSessionValid())
		{
			string[] perms = {"publish_actions"};
			FacebookCombo.reauthorizeWithPublishPermissions(perms,FacebookSessionDefaultAudience.Everyone);
		}
	}

	void Update () 
	{
	}

	/// <summary>
	/// This is a substring match, so any granted permission whose name contains permName counts. A
	/// null permission list returns false.
	/// </summary>
	private bool isPermissionGranted(string permName)
	{
		System.Collections.Generic.List<object> permList = FacebookCombo.getSessionPermissions();
		
		if (permList == null) return false;

		foreach(object perm in permList)
		{
			string p = (string)perm;
			
			if( p.Contains(permName))
			{
				return true;
			}
		}
		
		return false;
	}
	
	private bool GetAutoPostValue()
	{
		// A missing key defaults to 1, so auto-posting counts as on until EnableAutoPost(false)
		// stores 0.
		int autoPostValue = PlayerPrefs.GetInt("GF_IsAutomaticWallPostOn", 1);

		if (autoPostValue == 1)
		{
			return true ;
		}
		
		return false;
	}
	
	public void OnEnableDisableAutoPost()
	{

	}
	
	private void EnableAutoPost(bool val)
	{
		if (val)
		{
			PlayerPrefs.SetInt("GF_IsAutomaticWallPostOn", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GF_IsAutomaticWallPostOn", 0);
		}
	}

	private void EnableShareButton(bool val)
	{
	}

}
