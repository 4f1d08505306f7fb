/*
 * Inspector component describing an equipable item; GetItem builds a fresh EquipableItem from
 * these fields, with an empty title and the same incompatible-slots array.
 */
using UnityEngine;

public class EquipableItemData : MonoBehaviour
{
    public int id = -1;

    public string assetName;

    public EQUIP_SLOT equipSlot;

    public EQUIP_SLOT[] incompatibleSlots;

    public RACE race;

    public GENDER gender;

    public EquipableItem GetItem() {
        return new EquipableItem(id, string.Empty, equipSlot, race, gender)
        {
            AssetName = assetName,
            incompatibleSlots = this.incompatibleSlots
        };
    }
}
