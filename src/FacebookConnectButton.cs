/// <summary>
/// Facebook connect button.
/// </summary>
using UnityEngine;
using Prime31;

public class FacebookConnectButton : MonoBehaviour {

    void OnClick()
    {
        // When signed in to Play Game Services, a confirmation dialog is shown, given
        // "FacebookConnect" and this component. Otherwise the connect runs at once.
        if (PlayGameServices.isSignedIn())
        {
            GFUtil.ShowConfirmationDialog("Warning", "You will be disconnected from Google Account. ", "FacebookConnect", this);
        }
        else 
        {
            FacebookConnect();
        }
    }
    public void FacebookConnect()
    {
        // Hands the connection over to the FriendsController singleton.
        FriendsController.instance.ConnectButtonClicked();  
        Debug.Log("facebook connect button is clciked");
    }

}
