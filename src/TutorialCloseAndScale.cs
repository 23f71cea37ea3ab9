/*
 * Pops a tutorial dialog in and out, using elastic scale-in when animations are enabled and a
 * timed scale-out on close. It can also destroy a target object and notify a listener when the
 * dialog closes.
 */
using UnityEngine;
using System.Collections;

public class TutorialCloseAndScale : MonoBehaviour
{
	public GameObject scaleTarget;
	public GameObject destroyTarget;
	public float duration;
	/// <summary>
	/// The close duration chosen in Open: the inspector duration when animations are on, 0 when
	/// they are off, so closing is instant.
	/// </summary>
	private float passDuration;


	public OnDialogClose onDialogClose;
	public delegate void OnDialogClose();
	
	void Start ()
	{
		Open ();
	}
	
	public void Open ()
	{
		if (GameController.Settings.animations) {
			if (scaleTarget != null) {
				passDuration = duration;
				Hashtable hashtable = new Hashtable ();
				hashtable.Add ("x", 0.01f);
				hashtable.Add ("y", 0.01f);
				hashtable.Add ("z", 0.01f);
				// Scale-in lasts five times the close duration; with duration 0.2 it takes 1
				// second, after a 0.1-second delay.
				hashtable.Add ("time", passDuration * 5);
				hashtable.Add ("delay", 0.1f);
				hashtable.Add ("easetype", "easeOutElastic");
				iTween.ScaleFrom (scaleTarget, hashtable);
			}
		} else {
			passDuration = 0;
		}
	}
	
	void OnClick ()
	{
		// Clicking marks the machine as closed before the dialog itself closes.
		GameController.Machine.open = false;
		Close ();
	}
	
	public void Close ()
	{
		if (scaleTarget != null) {
			LeanTween.scale (scaleTarget, new Vector3(0.01f, 0.01f, 0.01f), passDuration).setEase (LeanTweenType.easeOutSine);
		}

		if (onDialogClose != null) {
			onDialogClose ();
		}

		if (destroyTarget != null) {
			// Destroyed once the scale-down should have finished, so the shrink is visible before
			// the object goes.
			Destroy (destroyTarget, passDuration);
		}
	}
}
