/*
 * Switches the attached UIPanel to constrain-but-don't-clip mode when the object starts.
 */
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/ClipOnPlay")]
public class ClipOnPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<UIPanel> ().clipping = UIDrawCall.Clipping.ConstrainButDontClip;
	}
    
}
