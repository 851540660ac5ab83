using UnityEngine;

/// <summary>
/// This script equips the player with the specified items at startup.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment inv = GetComponent<InvEquipment>();
			// Adds the equipment component if the object lacks one.
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			int itemLevelUpperLimit = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				// Unknown IDs are logged and skipped.
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// The integer Random.Range excludes its maximum, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range((int)0, itemLevelUpperLimit);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					inv.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// This script is no longer needed
		Destroy(this);
	}
}
