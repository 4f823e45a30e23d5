/*
 * At start, equips each listed item ID onto this object's InvEquipment, adding that component if
 * it is missing, with a random quality and level. IDs missing from the database only log a
 * warning. The script then destroys itself, so it runs once per object.
 */
using UnityEngine;

/// <summary>
/// Simple example script showing how item slots can be populated.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour {
    public int[] itemIDs;

    void Start() {
        if (itemIDs != null && itemIDs.Length > 0) {
            InvEquipment eq = GetComponent<InvEquipment>();
            if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

            // Random.Range with ints excludes its upper bound, so quality indices fall in 0 to 11.
            int itemQualityCount = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i) {
                int id = itemIDs[i];
                InvBaseItem def = InvDatabase.FindByID(id);

                if (def != null) {
                    InvGameItem gi = new InvGameItem(id, def);
                    gi.quality = (InvGameItem.Quality)Random.Range(0, itemQualityCount);
                    gi.itemLevel = NGUITools.RandomRange(def.minItemLevel, def.maxItemLevel);
                    eq.Equip(gi);
                }
                else {
                    Debug.LogWarning("Can't resolve the item ID of " + id);
                }
            }
        }
        Destroy(this);
    }
}
