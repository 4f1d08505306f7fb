/*
 * Builds resource paths for items' 2D and 3D assets and loads typed assets from Resources; the
 * slot table maps slots to the folder names used in EquipableItem paths.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that holds all default configuration data
/// </summary>
public static class ItemDatabase
{
    public static string items3d_dirName = "Items_3d";
    public static string items2d_dirName = "Items_2d";

    /// <summary>
    /// Both chest slots share the Chest folder, and None maps to an empty name.
    /// </summary>
    public static Dictionary<EQUIP_SLOT, string> equipSlotToDirName = new Dictionary<EQUIP_SLOT, string>()
    {
        {EQUIP_SLOT.None, string.Empty},
        {EQUIP_SLOT.Head, "Head"},
        {EQUIP_SLOT.Head_Item, "HeadExtras"},
        {EQUIP_SLOT.Arms, "Arms"},
        {EQUIP_SLOT.Chest_Short, "Chest"},
        {EQUIP_SLOT.Chest_Long, "Chest"},
        {EQUIP_SLOT.Feet, "Feet"},
        {EQUIP_SLOT.Hands, "Hands"},
        {EQUIP_SLOT.Legs, "Legs"},
    };

    public static string GetItemAssetPath2D<T>(T item) where T : ItemDTO
    {
        return GetItemAssetPath(items2d_dirName, item);
    }

    public static string GetItemAssetPath3D<T>(T item) where T : ItemDTO
    {
        return GetItemAssetPath(items3d_dirName, item);
    }

    /// <summary>
    /// For example, an item path of X under the 3D folder becomes Items_3d/X.
    /// </summary>
    public static string GetItemAssetPath<T>(string parentDirName, T item) where T : ItemDTO
    {
        return string.Format("{0}/{1}", parentDirName, item.GetAssetPath());
    }

    public static T LoadAssetAtPath<T>(string path) where T : Object
    {
        // The as cast gives null both when nothing loads and when the asset is of another type.
        return Resources.Load(path, typeof(T)) as T;
    }
}
