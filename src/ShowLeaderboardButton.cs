/*
 * Opens the leaderboard prefab when the attached UI object is clicked.
 */
using UnityEngine;

public class ShowLeaderboardButton : MonoBehaviour {

    void OnClick()
    {
        GFUtil.ShowLeaderBoardPrefab();
    }
}
