/*
 * Starts a fresh game: it sets the just-created flag, creates the user, prepares offers and wheel
 * data, then sets three first-run PlayerPrefs flags.
 */
using UnityEngine;

public class GameStateLoader : MonoBehaviour
{
	bool isGameDataPopulated =  false;
	
	[SerializeField]
	private Transform MachinesParent;
	
	void LoadGameData ()
	{
	}
	
	
	
	public static void CreateNewGame()
	{
    RemotingServicesNs.GanjaServer.IsGameJustCreated = true;
		GameStateManager.Instance().User.createNewUser();
      GameController.ReadForUsbaleOffersNew(GameController.GlobalCustomerData.Customer.CustomerA);
		
		WheelManager.getInstance().PopulateWheelData();
		
		PlayerPrefs.SetInt("StashWiped",1);
		PlayerPrefs.SetInt("StashRewardClaimed", 1);
		PlayerPrefs.SetInt("IsInvetoryChecked",1);
	}
	

	void Update ()
	{
	}
}
