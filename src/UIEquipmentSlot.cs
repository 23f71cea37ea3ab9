using UnityEngine;

/// <summary>
/// This class accepts and relinquishes items externally.
/// Masked items ignore all of the processing done in this class.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Inventory equipment that will receive to these events.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Equipment slot that this object links to.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Equipment can only take non-mask items.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Give the item the the equipment script.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment linked, the offered item comes back unchanged, so the caller keeps it
		// and nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
