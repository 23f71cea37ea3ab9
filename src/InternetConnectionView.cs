/*
 * Handles the retry button of a no-internet dialog. It hides the dialog first. If the connection
 * is back, it either restarts a game that has already loaded, or runs the registered resume
 * callback and closes the dialog. Otherwise it shows the dialog again a tenth of a second later.
 */
using UnityEngine;

public class InternetConnectionView : MonoBehaviour
{
	private GameObject obj;
	
	[SerializeField]
	private CloseAndScaleButton closeButton;
	
	[SerializeField]
	private UILabel msgLabel;
	
	public void TryAgainButtonOnClick()
	{
		obj = this.gameObject;
		if(obj != null)
		{
			obj.SetActive(false);
		}
		
		if(GFUtil.IsInternetAvailable())
		{
			if(GameController.GetGameDataController().IsGameLoaded)
			{
				GameController.GetGameDataController().IsGameLoaded = false;
				GFUtil.RestartGame();
			}else{
			
				if(GameController.onInternetResumeMethodToRestartGame != null)
				{
					GameController.onInternetResumeMethodToRestartGame();
				}
				closeButton.Close();
			}
		}else
		{
			this.Invoke("DisplayAgain", 0.1f);
		}
	}
	
	private void DisplayAgain()
	{
		obj.SetActive(true);	
	}
}
