using UnityEngine;

/// <summary>
/// Slot that can be used to equip items that match the specified type.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Inventory from which the item will become part of.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Type of equipment specifying which item slots will be observed.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Return an item from the equipment slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; }}

	/// <summary>
	/// Equip the specified item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
