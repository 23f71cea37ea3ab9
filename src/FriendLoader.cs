/*
 * Declares friend and dummy-user state fields, with empty Update and LoadFriend bodies.
 * ExecuteInEditMode makes Unity call Update in the editor as well.
 */
using UnityEngine;
using System.Timers;

[ExecuteInEditMode()]
public class FriendLoader : MonoBehaviour
{
    public static string OPEN_WINDOW_ON_FRIEND = "";
    private bool isStateLoaded;
    private bool isStateLoadedError;
    private bool isDummyUser;

    private string fbId = string.Empty;
    private string fbName = string.Empty;
    private string dummyId = "12345";

    void Update()
    {
    }

    private void LoadFriend()
    {
    }
}
