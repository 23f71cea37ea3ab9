/*
 * Shows a name label over an inventory slot while it is pressed and hides it on release. The
 * shared label is resolved lazily through InventoryItemLabelRef and fetched again whenever it or
 * its background or text part is null. The name comes from StashItemIds, keyed by the display
 * value of the first InterfaceDataLabel under the parent, and setting itemName also writes the
 * text into the label.
 */
using UnityEngine;


public class InventoryItemButton : ShowItemNameButtonBase {

	private InventoryItemLabel itemLabel
	{
		get
		{
			// Fetched again when the label or either of its parts is gone, e.g. after the label
			// object is rebuilt.
			if(_itemLabel == null || _itemLabel.background == null || _itemLabel.label == null)
			{
				_itemLabel = InventoryItemLabelRef.GetInventoryItemLabel (transform);
			}
			return _itemLabel;
		}
	}

	private InventoryItemLabel _itemLabel;

	public InterfaceDataLabel dataLabel;

	public string _itemName = string.Empty;
	public override string itemName {
		get {
			return _itemName;
		}
		set {
			_itemName = value;
			itemLabel.SetText(_itemName);
		}
	}

	void Awake()
	{
		// Clears serialized references so both are looked up at runtime.
		_itemLabel = null;
		dataLabel = null;
	}

	private string StashItemName
	{
		get
		{
			if (dataLabel == null) {

				// Includes inactive children and takes the first match.
				InterfaceDataLabel[] tempArray = transform.parent.GetComponentsInChildren<InterfaceDataLabel>(true);
				if(tempArray!=null && tempArray.Length>0)
				{
					dataLabel = tempArray[0];
				}
			}

			if(dataLabel==null)
			{
				// Assigning through the itemName setter also updates the label text.
				itemName = "Unknown";
			}
			else
			{
				itemName = StashItemIds.GetItemName(dataLabel.display);
			}
			
			return itemName;
		}
	}

	public override void OnPress (bool pressed)
	{
		if (pressed) {

			itemLabel.Show(transform, StashItemName);
		} else {

			itemLabel.Show(false);
		}
	}
}
