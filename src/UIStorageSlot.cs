using UnityEngine;

/// <summary>
/// This class accepts and relinquishes items externally.
/// Masked items ignore all of the processing done in this class.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Inventory storage that will receive to these events.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Equipment slot that this object links to.
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Equipment can only take non-mask items.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Give the item the the equipment script.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage linked, the offered item is handed back unchanged and the slot stays
		// empty.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
