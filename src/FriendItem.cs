/*
 * On click, shows the friend loading indicator and asks GFUtil to load the farm of the Facebook id
 * and display name this list row holds.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {

    public const string FACEBOOK_NPC_ID = "YOUR_FACEBOOK_NPC_ID";
	public bool Is_NPC;
    [HideInInspector]
	public string facebookId;
	public UILabel friendName;
	public UITexture friendImage;
	public UISprite helpMark;
	public UIDragScrollView friendScrollView;
	
	[HideInInspector]
	public bool resultArrived = false;
	[HideInInspector]
	public bool failedReturnParse = false;
	
	void OnClick()
	{
		GFUtil.ShowLoadingIndicatorForFriend(true);
		MoveToFriend();
	}
	
	void MoveToFriend(){
        // NPC rows overwrite facebookId with the fixed NPC constant before loading, so whatever id
        // was stored earlier is lost.
        if (Is_NPC)
        {
            facebookId = FACEBOOK_NPC_ID;
        }
		GFUtil.LoadFarm(true,facebookId,friendName.text);
	}
	
	void OnDestroy()
	{
		friendImage = null;
	}
}
