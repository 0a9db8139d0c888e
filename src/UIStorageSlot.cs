using UnityEngine;

/// <summary>
/// Slot that can be used to place items into item storage lists.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Inventory from which the item will become part of.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Slot in the character's inventory.
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Return an item from the equipment slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; }}

	/// <summary>
	/// Equip the specified item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
