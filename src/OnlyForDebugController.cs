/*
 * Outside debug mode, moves the object far away to (1000, 1000, 1000) at start rather than
 * disabling it.
 */
using UnityEngine;

[AddComponentMenu("Studio Tools/OnlyForDebugController")]
public class OnlyForDebugController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!GameController.debugMode)
		{
			transform.position = new Vector3(1000f,1000f,1000f);
		}
	}
}
