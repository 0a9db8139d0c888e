using UnityEngine;

/// <summary>
/// Use this script to have items equipped on start. You can use this to have items equipped on an NPC before the game starts.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// ID of the item to be equipped. IDs are specified in the generated Examples/ExampleInventoryData script.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Runs once. The component removes itself afterwards, whether or not any item was equipped.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			if (eq == null)
			{
				// Adds the equipment component if it is missing, so the listed items always have a
				// target.
				eq = gameObject.AddComponent<InvEquipment>();
			}

			int totalQualities = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					// Random.Range(int, int) excludes the maximum, so the quality is 0..11.
					item.quality = (InvGameItem.Quality)Random.Range(0, totalQualities);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					// Unknown IDs are skipped, and the rest are still equipped.
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}
		Destroy(this);
	}
}
