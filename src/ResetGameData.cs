using UnityEngine;
using System.Collections;

// When the game is loaded, this script clears the cache, waits, and loads the splash screen
// Used to debug the loading routine of Ganjafarm
[AddComponentMenu("Briberia Ixsazo/ResetGameData")]
public class ResetGameData : MonoBehaviour {
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1.0f);
		// Wipes all PlayerPrefs, including saved unlock states, one second after the scene loads.
		PlayerPrefs.DeleteAll();		
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(1.0f);
		// Holding A two seconds after the wipe stays in this scene instead of loading the splash
		// screen.
		if(Input.GetKey (KeyCode.A)) {
		}
		else {
			// Restarts as GFUtil does, so the splash screen's fetch loads GameScreen again.
			GFUtil.RestartGame();
		}
	}
}
