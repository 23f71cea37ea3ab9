/*
 * On click, opens the friends screen through the tagged FacebookInitManager when it exists.
 */
using UnityEngine;

public class MenuFriendButton : MonoBehaviour {
	
	void OnClick() {
		GameObject temp = GameObject.FindGameObjectWithTag("FacebookSceneOpen");
		if(temp!=null)
		{
			temp.GetComponent<FacebookInitManager>().FriendButtonClicked();
		}
	}
}
