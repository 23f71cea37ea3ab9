using UnityEngine;


// युनिटी class 
public class DebugPanel : MonoBehaviour {
	
	/// <summary>
	/// Never read in this class; only notYetDone affects what Update does.
	/// </summary>
	private bool DestroyOnStart;
	private bool notYetDone = true;
	
	//the function called when class is initialised in the memory
	void Awake()
	{

	}
	
	// Update is called once per frame
	//function called every refresh by unity
	void Update () {
		if (notYetDone)
		{
			// The flag is cleared before the call, so the call happens on the first frame only.
			notYetDone = false;
			DestroyGameobject();
		}
	}
	
	private void DestroyGameobject()
	{
	}
}
