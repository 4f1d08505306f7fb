using UnityEngine;

/// <summary>
/// Sits on the character's root and hands items to the EquipSlots under it, with the character's
/// hierarchy as the skeleton.
/// </summary>
public class CharacterEquipment : MonoBehaviour
{
    /// <summary>
    /// Returns false when the character has no slot for the item.
    /// </summary>
    public bool Equip(EquipableItem item)
    {
        EquipSlot slot = GetSlot(item.equipSlot);
        if (slot == null)
            return false;

        return slot.Equip(item, new TransformCatalog(transform));
    }

    public void RemoveItemsInSlots(EQUIP_SLOT[] slots)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            EquipSlot slot = GetSlot(slots[i]);
            if (slot != null)
                slot.Unequip();
        }
    }

    private EquipSlot GetSlot(EQUIP_SLOT slotType)
    {
        EquipSlot[] slots = gameObject.GetComponentsInChildren<EquipSlot>(true);
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].SlotType == slotType)
                return slots[i];
        }
        return null;
    }
}
