using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On start, equip all of the specified items into the InventoryEquipment script.
/// This equipment can then be read by other scripts attached to the same game object,
/// such as UIEquipmentSlot.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of Item IDs that you want equipped on start.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Create the InvEquipment component as needed
			InvEquipment eq = GetComponent<InvEquipment>();
			// Added only when missing, so an existing InvEquipment keeps what it already holds.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range leaves out its upper bound, so quality indices run from 0 to
			// 11.
			int qualityCount = 12;

			// Go through all valid item IDs
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				// IDs that don't resolve only log a warning, and the remaining IDs are still
				// equipped.
				InvBaseItem item = InvDatabase.FindByID(id);

				// If we can resolve the numeric ID into an actual item, proceed
				if (item != null)
				{
					InvGameItem gameItem = new InvGameItem(id, item);

					// Randomize the quality and item level
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					gameItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

					// NOTE: You don't need random items. You can change the script's code to always
					// create the same item(s) as needed -- for example based on quest progression.
					// Similarly you can use this to create specific items based on player's level and such.

					// Equip this item
					eq.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// We're done here
		Destroy(this);
	}
}
