/*
 * Holds an error status, title, message and a showing flag as fields set in the Inspector.
 */
using UnityEngine;

[AddComponentMenu("Sample Studio/CheckSystemStatus")]
public class CheckSystemStatus : MonoBehaviour
{
	public string errorStatus;
	public string errorTitle;
	public string errorMessage;
	public bool errorShowing;
}
