/*
 * Placeholder component whose Start and Update do nothing.
 */
using UnityEngine;

public class ButtonTicket : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
}
