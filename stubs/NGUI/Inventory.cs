// Stand-in for the inventory classes of NGUI's example scripts: item definitions, databases that
// hold them, equipment that keeps one item a slot, and a slot widget that shows and swaps them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head }

	public int id16;
	public string name = string.Empty;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Q0, Q1, Q2, Q3, Q4, Q5, Q6, Q7, Q8, Q9, Q10, Q11 }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi) { this.id = id; baseItem = bi; }
}

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		return list.SelectMany(db => db.items).FirstOrDefault(item => item.id16 == id);
	}
}

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item in the slot and hands back the one it held; an item made for another
	/// slot is handed back unchanged.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		Device.Print("[inventory] " + slot + ": " + (item == null ? "empty" : item.baseItem.name));
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return mItems.TryGetValue(slot, out InvGameItem item) ? item : null; }
}

/// <summary>Shows the observed item's name in its label; a click swaps the item in hand with it.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void Update()
	{
		InvGameItem item = observedItem;
		label.text = item == null ? string.Empty : item.baseItem.name;
	}

	void OnClick() { mDraggedItem = Replace(mDraggedItem); }
}
