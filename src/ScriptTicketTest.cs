/*
 * Keeps an animation stopped, then plays it 5 seconds after start and every 10 seconds after that.
 * Each play is cut off after 2 seconds. A click stores 1 under the PlayerPrefs key "itsOn".
 */
using UnityEngine;

public class ScriptTicketTest : MonoBehaviour {
	[SerializeField]
	private Animation anim;

	// Use this for initialization
	void Start () 
	{
		anim.Stop ("TicketAnimation");
		InvokeRepeating ("PlayAnimationAfter5Seconds", 5, 10);
	}

	void OnClick()
	{
		PlayerPrefs.SetInt ("itsOn", 1);
	}

	private void StopAnim()
	{
		anim.Stop ("TicketAnimation");
	}
	void PlayAnimationAfter5Seconds()
	{
		anim.Play ();
		Invoke ("StopAnim", 2f);
	}
}
