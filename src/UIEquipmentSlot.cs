using UnityEngine;

/// <summary>
/// This script is attached to equipment slots. It's responsible for letting the user pick up and replace items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot {
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;

    /// <summary>
    /// Observed object is the item equipped in this slot.
    /// </summary>

    protected override InvGameItem observedItem {
        // With no equipment assigned, the slot always shows as empty.
        get { return equipment != null ? equipment.GetItem(slot) : null; }
    }

    /// <summary>
    /// Replace the item in the slot, returning the previous one.
    /// </summary>

    protected override InvGameItem Replace(InvGameItem item) {
        // With no equipment assigned, the offered item is handed back unchanged, so nothing is
        // lost.
        return equipment != null ? equipment.Replace(slot, item) : item;
    }
}
