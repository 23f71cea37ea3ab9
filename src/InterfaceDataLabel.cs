/*
 * Keeps a UI label showing the stash text for one item id, refreshed by a coroutine every quarter
 * second. Pause notifications stop the coroutine. Resume restarts it, and so does re-enabling once
 * canCheck is set. For inventory items, it hides the parent object while the id is missing from
 * the unlocked-items table.
 */
using System.Collections;
using UnityEngine;
using _SysNs;

[AddComponentMenu("GanjaFarm/Interface/Data Label")]
public class InterfaceDataLabel : GlobalNotificationListener
{
	public StashItemIds.ItemId display;

	private UILabel label;

	private GameObject parentObj;

	public bool isInventoryItem;

	public bool autoUpdate = true;

	private string oldText = string.Empty;

	public string text;

	private bool canCheck;

	private IEnumerator updater;

	protected override void Start()
	{
		parentObj = base.gameObject.transform.parent.gameObject;
		label = base.gameObject.GetComponent<UILabel>();
		text = null;
		StartUpdater();
	}

	protected override void OnNotification(GlobalNotifier.NotificationId id)
	{
		switch (id)
		{
		case GlobalNotifier.NotificationId.DoPauseGame:
			StopUpdater();
			canCheck = false;
			break;
		case GlobalNotifier.NotificationId.DoResumeGame:
			StopUpdater();
			StartUpdater();
			canCheck = true;
			break;
		}
	}

	private void OnEnable()
	{
		if (canCheck)
		{
			StopUpdater();
			StartUpdater();
		}
	}

	private void StartUpdater()
	{
		updater = Updater();
		StartCoroutine(updater);
	}

	private void StopUpdater()
	{
		if (updater != null)
		{
			StopCoroutine(updater);
			updater = null;
		}
	}

	private IEnumerator Updater()
	{
		while (autoUpdate)
		{
			// The label is written only when the text changes. The first change also sets
			// canCheck, so a later OnEnable restarts the loop.
			if (!oldText.Equals(StashItemIds.GetStashText(display)))
			{
				oldText = StashItemIds.GetStashText(display);
				label.text = oldText;
				canCheck = true;
			}
			if (isInventoryItem && !LevelUpManager.getInstance().hashtableForUnlockedItems.ContainsKey(display.ToString()))
			{
				parentObj.SetActive(false);
			}
			yield return new WaitForSeconds(0.25f);
		}
	}

	/// <summary>
	/// In edit mode only, shows the item id in the label and object name so each label can be
	/// identified in the scene.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (!Application.isPlaying)
		{
			base.gameObject.GetComponent<UILabel>().text = "str " + display.ToString();
			base.name = "Label " + display.ToString();
		}
	}
}
