using UnityEngine;

/// <summary>
/// The newspaper stand on the farm: a click opens the newspaper of friends' sale ads
/// (NewspaperView), from level 7 on, which is when LevelUpManager announces it.
/// </summary>
public class NewspaperController : MonoBehaviour
{
	public const string NEWSPAPER_PREFAB = "Newspaper/NewspaperPrefab";
	public const int NEWSPAPER_UNLOCK_LEVEL = 7;

	void OnClick()
	{
		PinchController.IsCancelClick = true;
		if (GameController.GetGameDataController().IsOnFriend)
		{
			return;
		}
		if (GameStateManager.Instance().User.Level < NEWSPAPER_UNLOCK_LEVEL)
		{
			GameController.DisplayOnScreenMessage("Newspaper unlocks \n at level " + NEWSPAPER_UNLOCK_LEVEL, transform.position.x, transform.position.y);
			return;
		}
		AudioBox.PlayAudio("tap");
		GameObject newspaper = GFUtil.ShowPrefabAtDialogCamera(NEWSPAPER_PREFAB);
		newspaper.GetComponent<NewspaperView>().SetNewspaperControllerObject(gameObject);
	}
}
