using UnityEngine;

/// <summary>
/// The name bubble of the level-up dialogs, found by its tag "LevelUpDescription": LevelUpItem
/// sets its text and shows it over the pressed item. The object stays active so the tag lookup
/// finds it; only descriptionBox is hidden.
/// </summary>
public class LevelUpDescription : MonoBehaviour
{
	public UILabel descriptionLabel;
	public GameObject descriptionBox;
	/// <summary>
	/// Where the bubble sits relative to the item.
	/// </summary>
	public Vector3 offset = new Vector3(0f, 60f, 0f);

	void Start()
	{
		HideDescription();
	}

	public void SetDescription(string text)
	{
		descriptionLabel.text = text;
	}

	public void ShowDescription(Vector3 localPosition, Transform parent)
	{
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = localPosition + offset;
		descriptionBox.SetActive(true);
	}

	public void HideDescription()
	{
		descriptionBox.SetActive(false);
	}
}
