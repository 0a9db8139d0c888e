using UnityEngine;

/// <summary>
/// Attaching this script to an item will equip it to the specified inventory when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Only the first database in InvDatabase.list is used. An empty item list equips nothing.
		if (equipment == null) return;

		// Get the database
		var items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int totalQualities = 12;

		// Grab a random item from the list
		int id = Random.Range(0, items.Count);
		// The list position is also passed as the item's ID.
		InvBaseItem item = items[id];

		// Create a new inventory item from the random choice; we're assuming the database has at least one
		InvGameItem gi = new InvGameItem(id, item);

		// Assign it a random quality and a class
		gi.quality = (InvGameItem.Quality)Random.Range(0, totalQualities);
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

		equipment.Equip(gi);
	}
}
