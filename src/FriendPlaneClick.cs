/*
 * On a friend's farm, a tap shows a "Plane" message at the object's position, and both done icons
 * are hidden again on every frame.
 */
using UnityEngine;

public class FriendPlaneClick : MonoBehaviour {

    public UISprite planeUnlock_DoneIcon;
    public GameObject planeProduct_DoneIcon;

    void OnClick()
    {
        if (GameController.GetGameDataController().IsOnFriend)
        {
            GameController.DisplayOnScreenMessage("Plane", transform.position.x, transform.position.y);
        }
    }
	
	// Update is called once per frame
	void Update () {
        planeUnlock_DoneIcon.enabled = false;
        planeProduct_DoneIcon.SetActive(false);
	}
}
