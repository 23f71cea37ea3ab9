/*
 * Opens the Play Games achievements screen when this object receives an NGUI click.
 */
using UnityEngine;
using Prime31;

public class GoogleAchievementButton : MonoBehaviour
{
    void OnClick()
	{
		PlayGameServices.showAchievements();
	}
}
