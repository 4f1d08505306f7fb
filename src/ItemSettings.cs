/*
 * Prefab component that tells EquipSlot how to render the item it sits on.
 */
using UnityEngine;

public class ItemSettings : MonoBehaviour
{
    public ITEM_RENDER_TYPE renderType;
}
