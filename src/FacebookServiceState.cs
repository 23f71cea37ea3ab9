/*
 * Keeps one static flag that any code can read and set.
 */
using UnityEngine;

public static class FacebookServiceState
{
	public static bool isFriendsPopulatedOnce = false;
}
