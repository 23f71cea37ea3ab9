/*
 * Loading overlay kept alive across scene loads. EnableLoading sets the label and, after one
 * second, switches to the normal game type and asks loadGameState to fetch the game state.
 * DestoryLoading re-enables the sleep timeout and removes the object.
 */
using UnityEngine;
using System.Collections;

public class LoadGameScene : MonoBehaviour
{
	public UILabel mtext;
	public LoadGameState loadGameState;
	 void Awake()
    {
        // Survives the scene change so the loading text stays visible while loading.
        DontDestroyOnLoad(gameObject);
    }
	 public void EnableLoading()
	 {
	    mtext.text = "Loading Ganja Farmer!";

		StartCoroutine(LoadScene());
	 }
	
	 IEnumerator LoadScene()
	 {
		// Waits one second before starting the fetch.
		yield return new WaitForSeconds(1f);
		
		ServerConstants.gameType = GameType.Normal;
		loadGameState.FetchGameState();
		
		if(gameObject != null)
		{
		}
	 }
	 public void DestoryLoading()
	 {
		DeductionAnimation.instance.EnableSleepTimeout ();
		if(gameObject != null)
		{
	 		Destroy(gameObject);
		}
	 }
	void DestroyMe()
	{
		Destroy (gameObject);
	}
}
