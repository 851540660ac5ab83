/*
 * On click, builds one item from a randomly chosen entry of the first registered item database,
 * gives it random quality and level, and equips it on the assigned equipment.
 */
using UnityEngine;

/// <summary>
/// Sample script that shows how you can instantiate and equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		InvDatabase db = InvDatabase.list[0];
		var itemsWeCanEquip = db.items;
		if ( itemsWeCanEquip.Count == 0 ) return;

		int itemLevelUpperLimit = 12;

		int baseItemIndex = Random.Range(0, itemsWeCanEquip.Count);
		
		InvBaseItem baseItem = itemsWeCanEquip[baseItemIndex];
		InvGameItem item = new InvGameItem(baseItemIndex, baseItem);
		// Integer Random.Range excludes its upper bound, so quality is drawn from 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range((int)0, itemLevelUpperLimit);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		
		equipment.Equip(item);
	}
}
