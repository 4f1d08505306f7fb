/*
 * Equips items on a CharacterEquipment after clearing the slots each item conflicts with, then
 * raises a static event listing the affected slots. Both public entry points go through EquipItem,
 * which stops at a null item or a failed clear before calling the equipment.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentManager : MonoBehaviour
{
    /// <summary>
    /// Subscribers receive, in one call, every slot whose contents may have changed.
    /// </summary>
    public delegate void EquipmentChanged(params EQUIP_SLOT[] slotType);
    public static event EquipmentChanged EquipmentChangedEvent;

    public CharacterEquipment equipment;

    /// <summary>
    /// The change event reports the item's slot and the incompatible slots it emptied.
    /// </summary>
    public bool Equip(EquipableItem item)
    {
        bool success = EquipItem(item);
        if (success)
        {
            List<EQUIP_SLOT> changedSlots = new List<EQUIP_SLOT> { item.equipSlot };
            if (item.incompatibleSlots != null)
                changedSlots.AddRange(item.incompatibleSlots);
            InvokeChangeEvent(changedSlots.ToArray());
        }
        return success;
    }

    /// <summary>
    /// The change event fires only if every item equipped, with each item's slot and the
    /// incompatible slots it emptied.
    /// </summary>
    public void SetEquipment(EquipableItem[] items)
    {
        if (items == null)
            return;

        // Failures don't stop the loop, so later items are still tried. One failure suppresses the
        // whole event, even though the items that succeeded stay equipped.
        bool success = true;
        List<EQUIP_SLOT> changedSlots = new List<EQUIP_SLOT>();
        for (int i = 0; i < items.Length; i++)
        {
            EquipableItem item = items[i];
            bool itemSuccess = EquipItem(item);
            success &= itemSuccess;
            if(itemSuccess)
            {
                changedSlots.Add(item.equipSlot);
                if (item.incompatibleSlots != null)
                    changedSlots.AddRange(item.incompatibleSlots);
            }
        }

		if (success)
			InvokeChangeEvent(changedSlots.ToArray());
    }

    private bool CheckForEmptyInventorySlots(int slotsRequired)
    {
        return true;
    }

    private bool RemoveIncompatible(EQUIP_SLOT[] equipSlots)
    {
        // Nothing conflicts, so the clear counts as done.
        if (equipSlots == null || equipSlots.Length == 0)
            return true;

        if (!CheckForEmptyInventorySlots(equipSlots.Length))
        {
            Utils.DebugLog(this.gameObject, "Not enough free space in inventory!");
            return false;
        }

        equipment.RemoveItemsInSlots(equipSlots);
        return true;
    }

    /// <summary>
    /// Conflicting slots are cleared before the item is equipped, and a failed clear skips
    /// equipping.
    /// </summary>
    private bool EquipItem(EquipableItem item)
    {
        if (item == null)
            return false;

        if (!RemoveIncompatible(item.incompatibleSlots))
            return false;

        return equipment.Equip(item);
    }

    private static void InvokeChangeEvent(params EQUIP_SLOT[] slotTypes)
    {
		// The null check skips raising the event when nobody has subscribed.
		if (EquipmentChangedEvent != null)
			EquipmentChangedEvent(slotTypes);
    }
}
