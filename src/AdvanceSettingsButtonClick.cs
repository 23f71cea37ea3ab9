/*
 * Fades the assigned NGUI panel in when this object is clicked, and out when HideAdvanceSettings
 * is called. Each fade is a coroutine that steps alpha by 0.15 every 0.03 seconds.
 */
using UnityEngine;
using System.Collections;

public class AdvanceSettingsButtonClick : MonoBehaviour {

	[SerializeField]
	private UIPanel advanceSettingsPanel;

	void OnClick()
	{
		StartCoroutine (ShowScreen ());
	}
	public void HideAdvanceSettings()
	{
		StartCoroutine (HideScreen ());
	}

	IEnumerator ShowScreen()
	{
		advanceSettingsPanel.alpha = 0f;
		// Starting from 0, seven steps reach 1.05, which takes about 0.21 seconds. The line after
		// the loop then snaps alpha to exactly 1.
		while (advanceSettingsPanel.alpha < 1f) 
		{
			yield return new WaitForSeconds(0.03f);
			advanceSettingsPanel.alpha += 0.15f;
		}
		advanceSettingsPanel.alpha = 1f;
	}
	IEnumerator HideScreen()
	{
		advanceSettingsPanel.alpha = 1f;
		// This loop mirrors the fade-in. Seven steps go from 1 to about -0.05, and the line after
		// the loop pins alpha at 0.
		while (advanceSettingsPanel.alpha > 0f) 
		{
			yield return new WaitForSeconds(0.03f);
			advanceSettingsPanel.alpha -= 0.15f;
		}
		advanceSettingsPanel.alpha = 0f;
	}
}
