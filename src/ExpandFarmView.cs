/*
 * Expand-farm confirmation dialog built from a coin row and a deed row. UpdateView passes the coin
 * requirement to coinItem and the deed requirement to shovelItem. Update polls both rows every
 * frame and, once both are available, whitens the tick and enables its collider. Pressing the tick
 * deducts both requirements, changes the field-unlocking controller's state, and closes the
 * dialog.
 */
using UnityEngine;

public class ExpandFarmView : MonoBehaviour 
{
	[SerializeField]
	private UISprite tickMark;

	[SerializeField]
	private UISprite circle;
	
	[SerializeField]
	private CloseAndScaleButton closeAndScaleButton;

	[SerializeField]
	private ExpandFarmItemView coinItem;

	[SerializeField]
	private ExpandFarmItemView shovelItem;

	public void TickButtonOnClick ()
	{
        AudioBox.PlayAudio("speedup");
		// Both rows deduct their full requirements before the field state changes.
		coinItem.DeductAmount();
		shovelItem.DeductAmount();
		
		GameController.ClearScreen.fieldUnlockingController.ChangeThingState (true, false);
		
		closeAndScaleButton.Close();
		
	}

	void Update ()
	{
		// Nothing here turns the tick off again, so once enabled it stays clickable.
		if (coinItem.IsItemAvailable() && shovelItem.IsItemAvailable())
		{
			circle.color = Color.white;
			tickMark.color = Color.white;
			tickMark.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void UpdateView (int coins, int deeds)
	{
		coinItem.UpdateView(coins);
		shovelItem.UpdateView(deeds);
	}

	public void CloseUI ()
	{
		closeAndScaleButton.Close();
	}
}
