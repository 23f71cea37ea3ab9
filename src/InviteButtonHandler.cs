/*
 * Forwards a click to the shared InviteSocial instance.
 */
using UnityEngine;

public class InviteButtonHandler : MonoBehaviour
{
	void OnClick()
	{
		InviteSocial.instance.ApplyClickAction();
	}
}
