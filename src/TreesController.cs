/*
 * Declares a Unity component whose two methods do nothing.
 */
using UnityEngine;

public class TreesController : MonoBehaviour{

	void Start () {
		
	}

	private void Attach(){

	}
}
