// Stand-in for NGUI's inventory example classes: the item database, items, equipment, the item slot, NGUITools.RandomRange.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { Weapon, Shield, Body }

	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Junk, Broken, Worn, Plain, Sturdy, Fine, Superior, Rare, Magic, Epic, Legendary, Unique }

	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }
}

// The databases in the scene; an item's id is its index in the first one's items.
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return (InvDatabase[])FindObjectsOfType(typeof(InvDatabase)); } }

	public static InvBaseItem FindByID(int id32)
	{
		List<InvBaseItem> items = list[0].items;
		return id32 >= 0 && id32 < items.Count ? items[id32] : null;
	}
}

// An item in each slot. An item made for another slot is handed back.
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		items[slot] = item;
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		items.TryGetValue(slot, out item);
		return item;
	}
}

// Its label shows the slot's item and the cursor label the item in hand; a click swaps the two.
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	public UILabel cursor;
	static InvGameItem hand;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	internal static void Reset() { hand = null; }

	void OnClick() { hand = Replace(hand); }

	void Update()
	{
		label.text = Text(observedItem);
		cursor.text = Text(hand);
	}

	static string Text(InvGameItem item) { return item == null ? "" : item.quality + " " + item.baseItem.name + " lv" + item.itemLevel; }
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}
