/*
 * Switches between the player's farm and a neighbour's farm. Each switch first sets the flags and
 * friend ids, then sets ServerConstants.gameType, then asks the LoadGameState on the GAMESTATE
 * object to fetch state. The fetch reads gameType to choose which request to send, so this order
 * matters.
 */
using UnityEngine;

public class FriendStateController : MonoBehaviour
{
		[SerializeField] DisplayGame
				displayGame;
	
		public void LoadNeighbourFarm (string friendId, string friendName)
		{
				// Posts the current state before PreNeighbourFunc turns posting off for the visit.
				Singleton<SCGameStateHandler>.Instance.postGameState (false);
				PreNeighbourFunc (friendId, friendName);
				ServerConstants.gameType = GameType.Neighbour;
				FetchGameState ();
		}

		public void LoadMyFarm ()
		{
				PreMyFunc ();
				ServerConstants.gameType = GameType.Normal;
				FetchGameState ();
		}
	
		void PreNeighbourFunc (string friendId, string friendName)
		{
				GameStateManager.Instance ().ShouldPostGameState = false;
				GameController.GetGameDataController ().IsOnFriend_QuickSet = true;
				GameController.FRIEND_FACEBOOK_ID = friendId;
				GameController.FRIEND_FACEBOOK_NAME = friendName;
		}
	
		void PreMyFunc ()
		{
				GameController.GetGameDataController ().IsOnFriend_QuickSet = false;
		}
	
		void FetchGameState ()
		{
				// If no GAMESTATE object exists, nothing is fetched.
				GameObject gameState = GameObject.FindGameObjectWithTag ("GAMESTATE");
				if (gameState != null) {
						gameState.GetComponent<LoadGameState> ().FetchGameState ();	
				}
		}

}
