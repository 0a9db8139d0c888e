// Replacement of the NGUI library's example inventory that EquipItems, EquipRandomItem,
// UIEquipmentSlot and UIStorageSlot use: item database, items, equipment, storage and slots.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head }

	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Worn, Plain, Common, Fine, Good, Superior, Rare, Epic, Heroic, Mythic, Legendary }

	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		baseItem = bi;
	}

	public string name { get { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; } }
}

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mList = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases of the running scene.</summary>
	public static InvDatabase[] list
	{
		get
		{
			mList.RemoveAll(d => d == null);
			return mList.ToArray();
		}
	}

	void Awake() { mList.Add(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			InvBaseItem item = db.items.Find(i => i.id16 == id);
			if (item != null) return item;
		}
		return null;
	}
}

/// <summary>Holds one item a slot.</summary>
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item into its own slot and returns the item it replaces.</summary>
	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>An item that doesn't fit the slot is refused and handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return mItems.TryGetValue(slot, out InvGameItem item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	readonly Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) { return mItems.TryGetValue(slot, out InvGameItem item) ? item : null; }

	/// <summary>Returns the item it replaces; a slot past the storage refuses the item.</summary>
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>
/// Shows the observed item on its label. A click swaps the item held by the pointer with the
/// slot's item.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;

	/// <summary>The item held by the pointer.</summary>
	public static InvGameItem draggedItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { draggedItem = Replace(draggedItem); }

	void Update()
	{
		if (label != null)
		{
			InvGameItem item = observedItem;
			label.text = item != null ? item.name : "";
		}
	}
}
