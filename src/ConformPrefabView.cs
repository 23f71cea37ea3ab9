/*
 * Shows a level and user name and forwards yes or no to GameManager's OKClick or OnCancelClick,
 * then destroys its own object so each answer is handled once.
 */
using UnityEngine;

public class ConformPrefabView : MonoBehaviour
{
	public UILabel cloudFarmName;

	public UILabel cloudFarmLevel;

	public void SetView(int level, string username)
	{
		cloudFarmLevel.text = level + string.Empty;
		cloudFarmName.text = username;
	}

	public void OnYesButtonClicked()
	{
		Debug.Log("OnYesButtonClicked");
		GameManager.Instance.OKClick();
		DestroyMe();
	}

	public void OnNoButtonClicked()
	{
		GameManager.Instance.OnCancelClick();
		DestroyMe();
	}

	private void DestroyMe()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
