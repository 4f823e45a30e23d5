/*
 * On click, picks a random base item from the first database list and equips it on the assigned
 * equipment with a random quality and level. It does nothing when no equipment is set or that list
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple example script showing how to equip a random item from the database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour {
    public InvEquipment equipment;

    void OnClick() {
        if (equipment == null) return;

        List<InvBaseItem> items = InvDatabase.list[0].items;
        if (items.Count == 0) return;

        int itemQualityCount = 12;

        int baseItemIndex = Random.Range(0, items.Count);
        InvBaseItem bi = items[baseItemIndex];
        InvGameItem item = new InvGameItem(baseItemIndex, bi);
        item.quality = (InvGameItem.Quality)Random.Range(0, itemQualityCount);
        item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
        equipment.Equip(item);
    }
}
