/*
 * On click, grants one diamond, hides the ticket, and floats a "+1" diamond icon up from the
 * ticket's position.
 */
using UnityEngine;

public class ClaimReward : MonoBehaviour {
	void OnClick() {
		
		GameController.AddData ("diamonds" , 1);
		GameObject go = GameObject.Find ("Ticket");


		TicketController.HideTicket();
		GameController.MoveOnScreenIcon (go.transform.position, new Vector2 (0.0f , 2.5f) , 8.0f,0.0f,"icon_diamonds" ,("+" + 1.ToString () + " "));
		// The ticket is deactivated last because its position is read above, and GameObject.Find
		// only finds active objects.
		go.SetActive (false);
	}
}
