using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script that picks a random item and assigns it to the equipment on click.
/// This is just an example of how to create in-game items at run-time and assign them to equipment slots.
/// OnClick() function used for simplicity's sake. Hovering over a collider that uses this script
/// will cause an item to be equipped. Alternatively OnPress(bool pressed) can be used instead in conjunction with UIButton.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Pick a random item index
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Reads only the first database, which must exist or this indexing throws.
		if (items.Count == 0) return;

		// Everything in this script is an example -- this is never a good idea for shipping
		int qualityCount = 12;
		// Upper bound excluded: with 5 items, index is 0 to 4.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		// The list position is what gets passed as the item ID.
		InvGameItem item = new InvGameItem(index, baseItem);

		// Randomize the quality and item level
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// NOTE: You don't need random items. You can change the script's code to always
		// create the same item(s) as needed, such as based on quest progression.
		// Similarly you can use this to create specific items based on player's level and such.

		// Equip this item
		equipment.Equip(item);
	}
}
